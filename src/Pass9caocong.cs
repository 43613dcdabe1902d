/*
 * Runs a popup in which a button is clicked repeatedly to push it along a row. Each click adds one
 * to the saved caoPos and tweens the button 18 units to the right. Once caoPos reaches 5 the
 * button is disabled and prop901 replaces tu901. init places everything from caoPos alone, so
 * reopening the window restores the current step.
 */
using DG.Tweening;
using UnityEngine;

public class Pass9caocong : ViewWindowService
{
    private Pass9Data data;

    private Pass9Service service;

    public UIButton button;

    public GameObject prop901;

    public GameObject tu901;


    /// <summary>
    /// Base closing runs only once the window has been opened and has fetched the service.
    /// </summary>
    public override void ChangeView_close()
    {
        if (service != null)
        {
            base.ChangeView_close();
       
        }
    }

    protected override void OpenInit()
    {
        base.OpenInit();
        if (service == null)
        {
            service = Pass9Service.instance;
            data = service.data;
        }

        init();
    }

    private void init()
    {
        if (data.caoPos >= 5)
        {
            prop901.SetActive(true);
            tu901.SetActive(false);
            button.enabled = false;
        }
        else
        {
            prop901.SetActive(false);
            tu901.SetActive(true);
            button.enabled = true;
        }

        // x = -25 + 18 * caoPos. For example, step 0 gives -25, step 2 gives 11, and step 5 gives
        // 65.
        button.transform.localPosition = new Vector3(-25 + 18 * data.caoPos, -90, 0);
    }

    public void Click()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_bokaicaocong, true, 1f);
        // Disabling the button stops a second click during the 0.5 s tween. init, run when the
        // tween completes, enables it again only while caoPos is below 5.
        button.enabled = false;
        data.caoPos += 1;
        button.transform.DOLocalMoveX(-25 + 18 * data.caoPos, 0.5f).OnComplete(() => { init(); });
    }

    // Use this for initialization
    void Awake()
    {
        //获得两个显示物体
        mainObj = transform.GetChild(0).gameObject; //显示内容
        returnObj = transform.GetChild(1).gameObject; //显示关闭按钮

        //添加按钮点击事件
        returnObj.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));
        //动画激活事件
        overEvent_open = returnObj.transform.GetChild(1).GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(ChangeView_open);

        //动画关闭事件
        overEvent_close = returnObj.transform.GetChild(2).GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close); //父类的关闭回调方法
    }
}
