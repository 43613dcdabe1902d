/*
 * Runs one level scene on top of PassManageService. setData decides, by whether the save file
 * exists, to reset or read the PassSevenData flags, and init plus the init_ methods then rebuild
 * inventory, prop buttons and every scene object from those flags. NPC dialogue, the ending pan
 * and door opening run as DOTween sequences held in duihuaSeq, moveSeq and overSeq, which init_seq
 * kills on init and on close. Player actions change data first and then call the matching init_
 * method, so scene state is always derived from the flags. Update drives a repeating thunder flash
 * once the lightning prop is used.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class PassSevenService : PassManageService
{
    //点击屏幕放大效果所需服务
    public PropUseButtonService[] useService;

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static PassSevenService instance;

    public PassSevenData data;

    [Header("弹窗")]
    public BigWindowService_Zyn winService;

    public Pass7Bed bedService;

    public pass7chouti choutiService;

    public pass7Jiazi jiaziService;

    public Pass7Hezi heziService;
    public Pass7Xing xingService;
    public Pass7sph sphService;
    public Pass7Overxing overxingService;

    public Pass7texiaoService txService;

    [Header("柜子")]
    public GameObject use704;

    public GameObject hua704;

    [Header("窗户")]
    public GameObject winZheDang;

    public GameObject winOpen;
    public GameObject winClose;

    //柜子，备忘录，玉佩，鼓盒
    public GameObject hua1;
    public GameObject yu;
    public GameObject guhe;
    //柜子，备忘录，玉佩，鼓盒

    //针头
    public UISprite zt1;
    public UISprite zt2;
    //针头

    //手炮子
    public GameObject shoupaozi;
    //手炮子

    //凌姨状态
    /// <summary>
    /// 凌姨状态0正常，1微笑秒变
    /// </summary>
    public GameObject[] zynState;
    /// <summary>
    /// 老姨状态
    /// </summary>
    public GameObject[] lyState;
    /// <summary>
    /// 凌姨诞生
    /// </summary>
    public TishiAnimation_Think zynThink;
    /// <summary>
    /// 老姨诞生
    /// </summary>
    public TishiAnimation_Think lyThink;
    //凌姨状态

    //右下角的控制雷神的物品
    /// <summary>
    /// 右下角使用雷神的物品
    /// </summary>
    public GameObject use711;

    /// <summary>
    /// 场景里边的雷神控制器
    /// </summary>
    public GameObject prop711;
    /// <summary>
    /// 鼓盒图谱
    /// </summary>
    public GameObject tuguhe;
    /// <summary>
    /// 雷
    /// </summary>
    public GameObject[] lei;

    /// <summary>
    /// 对话控制器
    /// </summary>
    private Sequence duihuaSeq;
    public ZCService zCService;
    //右下角的控制雷神的物品

    //NPC凌姨对话
    [Header("NPC对话")]
    public GameObject duihuaObj;
    public Transform qizi;
    public UIButton[] itembt;
    public Pass7DuihuaData[] duihuaData;
    /// <summary>
    /// Index of the current step in duihuaData. It moves forward through Click_item for choice
    /// steps and through ClickDuihua for plain steps.
    /// </summary>
    private int duihuaID;
    public int _duihuaID;
    /// <summary>
    /// Button index where the marker qizi is placed when choice buttons appear. It remembers the
    /// last correct pick.
    /// </summary>
    private int lastIndex;
    /// <summary>
    /// Id of the correct button for the current choice step, copied from duihuaData by SetBT.
    /// </summary>
    private int selectID;
    //NPC凌姨对话

    private Sequence moveSeq;

    //场景切换
    public GameObject openDoor;
    public GameObject closeDoor;
    public GameObject zhedaoDoor;
    //场景切换

    //淡入淡出
    public TweenAlpha tweenAlpha;
    //淡入淡出

    //闯关过程
    private Sequence overSeq;
    /// <summary>
    /// 老爷结束对话
    /// </summary>
    public TishiAnimation_Think laoyeOverThink;

    /// <summary>
    /// 是否开始打雷
    /// </summary>
    private bool startDalei;
    /// <summary>
    /// Seconds since the last thunder flash. It is set to 8 when thunder starts, so the first
    /// Update flashes immediately.
    /// </summary>
    private float lastTime;
    public TweenAlpha[] alpha;

    //闯关过程

    public void init_UseProp()
    {
        for (int i = 0; i < useService.Length; i++)
        {
            useService[i].init(0);
        }
    }

    public void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Each button's propId must be a key in propHadPickupDic, or the dictionary indexer
            // throws.
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }

    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId, _isAddToPropColumn);
        // The prop enters propList only when it goes to the prop column and is not already listed,
        // so the list holds no duplicates. The picked-up flag is set either way.
        if (_isAddToPropColumn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }
        data.propHadPickupDic[_propId] = true;
    }

    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // List.Remove does nothing when the id is not in the list.
        data.propList.Remove(_propId);
    }

    void Awake()
    {
        instance = this;
        instance_base = this;
    }

    protected override void setData()
    {
        base.setData();
        data.settings = DataService.instance.GetES3Settings();
        // The save file path depends on level, so each level keeps separate progress.
        data.path = DataService.instance.GetFillPath(level);
        Debug.Log(data.path);
        // A missing file means a first visit, so defaults are built. Otherwise the saved flags are
        // loaded.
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
        // Base data is saved first, then this level's fields.
        data.saveRecordData();
    }

    public override void init()
    {
        base.init();
        // The inventory is rebuilt from the saved propList before the buttons and scene are
        // initialised.
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        CameraManagerService.instance.initState();
        // Kills leftover tweens first, so a callback from an earlier run cannot change the scene
        // after it is rebuilt.
        init_seq();
        init_PropButton();
        init_UseProp();
        init_Scene();
        // The flag is cleared only in memory, so it persists only when saveRecordData is next
        // called.
        if (data.isFirstInPass)
        {
            data.isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true,juqingStr);
            YMMgr.instance.UMEvent("WOpenPass7");
        }

        // A saved finished state replays the ending pan on every entry.
        if (data.isGameOver)
        {
            OverSeq();
        }
    }

    /// <summary>
    /// 初始化场景
    /// </summary>
    private void init_Scene()
    {
        GameSoundManager.instance.stopSound();

        // The scroll view is re-enabled here because MovePos and OverSeq disable it while panning.
        mainScrollView.enabled = true;

        init_Service();

        init_win();

        init_bed();

        init_guizi();

        init_NPC();

        init_Door();
    }

    private void init_Service()
    {
        zCService.Init();
        winService.CloseShow(true);
        bedService.CloseShow(true);
        choutiService.CloseShow(true);
        jiaziService.CloseShow(true);
        heziService.CloseShow(true);
        xingService.CloseShow(true);
        sphService.CloseShow(true);
        overxingService.CloseShow(true);
        txService.CloseShow(true);
    }


    ////点击了进人
    public void Click_EnterXing()
    {
        xingService.OpenShow();
    }
    public void Enter_sph()
    {
        sphService.OpenShow();
    }
    public void Enter_overxing()
    {
        overxingService.OpenShow();
    }

    /// <summary>
    /// 柜子
    /// </summary>
    private void init_guizi()
    {
        // Exactly one of the two cabinet objects is shown, chosen by data.use704.
        if (data.use704)
        {
            use704.SetActive(false);
            hua704.SetActive(true);
        }
        else
        {
            use704.SetActive(true);
            hua704.SetActive(false);
        }
    }

    public void use704_true()
    {
        data.use704 = true;
        init_guizi();
    }

    /// <summary>
    /// 高亮图
    /// </summary>
    public void init_win()
    {
        // Each item below shows only when its enabling flag is set and it has not been taken. For
        // example, use700 true with propHadPickupDic[704] false shows hua1, while use700 false
        // hides it regardless.
        if (data.isOpenWin)
        {
            winOpen.SetActive(true);
            winClose.SetActive(false);
        }
        else
        {
            winOpen.SetActive(false);
            winClose.SetActive(true);
        }
        if (data.use700)
        {
            hua1.SetActive(!data.propHadPickupDic[704]);
        }
        else
        {
            hua1.SetActive(false);
        }
        if (data.use701)
        {
            yu.SetActive(!data.propHadPickupDic[706]);
        }
        else
        {
            yu.SetActive(false);
        }
        if (data.use703)
        {
            guhe.SetActive(!data.isClickGuhe);
        }
        else
        {
            guhe.SetActive(false);
        }

        // After the dialogue is finished, the window is forced shut and covered. CloseWin also
        // plays the cabinet sound.
        if (data.isDuihua)
        {
            CloseWin();
            winZheDang.SetActive(true);
        }
        else
        {
            winZheDang.SetActive(false);
        }
    }

    public void OpenWin()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, false, 1.0f);
        winOpen.SetActive(true);
        winClose.SetActive(false);
        data.isOpenWin = true;
    }

    public void CloseWin()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, false, 1.0f);
        winOpen.SetActive(false);
        winClose.SetActive(true);
        data.isOpenWin = false;
    }

    public void EnterWin()
    {
        winService.OpenShow();
    }
    /// <summary>
    /// 床
    /// </summary>
    public void init_bed()
    {
        if (data.isBed)
        {
            // Once isBed is set, the sprites and position are fixed. Before that, they come from
            // ztIndex, so ztIndex[0] = 3 gives "zhentou_3".
            zt1.spriteName = "zhentou_4";
            zt2.spriteName = "zhentou_2";
            shoupaozi.SetActive(!data.propHadPickupDic[701]);
            zt1.transform.localPosition = new Vector3(-1679.7f, -47.0f);
        }
        else
        {
            zt1.spriteName = "zhentou_" + data.ztIndex[0];
            zt2.spriteName = "zhentou_" + data.ztIndex[1];
            shoupaozi.SetActive(false);
            zt1.transform.localPosition = new Vector3(-1640.3f, -47.6f);
        }
    }

    public void EnterBed()
    {
        // The bed view opens only while prop 701 has not been picked up.
        if (!data.propHadPickupDic[701])
        {
            bedService.OpenShow();
        }
    }
    /// <summary>
    /// 抽屉
    /// </summary>
    public void EnterChouti()
    {
        choutiService.OpenShow();
    }
    /// <summary>
    /// 夹子
    /// </summary>
    public void EnterJiazi()
    {
        jiaziService.OpenShow();
    }
    /// <summary>
    /// 凌姨老爷
    /// </summary>
    private void init_NPC()
    {
        // Clears coroutines, hints, lightning and sound first, then applies the flag blocks in
        // order. Later blocks override earlier ones, so use711 replaces the 3/0 states set for
        // isDuihua with 4/1.
        StopAllCoroutines();
        zynThink.closeTishi(false);
        lyThink.closeTishi(false);
        laoyeOverThink.closeTishi(false);
        tuguhe.SetActive(false);
        for (int i = 0; i < lei.Length; i++)
        {
            lei[i].SetActive(false);
        }
        startDalei = false;
        GameSoundManager.instance.stopSound();
        
        duihuaObj.SetActive(false);
        if (!data.isClickGuhe)
        {
            SetZynState(0);
            SetLyState(-1);
        }

        // Dialogue progress is not saved mid-way. With the drum box clicked but isDuihua still
        // false, the whole intro sequence restarts.
        if (data.isClickGuhe && !data.isDuihua)
        {
            SetLyState(-1);
            OpenWin();
            Duihua();
        }

        if (data.isDuihua)
        {
            SetZynState(3);
            SetLyState(0);
            tuguhe.SetActive(true);
        }

        if (data.use711)
        {
            SetZynState(4);
            SetLyState(1);
            for (int i = 0; i < lei.Length; i++)
            {
                lei[i].SetActive(true);
            }
            // Starting at 8 makes the next Update flash at once.
            lastTime = 8.0f;
            startDalei = true;
        }

        // The lightning prop objects show only after the NPC puzzle is solved and before the prop
        // is used.
        if (data.isNPCJieMi && !data.use711)
        {
            use711.SetActive(true);
            prop711.SetActive(true);
        }
        else
        {
            use711.SetActive(false);
            prop711.SetActive(false);
        }
    }

    public void Duihua()
    {
        // Snaps the view to a fixed spot. The panel position and clipOffset are kept as negatives
        // of each other.
        mainScrollView.transform.localPosition = new Vector3(-176.0f, 0.0f);
        mainScrollView.panel.clipOffset = new Vector2(176f, 0f);

        if (duihuaSeq != null)
        {
            duihuaSeq.Kill();
        }
        // Timeline: state 0 at 0 s, state 1 at 1 s, window closed at 1.5 s, state 2 at 2 s, and
        // PlayShow at 2.5 s. PlayShow's first callback shows the second NPC, and its second
        // callback starts the dialogue.
        duihuaSeq = DOTween.Sequence();

        SetZynState(0);
        duihuaSeq.AppendInterval(1.0f);
        duihuaSeq.AppendCallback(() =>
        {
            SetZynState(1);
        });
        duihuaSeq.AppendInterval(0.5f);
        duihuaSeq.AppendCallback(() =>
        {
            CloseWin();
            winZheDang.SetActive(true);
        });
        duihuaSeq.AppendInterval(0.5f);
        duihuaSeq.AppendCallback(() =>
       {
           SetZynState(2);
       });
        duihuaSeq.AppendInterval(0.5f);
        duihuaSeq.AppendCallback(() =>
        {
            zCService.PlayShow(() =>
           {
               SetLyState(0);
           }, () =>
           {
               Enter_duihua();
           },true);
        });
    }

    public void Enter_duihua()
    {
        // Dialogue always starts from step 0, with the marker at button 0.
        duihuaID = 0;
        lastIndex = 0;
        Duihua(duihuaID);
    }

    private void Duihua(int i)
    {
        zynThink.closeTishi(false);
        lyThink.closeTishi(false);

        // Step 2 switches the first NPC to state 3 and reveals the drum box chart.
        if (i == 2)
        {
            SetZynState(3);
            tuguhe.SetActive(true);
        }

        // Pans to the step's endPos, then shows its text. Only steps whose id is not -1 bring up
        // the choice buttons.
        MovePos(duihuaData[i].endPos, () =>
        {
            duihuaData[i].think.initDuihua(duihuaData[i].str);
            if (duihuaData[i].id != -1)
            {
                SetBT(true, duihuaData[i].id);
            }
        });
    }
    
    /// <summary>
    /// 针对对话的选中
    /// </summary>
    /// <param name="id"></param>
    public void Click_item(int id)
    {
        // The marker moves to every clicked button, but only the correct id advances. A wrong pick
        // just leaves the marker there.
        qizi.position = new Vector3(itembt[id].transform.position.x, qizi.position.y);
        if (id == selectID)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1.0f);
            zynThink.closeTishi(false);
            lyThink.closeTishi(false);
            lastIndex = id;
            qizi.GetChild(0).GetComponent<UISprite>().spriteName = "qi2";
            // Buttons are disabled so a second click cannot queue another advance during the 1 s
            // delay.
            SetBTEnabled();
            if (duihuaSeq != null)
            {
                duihuaSeq.Kill();
            }
            duihuaSeq = DOTween.Sequence();
            duihuaSeq.AppendInterval(0.5f);
            duihuaSeq.AppendCallback(() =>
            {
                duihuaObj.SetActive(false);
            });
            duihuaSeq.AppendInterval(0.5f);
            duihuaSeq.AppendCallback(() =>
           {
               duihuaID += 1;
               Duihua(duihuaID);
           });
        }
    }
    /// <summary>
    /// 点击界面回到对话
    /// </summary>
    public void ClickDuihua()
    {
        // Only plain steps, with id -1, advance on a tap. Choice steps ignore it.
        if (duihuaData[duihuaID].id == -1)
        {
            zynThink.closeTishi(false);
            lyThink.closeTishi(false);
            duihuaID += 1;
            // Reaching step 13 ends the dialogue. The flags are set and init_NPC re-applies the
            // NPC state from them instead of showing another step.
            if (duihuaID == 13)
            {
                duihuaObj.SetActive(false);
                data.isDuihua = true;
                data.isNPCJieMi = true;
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1.0f);
                init_NPC();
                return;
            }
            Duihua(duihuaID);
        }
    }

    private void SetBT(bool _enabled, int id = 0)
    {
        // Resets the marker sprite to "qi" whether the buttons are being shown or hidden.
        qizi.GetChild(0).GetComponent<UISprite>().spriteName = "qi";
        for (int i = 0; i < itembt.Length; i++)
        {
            itembt[i].enabled = _enabled;
        }
        if (_enabled)
        {
            selectID = id;
            // The marker starts at the last correct button rather than the new answer.
            qizi.position = new Vector3(itembt[lastIndex].transform.position.x, qizi.position.y);
            duihuaObj.SetActive(true);
        }
        else
        {
            duihuaObj.SetActive(false);
        }
    }

    private void SetBTEnabled()
    {
        for (int i = 0; i < itembt.Length; i++)
        {
            itembt[i].enabled = false;
        }
    }

    private void MovePos(float _pos, System.Action call = null)
    {
        float posx = mainPanel.transform.localPosition.x;
        // Duration is distance divided by 200 units per second. For example, going from -100 to
        // 500 takes 600 / 200 = 3 s.
        float time = Mathf.Abs(_pos - posx) / 200.0f;
        // Dragging is disabled during the pan and restored in the final callback, before call
        // runs.
        mainScrollView.enabled = false;
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }
        moveSeq = DOTween.Sequence();
        moveSeq.Append(DOTween.To(() => posx, (x) => posx = x, _pos, time).SetEase(Ease.OutSine).OnUpdate(
            () =>
            {
                mainPanel.transform.localPosition = new Vector3(posx, 0.0f);
                // clipOffset mirrors the position so the visible content stays aligned while the
                // panel moves.
                mainPanel.clipOffset = new Vector2(-posx, 0.0f);
            }));
        moveSeq.AppendCallback(() =>
        {
            mainScrollView.enabled = true;
            if (call != null)
            {
                call();
            }
        });
    }

    /// <summary>
    /// Exactly one zynState object stays active. An index outside the array throws.
    /// </summary>
    private void SetZynState(int state)
    {
        for (int i = 0; i < zynState.Length; i++)
        {
            zynState[i].SetActive(false);
        }
        zynState[state].SetActive(true);
    }
    private void SetLyState(int state)
    {
        for (int i = 0; i < lyState.Length; i++)
        {
            lyState[i].SetActive(false);
        }
        // A negative state hides every lyState object.
        if(state>=0)
        lyState[state].SetActive(true);
    }

    public void Use711_true()
    {
        // The flag is set before the animation. The callback then starts effect 1 and calls
        // init_NPC, which starts the thunder and hides the lightning prop objects because use711
        // is now true.
        data.use711 = true;
        zCService.PlayShow(() =>
        {
            txService.OpenPlay(1);
            init_NPC();
        });
    }

    private void init_Door()
    {
        // Doors always start closed with the blocker on. OverSeq later hides the blocker.
        zhedaoDoor.SetActive(true);
        openDoor.SetActive(false);
        closeDoor.SetActive(true);
    }

    public void OpenDoor()
    {
        // Stops the looping door sound that OverSeq started.
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_one_jiangshizhuanmen.name);
        GameSoundManager.instance.stopSound();
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, false, 1.0f);
        openDoor.SetActive(true);
        closeDoor.SetActive(false);
        laoyeOverThink.closeTishi(false);
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        if (overSeq != null)
        {
            overSeq.Kill();
        }
        overSeq = DOTween.Sequence();
        // The two intervals total 2 s: setNextView(-1) runs at 2 s, the second NPC switches to
        // state 2 at 2.2 s, and PlayShow starts effect 2 at 2.7 s.
        overSeq.AppendInterval(1.5f);
        overSeq.AppendInterval(0.5f);
        overSeq.AppendCallback(() =>
       {
           setNextView(-1);
       });
        overSeq.AppendInterval(0.2f);
        overSeq.AppendCallback(() =>
        {
            SetLyState(2);
        });
        overSeq.AppendInterval(0.5f);
        overSeq.AppendCallback(() =>
        {
            zCService.PlayShow(() =>
            {
                txService.OpenPlay(2);
            });
        });
    }

    public void OverSeq()
    {
        // Sets isGameOver first, so a save taken during the pan already counts as finished and
        // init replays this sequence.
        data.isGameOver = true;
        float posx = mainPanel.transform.localPosition.x;
        // Pans at 150 units per second after a 0.5 s delay. For example, a distance of 300 takes
        // 0.5 + 2 = 2.5 s.
        float time = Mathf.Abs(gameOverPos.x - posx) / 150.0f;
        mainScrollView.enabled = false;
        if (overSeq != null)
        {
            overSeq.Kill();
        }
        overSeq = DOTween.Sequence();
        overSeq.Append(DOTween.To(() => posx, (x) => posx = x, gameOverPos.x, time).SetDelay(0.5f).SetEase(Ease.OutSine).OnUpdate(
            () =>
            {
                mainPanel.transform.localPosition = new Vector3(posx, 0.0f);
                mainPanel.clipOffset = new Vector2(-posx, 0.0f);
            }));
        overSeq.AppendCallback(() =>
        {
            laoyeOverThink.initDuihua("木兰,你可以安息了。我也该离开了，今晚还有赏月聚会呢！");
            zhedaoDoor.SetActive(false);
            // This looping sound runs until OpenDoor stops it.
            GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_one_jiangshizhuanmen, true, 1.0f);
        });
    }

    public override void closePass()
    {
        // Tweens are killed before the base close, so no callback runs against a closed pass.
        init_seq();
        base.closePass();
    }

    private void init_seq()
    {
        if (duihuaSeq != null)
        {
            duihuaSeq.Kill();
        }
        if (overSeq != null)
        {
            overSeq.Kill();
        }
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }

    }

    public void Update()
    {
        if (startDalei)
        {
            lastTime += Time.deltaTime;
            // Every 8 s while thunder is on, all alpha tweens restart together. The timer resets
            // to zero rather than subtracting 8, so frame overshoot is dropped.
            if (lastTime >= 8.0f)
            {
                for (int i = 0; i < alpha.Length; i++)
                {
                    alpha[i].ResetToBeginning();
                    alpha[i].PlayForward();
                }
                lastTime = 0.0f;
            }
        }
    }

    public void PlayLeishen()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_dalei,false,1.0f);
    }
}

/// <summary>
/// One dialogue step. str is shown by think after the panel pans to endPos. An id of -1 marks a
/// plain step that advances on tap; any other value is the index of the correct choice button.
/// </summary>
[System.Serializable]
public class Pass7DuihuaData
{
    public string str;
    public TishiAnimation_Think think;
    public float endPos;
    public int id = -1;
}
