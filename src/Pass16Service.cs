/*
 * The level controller for pass 16. Awake registers the singleton, and setData loads Pass16Data
 * from its ES3 file or resets it when there is no file. init rebuilds the inventory, prop buttons
 * and scene, closes every popup, shows the intro on first entry, and replays the ending if the
 * level is already over. The Enter_ methods open popups, some of them gated on data flags.
 * pickupProp and useProp keep data.propList and propHadPickupDic in step with the base
 * bookkeeping.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class Pass16Service : PassManageService
{
    public PropUseButtonService[] useService;
    public static Pass16Service instance;
    public Pass16Data data;

    [Header("弹窗")]
    public Pass16hua huaService;
    public Pass16jiao jiaoService;
    public Pass16NPC npcService;
    public Pass16qipan qipanService;
    public Pass16ssh sshService;
    public Pass16tishi tishiService;
    public ZCService zCService;


    public NGUIAtlas atlas;
    public TishiAnimation_Think think_dsy;
    public GameObject npcBT;
    public HuaService hua;

    public void init_UseProp()
    {
        for (int i = 0; i < useService.Length; i++)
        {
            useService[i].init();
        }
    }
    public void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Every button's propId must be a key in propHadPickupDic, or the lookup throws.
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }
    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId, _isAddToPropColumn);

        // Adds the prop only when it goes to the column and is not already listed, so the list
        // holds no duplicates. The picked-up flag is set in both cases.
        if (_isAddToPropColumn && !data.propList.Contains(_propId)) data.propList.Add(_propId);
        data.propHadPickupDic[_propId] = true;
    }
    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // Remove does nothing if the id is not in the list.
        data.propList.Remove(_propId);
    }

    private void Awake()
    {
        // The popups read this instance on their first opening, so it must be set before any of
        // them opens.
        instance = this;
        PassManageService.instance_base = this;
    }

    protected override void setData()
    {
        base.setData();
        //获取path
        data.settings = DataService.instance.GetES3Settings();
        data.path = DataService.instance.GetFillPath(level);
        Debug.Log(data.path);
        // Without a save file the data starts from defaults; otherwise it is restored from the
        // file at data.path.
        if (!ES3.FileExists(data.path, data.settings))
        {
            Debug.Log("重置数据");
            data.resetData();
        }
        else
        {
            Debug.Log("读取数据");
            data.readRecordData();
        }
    }
    public override void saveRecordData()
    {
        base.saveRecordData();
        data.saveRecordData();
    }
    public override void init()
    {
        base.init();

        // The inventory is rebuilt from the saved list before the prop buttons are initialised.
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);

        CameraManagerService.instance.initState();
        init_seq();

        init_PropButton();
        init_UseProp();

        init_Scene();
        init_Service();

        if (data.isFirstInPass)
        {
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass16");
        }
           
        //已经开门
        if (data.isGameOver)
        {
            Over();
        }
    }


    void init_Service()
    {
        // Stops the NPC puzzle's hit sound left over from an earlier run.
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_two_dianbosheng.name);
        huaService.CloseShow(true);
        jiaoService.CloseShow(true);
        npcService.CloseShow(true);
        qipanService.CloseShow(true);
        sshService.CloseShow(true);
        tishiService.CloseShow(true);

        zCService.Init();
    }

    public void Enter_hua()
    {
        // The hua popup opens only while prop 1602 has not been picked up.
        if (!data.propHadPickupDic[1602])
        {
            huaService.OpenShow();
        }
    }

    public void Enter_jiao()
    {
        jiaoService.OpenShow();
    }

    public void Enter_npc()
    {
        npcService.OpenShow();
    }

    public void Enter_qipan()
    {
        // qipan and tishi are reachable only until the ssh puzzle is solved.
        if(!data.isSsh)
            qipanService.OpenShow();
    }

    public void Enter_ssh()
    {
        sshService.OpenShow();
    }

    /// <summary>
    /// 进入书犀鸟说话
    /// </summary>
    public void Enter_tishi()
    {
        if (!data.isSsh)
            tishiService.OpenShow();
    }

    void init_Scene()
    {
        // Stops a ShowDsy coroutine pending from an earlier init.
        StopAllCoroutines();

        hua.CloseShow();
        npcBT.SetActive(true);

        think_dsy.closeTishi();
        if (!data.use1604)
        {
            StartCoroutine(ShowDsy());
        }
    }

    IEnumerator ShowDsy()
    {
        if (data.isFirstInPass)
        {
            // On the first entry this waits 6.5 s before the hint and then clears isFirstInPass;
            // later entries wait 0.5 s.
            yield return new WaitForSeconds(6.5f);
            data.isFirstInPass = false;
        }
        else
        {
            yield return new WaitForSeconds(.5f);
        }
        think_dsy.init(atlas, "shoulian_xian");
    }

    private void init_seq()
    {
    }

    /// <summary>
    /// 开门了
    /// </summary>
    public void Over()
    {
        // Sets the flag that makes init call this again on the next load, hides the NPC button and
        // opens hua straight away.
        data.isGameOver = true;
        npcBT.SetActive(false);
        hua.OpenShow(0,false);//直接进入
    }
    public override void closePass()
    {
        init_seq();
        base.closePass();
    }

}
