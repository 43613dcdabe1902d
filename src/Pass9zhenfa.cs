/*
 * Tracks five slots whose used state lives in data.useArr. UseProp marks a slot and init redraws
 * them all; once all five are used, init shows texiao and, while data.iszhenfa is false, plays a
 * success sound and shows zhenfaBT. After Pass9jiemi sets iszhenfa, init shows qingxuBT and hides
 * zhibiao. Each Click method shows one YiZhouMuJieJu entry, sets pass 9's state to 2, sends a
 * leave event and moves to a pass. Closing re-enables parZhenfa and calls Init_taoshuNew.
 */
using UnityEngine;

public class Pass9zhenfa : ViewWindowService
{
    Pass9Data data;
    Pass9Service service;
    public GameObject[] tuArr;
    public GameObject[] useArr;
    public GameObject zhenfaBT;
    public GameObject qingxuBT;
    public GameObject texiao;
    public GameObject zhibiao;
    /// <summary>
    /// Read at index 0 by ClickJd, 1 by ClickTl and 2 by ClickFn.
    /// </summary>
    public string[] YiZhouMuJieJu;

    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.parZhenfa.SetActive(true);
            service.Init_taoshuNew();
        }
        base.ChangeView_close();
    }

    protected override void OpenInit()
    {
        base.OpenInit();
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_zhanfakaiqi);
        if (service == null)
        {
            service = Pass9Service.instance;
            data = service.data;
        }
        init();
    }

    public void init()
    {
        service.ZCservices.Init();
        texiao.SetActive(false);
        zhenfaBT.SetActive(false);
        // tuArr, useArr and data.useArr each need at least five entries.
        for (int i = 0; i < 5; i++)
        {
            tuArr[i].SetActive(data.useArr[i]);
            useArr[i].SetActive(!data.useArr[i]);
        }
        // The loop breaks at the first unused slot, so the i == 4 branches run only when all five
        // are used. For example, true,true,false,... stops at i = 2.
        for (int i = 0; i < 5; i++)
        {
            if (!data.useArr[i])
            {
                break;
            }
            if (i == 4)
            {
                if (!data.iszhenfa)
                {
                    // While all five are used and iszhenfa is false, this sound and zhenfaBT come
                    // back on every init, such as each UseProp call or reopen.
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
                    zhenfaBT.SetActive(true);
                }
            }
            if (i == 4)
            {
                texiao.SetActive(true);
            }
        }
        qingxuBT.SetActive(data.iszhenfa);
        zhibiao.SetActive(!data.iszhenfa);
    }

    public void UseProp(int i)
    {
        data.useArr[i] = true;
        init();
    }

    public void ClickJd()
    {
        // The three endings differ only in the string index and the value given to
        // setPassToChosePass: 0 here, 2 in ClickTl and 1 in ClickFn.
        SceneService.instance.getPassCommonService().openShow(true, YiZhouMuJieJu[0]);
        DeskService.instance.mainData.passStateDic[9] = 2;
        YMMgr.instance.UMEvent("WLeavePass9");
        DeskService.instance.setPassToChosePass(0);
    }

    public void ClickTl()
    {
        SceneService.instance.getPassCommonService().openShow(true, YiZhouMuJieJu[1]);
        DeskService.instance.mainData.passStateDic[9] = 2;
        YMMgr.instance.UMEvent("WLeavePass9");
        DeskService.instance.setPassToChosePass(2);
    }

    public void ClickFn()
    {
        SceneService.instance.getPassCommonService().openShow(true, YiZhouMuJieJu[2]);
        DeskService.instance.mainData.passStateDic[9] = 2;
        YMMgr.instance.UMEvent("WLeavePass9");
        DeskService.instance.setPassToChosePass(1);
    }

    void Awake()
    {
        // Child 0 is the main view and child 1 the return area. The return area's children 0, 1
        // and 2 must be the close button, the open trigger and the close trigger.
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;
        transform.GetChild(1).GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            ButtonClick_Close();
        }));
        overEvent_open = transform.GetChild(1).GetChild(1).GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(() =>
        {
            ChangeView_open();
        });
        overEvent_close = transform.GetChild(1).GetChild(2).GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(() =>
        {
            ChangeView_close();
        });
    }
}
