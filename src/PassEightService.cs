/*
 * Drives level eight as a singleton that loads or resets its PassEightData with Easy Save, then
 * rebuilds inventory, prop buttons, popups and the active scene on init. Scene one holds character
 * hints, item uses and a five-lantern ordering puzzle with a random moon picture. Scene two holds
 * three offerings and a three-button lantern sequence. Using all three offerings ends the level by
 * scrolling the view and playing the ending. Handlers set flags in data and the init methods read
 * them back, so re-entering restores the state. init reads data, so the load or reset in setData
 * must have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Excel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public class PassEightService : PassManageService
{
    #region 基础数据与方法

    /// <summary>
    /// Assigned in Awake, so it refers to the last instance awakened.
    /// </summary>
    public static PassEightService instance;

    public PassEightData data;

    public PropUseButtonService[] useButtons;


    [Header("弹窗")] public pass8dsy dsyService;

    public pass8taoshu taoshuService;

    public pass8yuebing yuebingService;

    public Pass8hei heiService;
    public Pass8_lock dsyLockService;

    public Pass8DxjLock dxjLockService;
    public Pass8exjjiemi exjService;

    public Pass8baishu baishuService;

    public pass8baihua baihuaService;

    public EndingWindow ending;

    [Header("场景")] public GameObject[] scene;

    public ZCService zCService;

    #endregion

    #region 场景一

    public TishiAnimation_Think s1_Think_jfr;

    public TishiAnimation_Think s1_Think_exj;

    public TishiAnimation_Think s1_think_dsy;

    public GameObject s1_exj_yb;

    public GameObject use800;
    public GameObject prop806;
    public GameObject tu805;

    public GameObject dxj;

    public TishiAnimation_Think s1_think_dxj;

    #region 灯笼

    [Header("灯笼")]
    public GameObject prop804;

    public Pass8DLItem[] items;


    public UISprite lySprite;

    public UISprite ylSprite;

    public UISprite shenzi;


    /// <summary>
    /// The item id each of the five lantern slots must hold for CheckDLOver to accept the order.
    /// </summary>
    private int[] correctArr = new[] { 3, 1, 2, 0, 4 };

    /// <summary>
    /// Sprite suffixes. Click_Moon only picks from slots 0 to 4 and then swaps the shown value into
    /// slot 5, so the same picture cannot be drawn twice in a row.
    /// </summary>
    private int[] arr = new[] { 0, 1, 2, 3, 4,5 };


    private int moonstate; //0正常 //1烟雨 //2元明 //3晓小 //4雨晓 //5用户选择结果

    #endregion

    #endregion

    #region  场景二

    [Header("场景2")] public TishiAnimation_Think S2_think_dsy;

    public TishiAnimation_Think S2_think_dxj;

    public TishiAnimation_Think S2_think_exj;

    public NGUIAtlas atlas;

    public GameObject useDsy;
    public GameObject useDxj;
    public GameObject useExj;
    public GameObject prop_802;

    public GameObject exjhua;

    public GameObject dxjhua;

    public GameObject dsy0;

    public GameObject dsy1;

    public GameObject huaDoing;

    public GameObject huaOver;

    public TweenRotation rotation0;

    public TweenRotation rotation1;

    public TweenRotation rotation2;

    public WYUvPlay uvPlay;

    public UIButton[] dlBT = new UIButton[3];

    /// <summary>
    /// The latest presses of the three scene-two lantern buttons, oldest first, capped at three.
    /// </summary>
    private Queue<int> queue = new Queue<int>();

    public GameObject prop801;

    /// <summary>
    /// The press sequence CheckDL compares the queue against.
    /// </summary>
    public int[] checkdl = new int[3];

    #endregion

    #region 场景三

    [Header("场景3")] public TishiAnimation_Think S3_think_dsy;
    public TishiAnimation_Think S3_think_dxj;
    public TishiAnimation_Think S3_think_exj;

    #endregion

    public void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Indexes the dictionary by each button's propId, so every propId must be a key in
            // propHadPickupDic, or the lookup throws.
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }

    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId, _isAddToPropColumn);
        //玩家数据添加该道具
        if (_isAddToPropColumn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }

        // Marked as picked up even when the prop is not added to the inventory column. This lets
        // the pickup checks elsewhere block repeats.
        data.propHadPickupDic[_propId] = true;
    }


    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        //玩家移除该道具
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
        //读取数据
        data.settings = DataService.instance.GetES3Settings();
        // One save file per level. A missing file means a first visit, and resetData also writes
        // the new file.
        data.path = DataService.instance.GetFillPath(level);
        Debug.Log(data.path);
        if (!ES3.FileExists(data.path, data.settings))
        {
            Debug.Log("重置数据");
            //如果没有数据了，重新设置玩家数据
            data.resetData();
        }
        else
        {
            Debug.Log("读取数据");
            //如果检测到有数据，就读数据
            data.readRecordData();
        }
    }

    public override void saveRecordData()
    {
        base.saveRecordData();
        //保存玩家数据
        data.saveRecordData();
    }

    public override void init()
    {
        // Order matters here. The inventory is rebuilt from propList before any leftover ending
        // tween is killed and the buttons and scene are set up. The story and game-over checks run
        // last, so they act on a built scene.
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        CameraManagerService.instance.initState();
        init_seq();
        init_PropButton();
        init_useButton();
        init_scene();

        //如果是第一次过这关，播放剧情动画
        if (data.isFirstInPass)
        {
            // The flag is cleared before the story plays, so the story runs only once after the
            // data is saved.
            data.isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass8");
        }

        //如果是重进，而且游戏已经结束了
        if (data.isGameOver)
        {
            // Re-entering a finished level replays the end scroll and the ending instead of
            // leaving the level playable.
            Over();
        }
    }



    private void init_useButton()
    {
        for (var i = 0; i < useButtons.Length; i++)
        {
            useButtons[i].init(0);
        }
    }

    public void init_scene()
    {
        init_Service();

        //场景判定
        if (data.isDuihua)
        {
            Openscene2();
        }
        else
        {
            Openscene1();
        }
    }

    private void init_Service()
    {
        // Every popup is closed before a scene is shown, so none stays open from an earlier visit.
        dsyService.CloseShow(true);
        taoshuService.CloseShow(true);
        yuebingService.CloseShow(true);
        heiService.CloseShow(true);
        dsyLockService.CloseShow(true);
        dxjLockService.CloseShow(true);
        exjService.CloseShow(true);
        baishuService.CloseShow(true);
        baihuaService.CloseShow(true);
        zCService.Init();
        ending.Close();
    }

    public void Click_taoshu()
    {
        // Once prop 805 has been taken, the taoshu popup no longer opens.
        if (data.propHadPickupDic[805]) return;

        taoshuService.OpenShow(null, false, true);
    }

    public void Enter_Yuebing()
    {
        // Blocked only when both isYB is set and prop 800 is picked up. Either one alone still
        // opens the popup.
        if (data.isYB && data.propHadPickupDic[800]) return;
        yuebingService.OpenShow(null, false, true);
    }

    public void Enterhei()
    {
        heiService.OpenShow(null, false, true);
    }


    public void Enter_dsylock()
    {
        dsyLockService.OpenShow(null, false, true);
    }

    public void Enter_dxjLock()
    {
        dxjLockService.OpenShow(null, false, true);
    }

    public void Enter_exj()
    {
        exjService.OpenShow(null, false, true);
    }

    public void Enter_baishu()
    {
        // Opens only after all three locks are solved and before the tree has been clicked.
        if (!data.isExjLock || !data.isDxjLock || !data.isDsyLock || data.isClickshu) return;
        baishuService.OpenShow(null, false, true);
    }

    public void Enter_baihua()
    {
        // Same lock condition as Enter_baishu. Once prop 803 is picked up, the popup stops
        // opening.
        if (!data.isExjLock || !data.isDxjLock || !data.isDsyLock || data.propHadPickupDic[803]) return;
        baihuaService.OpenShow(null, false, true);
    }

    public void Enter_Dsy()
    {
        dsyService.OpenShow(null, false, true);
    }

    #region 场景一

    private void init_Scene1()
    {
        initNPC();
        initDL();
    }


    private void Openscene1()
    {
        CloseScene();
        scene[0].SetActive(true);
        init_Scene1();
    }

    private void CloseScene()
    {
        // Also stops the denglongPlay loop, and parks the three rotation tweens at their start so
        // a scene switch leaves nothing spinning.
        StopAllCoroutines();
        rotation0.ResetToBeginning();
        rotation1.ResetToBeginning();
        rotation2.ResetToBeginning();
        rotation0.enabled = false;
        rotation1.enabled = false;
        rotation2.enabled = false;
        for (var i = 0; i < scene.Length; i++)
        {
            scene[i].SetActive(false);
        }
    }

    //吉父人，医生，施远明，道小姐
    public void initNPC()
    {
        if (!data.clickJfr)
        {
            s1_Think_jfr.initDuihua("他们怎么还没来？咳咳...");
        }

        // After item 800 is used, prop806 and the exj figure appear and the use target hides.
        // Before that, the reverse holds.
        if (data.use800)
        {
            prop806.SetActive(true);
            use800.SetActive(false);
            s1_exj_yb.SetActive(true);
        }
        else
        {
            prop806.SetActive(false);
            use800.SetActive(true);
            s1_exj_yb.SetActive(false);
        }

        if (data.use805)
        {
            tu805.SetActive(true);

            // Inside the dialogue phase the dxj entrance and its line are not replayed.
            if (!data.isDuihua)
            {
                DxjAnima();
                s1_think_dxj.initDuihua("不好了！爹爹他。。爹爹他和娘亲。。死了！呜呜呜。。");
            }
        }
        else
        {
            // useButtons needs at least four entries.
            useButtons[3].gameObject.SetActive(true);
            tu805.SetActive(false);
            dxj.SetActive(false);
        }
    }

    public void Click_jfr()
    {
        data.clickJfr = true;
    }

    public void Use_jfrFalse()
    {
        s1_Think_jfr.initDuihua("他们怎么还没来？咳咳...");
    }

    public void Click_dsy()
    {
        if (!data.use805)
        {
            s1_think_dsy.init("二娘身子弱，我得做个顺气的香囊给她。", TishiAnimation_Think.ShowType.Dubai, false);
        }
    }

    public void Click_s1_exj()
    {
        // There are three cases. Item 800 used with 806 not yet taken gives a spoken hint. Item
        // 800 not used gives a picture hint. Item 800 used with 806 taken does nothing.
        if (data.use800 && !data.propHadPickupDic[806])
        {
            s1_Think_exj.init("这是我之前吃完橘子后剩下的，或许有用。", TishiAnimation_Think.ShowType.Dubai, false);
        }
        else if (!data.use800)
        {
            s1_Think_exj.init(atlas, "yb_na_0");
        }
    }

    public void Use800_true()
    {
        data.use800 = true;
        // The current tip is closed first so the new line replaces it. initNPC then swaps in the
        // objects for the used state.
        s1_Think_exj.closeTishi(false);
        s1_Think_exj.init("这是我之前吃完橘子后剩下的，或许有用。", TishiAnimation_Think.ShowType.Dubai, false);
        initNPC();
    }


    public void Use805()
    {
        data.use805 = true;
        tu805.SetActive(true);

        zCService.PlayShow(DxjAnima, () =>
        {
            s1_think_dxj.initDuihua("不好了！爹爹他。。爹爹他和娘亲。。死了！呜呜呜。。");
        });
    }

    private void DxjAnima()
    {
        // Position and clipOffset move by opposite amounts, the way an NGUI scroll view scrolls,
        // so the clip area stays put while the content shifts 40 units.
        mainScrollView.transform.localPosition=new Vector3(-40,0,0);
        mainPanel.clipOffset=new Vector2(40,0);
        dxj.SetActive(true);
    }

    public void ClickDxjDuihua()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_biggirl_jingya, false, 1);
        zCService.PlayShow(() =>
        {
            heiService.OpenShow(null, false, true);
        }, () =>
        {
            heiService.PlayAnima();
        });
    }

    public void initDL()
    {
        //灯笼
        lySprite.spriteName = "yy" + arr[moonstate];
        ylSprite.spriteName = "yl" + arr[moonstate];
        for (int i = 0; i < items.Length; i++)
        {
            // Restores each lantern from the saved ids. The second argument is !isDL, so it flips
            // once the puzzle is solved.
            items[i].init(data.DLArr[i], !data.isDL);
        }

        // Solved means a rope height of 207 with prop804 lowered to y 139. Unsolved means height 0
        // with prop804 hidden above at y 339.
        if (data.isDL)
        {
            shenzi.height = 207;
            prop804.transform.localPosition = new Vector3(-380, 139, 0);
        }
        else
        {
            shenzi.height = 0;
            prop804.transform.localPosition = new Vector3(-380, 339, 0);
        }
    }

    /// <summary>
    /// Copies the five current item ids into DLArr, so items and DLArr each need at least five
    /// entries. It then compares them to correctArr slot by slot, returning at the first mismatch.
    /// Reaching i == 4 means all five matched. For example, ids 3,1,2,0,4 solve the puzzle, while
    /// 3,1,0,2,4 stop at slot 2.
    /// </summary>
    public void CheckDLOver()
    {
        for (int i = 0; i < 5; i++)
        {
            data.DLArr[i] = items[i].id;
        }

        for (int i = 0; i < 5; i++)
        {
            if (data.DLArr[i] != correctArr[i]) return;
            if (i == 4)
            {
                data.isDL = true;
                for (int j = 0; j < items.Length; j++)
                {
                    items[j].init(data.DLArr[j], !data.isDL);
                }

                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1);
                zCService.PlayShow(null, () =>
                {
                    prop804.transform.DOLocalMoveY(153, 0.5f);
                    // Grows the rope and lowers the prop together over the same 0.5 s.
                    DOTween.To(() => shenzi.height, (x) => { shenzi.height = x; }, 207, 0.5f);
                }, false);
            }
        }
    }

    public void Click_Moon()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1);
        // Random.Range with integer bounds excludes the upper bound, so only slots 0 to 4 are
        // picked. For example, picking 2 shows yy2 and leaves arr as 0,1,5,3,4,2, so a later pick
        // of slot 2 shows yy5.
        moonstate = Random.Range(0, 5);

        //灯笼
        lySprite.spriteName = "yy" + arr[moonstate];
        ylSprite.spriteName = "yl" + arr[moonstate];

        int index = arr[moonstate];
        arr[moonstate] = arr[5];
        arr[5] = index;
    }

    #endregion

    #region 场景二

    public void init_Scene2()
    {
        prop_802.SetActive(data.isClickshu);
        queue.Clear();
        // With all three locks solved, the lantern loop is restarted from reset tweens.
        // StopAllCoroutines keeps a second loop from running alongside the first.
        if (data.isExjLock && data.isDxjLock && data.isDsyLock)
        {
            S2_think_dsy.closeTishi(false);
            S2_think_dsy.init("一定要办个风光的葬礼，让长辈们安息。", TishiAnimation_Think.ShowType.Dubai, false);
            StopAllCoroutines();
            rotation0.ResetToBeginning();
            rotation1.ResetToBeginning();
            rotation2.ResetToBeginning();
            rotation0.enabled = false;
            rotation1.enabled = false;
            rotation2.enabled = false;
            StartCoroutine(denglongPlay());
        }

        // The lantern buttons accept presses only between solving the locks and solving their
        // sequence.
        if (data.isExjLock && data.isDxjLock && data.isDsyLock && !data.isDLS2)
        {
            for (int i = 0; i < 3; i++)
            {
                dlBT[i].enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                dlBT[i].enabled = false;
            }
        }

        // Unsolved, prop801 sits at zero scale above its spot. Solved, it sits at full size in the
        // place CheckDL's tween ends.
        if (data.isDLS2)
        {
            prop801.transform.localScale = Vector3.one;
            prop801.transform.localPosition = new Vector3(-310, -85, 0);
        }
        else
        {
            prop801.transform.localScale = Vector3.zero;
            prop801.transform.localPosition = new Vector3(-310, 227, 0);
        }

        dxjhua.SetActive(data.useDxj);
        exjhua.SetActive(data.useExj);
        if (data.useDsy)
        {
            dsy0.SetActive(false);
            dsy1.SetActive(true);
        }
        else
        {
            dsy0.SetActive(true);
            dsy1.SetActive(false);
        }

        useDsy.SetActive(!data.useDsy);
        useDxj.SetActive(!data.useDxj);
        useExj.SetActive(!data.useExj);
        inithua();
    }

    public void inithua()
    {
        huaDoing.SetActive(!data.propHadPickupDic[803]);
        huaOver.SetActive(data.propHadPickupDic[803]);
    }

    public void Click_Dsy_S2()
    {
        // The offering hint shows only after all locks are solved and before this character's item
        // is used. A separate line plays while this character's lock is unsolved.
        if (data.isExjLock && data.isDxjLock && data.isDsyLock && !data.useDsy)
        {
            S2_think_dsy.init(atlas, "baibu_xian");
        }

        if (!data.isDsyLock)
        {
            S2_think_dsy.init("。。。。。   。\n。。。。   。。", TishiAnimation_Think.ShowType.Dubai, false);
        }
    }

    public void Click_Dxj_S2()
    {
        if (data.isExjLock && data.isDxjLock && data.isDsyLock && !data.useDxj)
        {
            S2_think_dxj.init(atlas, "baihua_xian");
        }
    }

    public void Click_Exj_S2()
    {
        if (data.isExjLock && data.isDxjLock && data.isDsyLock && !data.useExj)
        {
            S2_think_exj.init(atlas, "baihua_xian");
        }
    }

    public void Use_dsy()
    {
        data.useDsy = true;
        useDsy.SetActive(false);
        dsy0.SetActive(false);
        dsy1.SetActive(true);
        // Each of the three use handlers ends here, so the level finishes with whichever offering
        // comes last.
        CheckOver();
    }

    public void Use_dxj()
    {
        data.useDxj = true;
        useDxj.SetActive(false);
        dxjhua.SetActive(data.useDxj);
        CheckOver();
    }

    public void Use_exj()
    {
        data.useExj = true;
        useExj.SetActive(false);
        exjhua.SetActive(data.useExj);
        CheckOver();
    }

    /// <summary>
    /// An endless loop that plays the uv animation, waits 1.5 s, then plays rotations 1, 0 and 2 in
    /// turn, each waiting its own duration. Rotation 2 gets a second wait before the loop repeats.
    /// Only StopAllCoroutines, in CloseScene or init_Scene2, ends it.
    /// </summary>
    private IEnumerator denglongPlay()
    {
        while (true)
        {
            uvPlay.playRun();
            yield return new WaitForSeconds(1.5f);
            rotation1.ResetToBeginning();
            rotation1.PlayForward();
            yield return new WaitForSeconds(rotation1.duration);
            rotation0.ResetToBeginning();
            rotation0.PlayForward();
            yield return new WaitForSeconds(rotation0.duration);
            rotation2.ResetToBeginning();
            rotation2.PlayForward();
            yield return new WaitForSeconds(rotation2.duration);
            yield return new WaitForSeconds(rotation2.duration);
        }
    }

    public void Click_DL0()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1);
        // Adding a fourth press drops the oldest, so the queue always holds the latest three. The
        // same applies to the other two buttons.
        queue.Enqueue(0);
        if (queue.Count > 3)
        {
            queue.Dequeue();
        }

        CheckDL();
    }

    public void Click_DL1()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1);
        queue.Enqueue(1);
        if (queue.Count > 3)
        {
            queue.Dequeue();
        }

        CheckDL();
    }

    public void Click_DL2()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1);
        queue.Enqueue(2);
        if (queue.Count > 3)
        {
            queue.Dequeue();
        }

        CheckDL();
    }

    /// <summary>
    /// Compares the queue oldest-first to checkdl. Reaching i == 2 means all three matched, so
    /// fewer than three presses can never solve it. For example, with a target of 2,0,1, the
    /// presses 1,2,0,1 leave 2,0,1 in the queue and solve it.
    /// </summary>
    private void CheckDL()
    {
        for (int i = 0; i < queue.ToArray().Length; i++)
        {
            if (checkdl[i] != queue.ToArray()[i]) return;
            if (i == 2)
            {
                data.isDLS2 = true;
                for (int j = 0; j < 3; j++)
                {
                    dlBT[j].enabled = false;
                }

                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1);
                
                zCService.PlayShow(null, () =>
                {
                    prop801.transform.DOScale(1, 1f);
                    prop801.transform.DOLocalMoveY(-85, 1).SetEase(Ease.OutCubic);
                }, false);
            }
        }
    }

    public void Openscene2()
    {
        CloseScene();
        scene[1].SetActive(true);
        init_Scene2();
    }

    #endregion

    #region 场景三

    public void Enter_S3()
    {
        // Invoke finds the method by its name as a string, so renaming OpenScene3 or Openscene2
        // would leave this call doing nothing.
        setNextView(-1);
        Invoke("OpenScene3", 0.2f);
    }

    public void Enter_S2()
    {
        setNextView(-1);
        Invoke("Openscene2", 0.2f);
    }

    private void OpenScene3()
    {
        // Only makes scene three visible. No state is restored for it.
        CloseScene();
        scene[2].SetActive(true);
    }
    

    public void Click_dsy_S3()
    {
    }

    #endregion


    /// <summary>
    /// Ends the level once all three offerings are used. The flag is stored so init can replay the
    /// ending after re-entry.
    /// </summary>
    private void CheckOver()
    {
        if (data.useDsy && data.useDxj && data.useExj)
        {
            data.isGameOver = true;
            Over();
        }
    }


    private void Over()
    {
        // The scroll view is disabled so the player cannot drag while the tween moves it.
        vector = mainScrollView.transform.localPosition.x;
        mainScrollView.enabled = false;
        if (timeSeq != null)
        {
            timeSeq.Kill();
        }

        timeSeq = DOTween.Sequence();
        // Tweens x to 160 at 177 units per second. For example, starting from -40 the distance is
        // 200 and the move takes about 1.13 s. Each update moves the position and clipOffset by
        // opposite amounts, as in DxjAnima, and the ending starts after the move.
        timeSeq.Append(DOTween.To(() => vector, (x) => { vector = x; }, 160, Mathf.Abs(160 - vector) / 177).OnUpdate(() =>
        {
            mainScrollView.transform.localPosition = new Vector3(vector, 0, 0);
            mainScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(-vector, 0);
        })).AppendCallback(() => { zCService.PlayShow(() => { ending.Play(); }); });
    }

    /// <summary>
    /// The scroll x value that Over's tween reads and writes each frame.
    /// </summary>
    private float vector;

    private Sequence timeSeq;

    #region seq

    public override void closePass()
    {
        // The ending tween is killed before the level closes, so its update no longer moves the
        // scroll view.
        init_seq();
        base.closePass();
    }

    /// <summary>
    /// Kills any running ending sequence. Called from init and closePass.
    /// </summary>
    private void init_seq()
    {
        if (timeSeq != null)
        {
            timeSeq.Kill();
        }
    }

    #endregion
}
