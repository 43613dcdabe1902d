/*
 * A two-stage popup. While isSsh is false, the player presses the two buttons in the order given
 * by correctArr: a correct press pulses that button's image, and a wrong press shakes it and
 * restarts the order. Finishing the order sets isSsh and swaps to the open panel. That panel
 * counts beans through useDouTime and the 1603 prop through use1603. With three beans and 1603
 * placed, it calls setNextView(-1), plays a success sound and shows prop1604.
 */
using DG.Tweening;
using UnityEngine;

public class Pass16ssh : ViewWindowService
{
    private Pass16Data data;
    private Pass16Service service;

    /// <summary>
    /// 转动界面
    /// </summary>
    public GameObject jiemiObj;
    /// <summary>
    /// 打开界面
    /// </summary>
    public GameObject openObj;
    /// <summary>
    /// 转动按钮
    /// </summary>
    public UIButton buttonL;
    public UIButton buttonR;
    /// <summary>
    /// One tweener per button index (0 or 1), killed before a new one starts so animations never
    /// stack.
    /// </summary>
    Tweener[] tArr = new Tweener[2];
    /// <summary>
    /// 转动图表
    /// </summary>
    public Transform[] tuBT;
    /// <summary>
    /// 正确解密顺序
    /// </summary>
    private int index;
    /// <summary>
    /// Entries are compared with the button index sent to Click, so only 0 and 1 can ever match.
    /// </summary>
    public int[] correctArr;


    /// <summary>
    /// 道具界面
    /// </summary>
    public PropUseButtonService useprop;
    /// <summary>
    /// 图——界面
    /// </summary>
    public GameObject tu;
    /// <summary>
    /// 图豆
    /// </summary>
    public GameObject[] tuDou;
    /// <summary>
    /// 1603
    /// </summary>
    public GameObject tu1603;
    /// <summary>
    /// 1604
    /// </summary>
    public GameObject prop1604;

    DG.Tweening.Sequence seq;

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
            service = Pass16Service.instance;
            data = service.data;
        }
        init();
    }

    void init()
    {
        if (data.isSsh)
        {
            jiemiObj.SetActive(false);
            openObj.SetActive(true);
            initOpen();
        }
        else
        {
            jiemiObj.SetActive(true);
            openObj.SetActive(false);
            initJiemi();
        }
    }

    void initJiemi()
    {
        index = 0;
        buttonL.enabled = true;
        buttonR.enabled = true;
    }


    /// <summary>
    /// 点击解密时间
    /// </summary>
    /// <param name="i">上右</param>
    public void Click(int i)
    {
        // For example, with correctArr {1, 0, 1}, pressing L, R, L in turn solves the puzzle,
        // while any wrong press sends index back to 0.
        if (i == correctArr[index])
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_muzhizhuandong, false, 1f);
            // Advances until the last entry; at the last entry it locks both buttons and marks the
            // puzzle solved.
            if (index < correctArr.Length - 1)
            {
                index++;
            }
            else
            {
                buttonL.enabled = false;
                buttonR.enabled = false;

                data.isSsh = true;
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1f);
            }
            if (tArr[i] != null) { tArr[i].Kill(); }
            tuBT[i].localScale = Vector3.one;
            // Pulses to scale 1.05 and back over 0.2 s. After a solving press, the completion
            // plays the unlock sound and calls init, which shows the open panel.
            tArr[i] = tuBT[i].DOScale(1.05f, .1f).SetLoops(2, LoopType.Yoyo).OnComplete(()=>
            {
                if (data.isSsh)
                {
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_kaisuo, false, 1f);
                    init();
                }
            }); 
        }
        else
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_mutoujiguanopen, false, 1f);
            index = 0;
            if (tArr[i] != null) { tArr[i].Kill(); }
            // Resetting the position first makes each shake start from rest.
            tuBT[i].localPosition = Vector3.zero;
            tArr[i] = tuBT[i].DOShakePosition(.3f, new Vector3(5,5,0), 30, 90, false);
        }
    }

    private void Start()
    {
        buttonL.onClick.Add(new EventDelegate(() =>
        {
            // buttonL sends index 1 and buttonR sends index 0.
            Click(1);
        }));
        buttonR.onClick.Add(new EventDelegate(() =>
        {
            Click(0);
        }));

    }

    //打开界面
    void initOpen()
    {
        // Once fully placed, the picture and the prop slot are hidden and 1604 is shown instead.
        if (data.useDouTime >= 3 && data.use1603)
        {
            tu.SetActive(false);
            prop1604.SetActive(true);
            useprop.gameObject.SetActive(false);
        }
        else
        {
            setTu();
            tu.SetActive(true);
            prop1604.SetActive(false);
            useprop.gameObject.SetActive(true);
            useprop.init();
        }
    }

    void setTu()
    {
        for (int i = 0; i < tuDou.Length; i++)
        {
            // Shows the first useDouTime beans; useDouTime 2 shows indices 0 and 1.
            if (i <= data.useDouTime - 1)
            {
                tuDou[i].SetActive(true);
            }
            else
            {
                tuDou[i].SetActive(false);
            }
        }
        tu1603.SetActive(data.use1603);
    }


    public void UseProp()
    {
        // The 1603 prop sets its own flag; any other prop counts as one more bean.
        if (useprop.curUsePropId == 1603)
        {
            data.use1603 = true;
        }
        else
        {
            data.useDouTime++;
        }
        setTu();

        if (data.useDouTime >= 3 && data.use1603)
        {
            // The steps run 0.3 s apart, then 0.1 s, then 0.1 s again, and the open panel is
            // refreshed last.
            if (seq != null) { seq.Kill(); }
            seq = DOTween.Sequence();
            seq.AppendInterval(.3f);
            seq.AppendCallback(()=> { service.setNextView(-1); });
            seq.AppendInterval(.1f);
            seq.AppendCallback(()=> { GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1); });
            seq.AppendInterval(.1f);
            seq.AppendCallback(()=> { initOpen(); });
        }
    }
}
