/*
 * Runs the level given by level. It loads or resets the saved Pass9Data through ES3, rebuilds the
 * inventory and prop buttons from it, closes every popup, and restores scene objects from saved
 * flags. On a first visit it plays a timed intro of labels while the top bar and inventory are
 * hidden, then clears isFirstInPass. The public Z_ methods open popups, shake taoshuTrans and run
 * the 905 leaf animation. Each DOTween sequence is kept in a field and killed before it is
 * rebuilt, so a repeat call never runs two copies at once.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Pass9Service : PassManageService
{
    public PropUseButtonService[] useService;

    public static Pass9Service instance;

    public  Pass9Data data;

    [Header("弹窗")]
    public Pass9guanmu guanmuService;
    public Pass9guanmu2 guanmu2Service;
    public Pass9shizhuo shizhuoService;
    public Pass9taoshuzhi taoshuzhiService;
    public Pass9bagua baguaService;
    public Pass9zhenfa zhenfaService;
    public Pass9caocong caocongService;
    public Pass9huolu huoluService;
    public Pass9jiemi jiemiService;


    [Header("桃树")]
    public DOTweenPath path1;
    public GameObject parZhenfa;
    public GameObject zhenfaBT;
    public GameObject bagua;
    public ParticleSystem parTaohua;
    public Transform taoshuTrans;
    public UIButton taoshuBT;
    /// <summary>
    /// Counts clicks on taoshuBT; the third counted click plays parTaohua and resets the count.
    /// </summary>
    private int clickTaoshuTime;

    [Header("灌木")]
    public GameObject use_903;

    [Header("树叶")]
    public Transform shuyeTrans;
    public GameObject use905;
    public UIButton zhiwuWindow;
    public UISprite zhiwuNomal;
    private Sequence shuyeSeq;

    public ZCService ZCservices;

    private Sequence startSeq;
    private Sequence changeSeq;

    public void init_UseProp()
    {
        for(int i=0;i< useService.Length; i++)
        {
            useService[i].init(0);
        }
    }
    /// <summary>
    /// Each button's propId must be a key of data.propHadPickupDic, or the lookup throws. The
    /// stored picked-up flag is passed to init.
    /// </summary>
    public void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }
    /// <summary>
    /// 捡到道具
    /// </summary>
    /// <param name="_propId"></param>
    /// <param name="_isAddToPropColumn">是否需要添加到道具栏中</param>
    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId,_isAddToPropColumn);
        if (_isAddToPropColumn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }
        data.propHadPickupDic[_propId] = true;
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="_propId"></param>
    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        data.propList.Remove(_propId);
    }
    private void Awake()
    {
        instance = this;
        PassManageService.instance_base = this;
    }

    /// <summary>
    /// The settings and path are stored on data before the existence check that uses them. With no
    /// save file, the data is reset and reading is skipped.
    /// </summary>
    protected override void setData()
    {
        base.setData();
        data.settings = DataService.instance.GetES3Settings();
        data.path = DataService.instance.GetFillPath(level);
        Debug.Log(data.path);
        if (!ES3.FileExists(data.path, data.settings))
        {
            Debug.Log("重置数据");
            data.resetData();
            return;
        }
        Debug.Log("读取数据");
        data.readRecordData();
    }
    public override void saveRecordData()
    {
        base.saveRecordData();
        data.saveRecordData();
    }

    /// <summary>
    /// ReadOwnInventoryInData fires Reset and opens the inventory UI, so its listeners must already
    /// be ready. On a first visit, starTween hides that UI again until its sequence ends. Running
    /// sequences are killed before scene state is restored from data.
    /// </summary>
    public override void init()
    {
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        CameraManagerService.instance.initState();
        init_seq();
        init_Service();
        init_PropButton();
        init_UseProp();
        init_Scene();
        if (data.isFirstInPass)
        {
            starTween();
            YMMgr.instance.UMEvent("WOpenPass9");
        }
        if (data.isGameOver)
        {
            Over();
        }
    }

    /// <summary>
    /// Starts with the intro window and all nine popups closed.
    /// </summary>
    private void init_Service()
    {
        starwindow.SetActive(false);
        guanmuService.CloseShow(true);
        guanmu2Service.CloseShow(true);
        shizhuoService.CloseShow(true);
        taoshuzhiService.CloseShow(true);
        baguaService.CloseShow(true);
        zhenfaService.CloseShow(true);
        caocongService.CloseShow(true);
        huoluService.CloseShow(true);
        jiemiService.CloseShow(true);
}
    public void Z_Enter_guanmu()
    {
        guanmuService.OpenShow(null, false, true);
    }
    public void Z_Enter_guanmu2()
    {
        guanmu2Service.OpenShow(null, false, true);
    }
    public void Z_Enter_shizhuo()
    {
        shizhuoService.OpenShow(null, false, true);
    }
    public void Z_Enter_taoshu()
    {
        taoshuzhiService.OpenShow(null, false, true);
    }
    public void Z_Enter_bagua()
    {
        baguaService.OpenShow(null, false, true);
    }
    public void Z_Enter_zhenfa()
    {
        zhenfaService.OpenShow(null, false, true);
        parZhenfa.SetActive(false);
    }
    public void Z_Enter_caocong()
    {
       caocongService.OpenShow(null, false, true);
    }
    public void Z_Enter_huolu()
    {
        huoluService.OpenShow(null, false, true);
    }
    public void Z_Enter_jiemi()
    {
        jiemiService.OpenShow(null, false, true);
    }
    private void init_Scene()
    {
        ZCservices.Init();
        Init_taoshu();
        init_guanmu();
        init_shuye();
    }
    /// <summary>
    /// When data.isbagua is set, the main scroll view is snapped to its origin and disabled while
    /// path1 plays from the start. pathOver re-enables scrolling and shows zhenfaBT, so scrolling
    /// stays off until it runs. Otherwise only bagua is shown.
    /// </summary>
    public void Init_taoshu()
    {
        clickTaoshuTime = 0;
        taoshuBT.enabled = true;
        path1.gameObject.SetActive(false);
        parZhenfa.SetActive(false);
        zhenfaBT.SetActive(false);
        if (data.isbagua)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_lizifeixing, true, 1);
            mainPanel.clipOffset = new Vector2(0, 0);
            mainScrollView.transform.localPosition = new Vector3(0, 0, 0);
            mainScrollView.enabled = false;
            path1.gameObject.SetActive(true);
            bagua.SetActive(false);
            path1.DORestart();
            path1.DOPlayForward();
            zhenfaBT.transform.GetChild(0).GetComponent<UISprite>().spriteName = "zhenfa01";
            zhenfaBT.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            bagua.SetActive(true);
        }
    }
    /// <summary>
    /// Shows the state that follows the path animation directly: bagua hidden, parZhenfa and
    /// zhenfaBT shown, and the zhenfaBT sprite chosen by data.iszhenfa. It does not play path1 or
    /// touch the scroll view, and it leaves clickTaoshuTime unchanged.
    /// </summary>
    public void Init_taoshuNew()
    {
        taoshuBT.enabled = true;
        path1.gameObject.SetActive(false);
        parZhenfa.SetActive(false);
        zhenfaBT.SetActive(false);
        if (data.isbagua)
        {
            bagua.SetActive(false);
            parZhenfa.SetActive(true);
            zhenfaBT.transform.localScale = Vector3.one;
            zhenfaBT.SetActive(true);
            path1.gameObject.SetActive(false);
            if (data.iszhenfa)
            {
                zhenfaBT.transform.GetChild(0).GetComponent<UISprite>().spriteName = "zhenfa00";
                zhenfaBT.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            }
            else
            {
                zhenfaBT.transform.GetChild(0).GetComponent<UISprite>().spriteName = "zhenfa01";
                zhenfaBT.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            }
        }
        else
        {
            bagua.SetActive(true);
        }
    }

    public void pathOver()
    {
        mainScrollView.enabled = true;
        parZhenfa.SetActive(true);
        zhenfaBT.transform.localScale = Vector3.one;
        zhenfaBT.SetActive(true);
        path1.gameObject.SetActive(false);
    }
    /// <summary>
    /// 点击桃树
    /// </summary>
    public void Z_Click_Taoshu()
    {
        taoshuBT.enabled = false;
        taoshuTrans.DOShakePosition(0.3f, new Vector3(5, 5, 0), 30, 90, false, true).OnUpdate(() => {
            if (parTaohua.isPlaying)
            {
                clickTaoshuTime = 0;
            }
        }).OnComplete(() => {
            taoshuBT.enabled = true;
        });
        clickTaoshuTime++;
        if (clickTaoshuTime >= 3)
        {
            parTaohua.Play();
            clickTaoshuTime = 0;
        }
    }
    public void init_guanmu()
    {
        use_903.SetActive(data.use903);
    }
    /// <summary>
    /// The leaf object starts hidden, and use905 stays shown until data.use905 is saved.
    /// data.isshuye picks the matching pair of names for the plain sprite and the button's normal
    /// sprite.
    /// </summary>
    private void init_shuye()
    {
        shuyeTrans.gameObject.SetActive(false);
        if (data.use905)
        {
            use905.SetActive(false);
        }
        else
        {
            use905.SetActive(true);
        }
        if (data.isshuye)
        {
            zhiwuNomal.spriteName = "zhiwu02";
            zhiwuWindow.normalSprite = "zhiwu2";
        }
        else
        {
            zhiwuNomal.spriteName = "zhiwu01";
            zhiwuWindow.normalSprite = "zhiwu1";
        }
    }
    /// <summary>
    /// Timeline: at 0 s the leaf appears at the mouse's world position with z forced to 0, child 0
    /// shown and tilted 40 degrees. The rotation back to 0 runs from 0 to 0.5 s, and the inserted
    /// callback swaps to child 1 at 0.3 s. At 0.5 s, child 1's PropButtonService click runs.
    /// data.use905 is set before the animation, so the prop counts as used even if the sequence is
    /// killed.
    /// </summary>
    public void Z_Use905()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_yaoshui, true, 1);
        use905.SetActive(false);
        data.use905 = true;
        if (shuyeSeq != null) shuyeSeq.Kill();
        shuyeSeq = DOTween.Sequence();
        shuyeSeq.AppendCallback(() => {

            Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            shuyeTrans.position = new Vector3(temp.x, temp.y, 0);
            shuyeTrans.GetChild(0).gameObject.SetActive(true);
            shuyeTrans.GetChild(1).gameObject.SetActive(false);
            shuyeTrans.eulerAngles = new Vector3(0, 0, 40);
            shuyeTrans.gameObject.SetActive(true);
        });
        shuyeSeq.InsertCallback(0.3f, () => {
            shuyeTrans.GetChild(0).gameObject.SetActive(false);
            shuyeTrans.GetChild(1).gameObject.SetActive(true);
        });
        shuyeSeq.Append(shuyeTrans.DOLocalRotate(Vector3.zero, 0.5f));
        shuyeSeq.AppendCallback(() => {
            shuyeTrans.GetChild(1).GetComponent<PropButtonService>().buttonClick_click();
        });
    }
    /// <summary>
    /// Called from init and closePass, so a pending leaf callback cannot fire after the pass is
    /// reset or closed.
    /// </summary>
    private void init_seq()
    {
        if (shuyeSeq != null) shuyeSeq.Kill();
    }
    private void Over()
    {

    }
    public override void closePass()
    {
        init_seq();
        base.closePass();
    }

    /// <summary>
    /// Timeline: labels start at 1 s, 4 s and 7 s. At 8 s the intro window closes and the common
    /// pass panel, top bar and inventory reopen. isFirstInPass stays set until the sequence reaches
    /// that 8 s step.
    /// </summary>
    public void starTween()
    {
        SceneService.instance.getTopService().closShow();
        InventoyUIManager.instance.CloseShow();
        starwindow.SetActive(true);
        if (startSeq != null) startSeq.Kill();
        startSeq = DOTween.Sequence();
        startSeq.AppendCallback(() => {
            print(0);
        }).AppendInterval(1).AppendCallback(() => {
            PlayLabel("我需要靠我的法力");
        }).AppendInterval(3).AppendCallback(() => {
            PlayLabel("先做一个可以");
        }).AppendInterval(3).AppendCallback(() => {
            PlayLabel("回到过去的阵法");
        }).AppendInterval(1).AppendCallback(() => {
            data.IsStartWind = true;
            starwindow.SetActive(false);
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            SceneService.instance.getTopService().openShow(1);
            InventoyUIManager.instance.OpenShow();
            data.isFirstInPass = false;
        });
        if (data.isGameOver)
        {
            Over();
        }

    }
    /// <summary>
    /// Follows the same pattern without the pass-panel step: labels at 2 s and 5 s, then at 6 s the
    /// window closes and the top bar and inventory reopen.
    /// </summary>
    public void changeTween()
    {
        SceneService.instance.getTopService().closShow();
        InventoyUIManager.instance.CloseShow();
        starwindow.SetActive(true);
        if (changeSeq != null) changeSeq.Kill();
        changeSeq = DOTween.Sequence();
        changeSeq.AppendInterval(2).AppendCallback(() => {
            PlayLabel("我的能力有限");
        }).AppendInterval(3).AppendCallback(() => {
            PlayLabel("只能选择一个去改变");
        }).AppendInterval(1).AppendCallback(() => {
            starwindow.SetActive(false);
            SceneService.instance.getTopService().openShow(1);
            InventoyUIManager.instance.OpenShow();
        });
        if (data.isGameOver)
        {
            Over();
        }
    }

    public GameObject starwindow;
    public UILabel label;
    public TweenAlpha tweenAlpha;
    private Sequence labelSeq;
    /// <summary>
    /// Each label fades in while rising in world y from -200 to -180 over 1 s, holds for 1.5 s,
    /// then fades out while rising to -160 over 1 s and hides at 3.5 s. A newer call kills the
    /// running sequence, so a label replaced 3 s in never runs its hide callback. The new call
    /// resets position, text and visibility itself.
    /// </summary>
    private void PlayLabel(string str)
    {
        label.transform.position = new Vector3(0, -200, 0);
        label.gameObject.SetActive(true);
        label.text = str;
        if (labelSeq != null) labelSeq.Kill();
        labelSeq = DOTween.Sequence();
        labelSeq.AppendCallback(() => {
                tweenAlpha.PlayForward();
        }).Append(label.transform.DOMove(new Vector3(0, -180f, 0), 1)).AppendInterval(1.5f).AppendCallback(() => {
            tweenAlpha.PlayReverse();
        }).Append(label.transform.DOMove(new Vector3(0, -160f, 0), 1)).AppendCallback(()=> { label.gameObject.SetActive(false); });
    }
}
