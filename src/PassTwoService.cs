/*
 * Runs the second level's room scene. setData loads the saved progress from an ES3 file, or resets
 * it when no file exists. init then pushes that state into each room object: door, bed, cabinet,
 * window, the 张姨娘 character, the qin painting and the girl. Button and finish callbacks write
 * later changes back into the shared PassTwoData. Popup mini-game windows are built from prefabs
 * on first request and cached. The first door opening plays a timed DOTween sequence that scrolls
 * the main panel and fades a character entrance texture, with dragging turned off until it ends.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PassTwoService : PassManageService
{
    //------------实例--------------
    public static PassTwoService instance;
    //----------数据-----------------
    public PassTwoData data;
    //-------图集-------
    public NGUIAtlas passTwoAtlas;
    //-----------------------弹窗型窗口---------------------
    [Header("弹窗型小游戏预制")]
    [SerializeField] private GameObject pearlHaipinBoxObjPref;
    /// <summary>
    /// Each cached popup service below stays null until its getter first builds the prefab.
    /// </summary>
    private PearlHaipinBoxService pearHaipinBoxService;
    [SerializeField] private GameObject windowObjPref;
    private BigGirlWindowService windowService;
    [SerializeField] private GameObject bigDeskPref;
    private BigDeskService_passTwo bigDeskService;
    [SerializeField] private GameObject bigZynViewObjPref;
    private BigZynViewService bigZynViewService;
    [SerializeField] private GameObject biggirlViewObjPref;
    private BigGirlViewService bigGirlViewService;
    [SerializeField] private GameObject pearlHairpinGameObjPref;
    private PearlHairpinGameService pearlHairpinGameService;
    [SerializeField] private GameObject qingshuObjPref;
    private QingshuViewService qingshuService;
    [SerializeField] private GameObject kapaiGameObjPref;
    private BiggirlKpGameService kapaiGameService;
    [SerializeField] private GameObject qinFushiObjPref;
    private QinFushiService qinfushiService;
    [SerializeField] private GameObject tanqinObjPref;
    private TanQinService tanqinService;
    [SerializeField] private GameObject qinLockObjPref;
    private QinAngeService_Biggril qinAngeService;
    [SerializeField] private GameObject suipianPTObjPref;
    private SuipianPuzzleServie spPuzzleService;
    [SerializeField] private GameObject bookcaseObjPref;
    private BookcaseService_passTwo bookcaseService;

    //-------------------------------房间------------------------------------- 
    [Header("房间")]
    public ChuanghuService doorService;
    /// <summary>
    /// Blocker that stays active while the door cannot be opened; setDoorState toggles it as the
    /// inverse of data.isCanOpenDoor.
    /// </summary>
    public GameObject doorZhedangObj;
    public ZCService zCService;

    //------------床----------
    [Header("床")]
    public GameObject[] gemKeyObjs_normal;
    /// <summary>
    /// Indexed in step with data.zhentouPosIds, so both arrays must have matching length and order.
    /// </summary>
    public ClickMoveAnimation[] zhentouMoveAnimations;

    //---------------------------------------------------抽屉柜---------------------------------
    [Header("抽屉柜")]
    [SerializeField] private DrawerModel drawerModel;
    [SerializeField] private UISprite drawerKeySprite;
    [SerializeField] private PropUseButtonService propUseCabinetKeyBtService;
    //------------------------------------------------窗户-------------------------------------
    [Header("窗户")]
    public ChuanghuService chuanghuService;
    public GameObject geziShowObj;
    //-----------------------------------------张姨娘-------------------------
    [Header("张姨娘")]
    public GameObject zynObj;
    /// <summary>
    /// From use here: index 0 is the idle look, index 1 is the hint look, and index 2 is the
    /// entrance animation object.
    /// </summary>
    public GameObject[] zynStateObjs;
    public UITexture zynChuchangTexture;
    public TishiAnimation_Think tishiAnimation_zyn;

    //-------------------------------------------大小姐----------------------------
    [Header("大小姐")]
    public GameObject[] girlStateObjs;
    /// <summary>
    /// One entry per finished posture; showFinishPostureProp shows as many as
    /// data.finishPostureList.Count.
    /// </summary>
    public GameObject[] needShowPropObj;
    public GameObject zhuchaiObj;
    public GameObject girlNormalObj;
    public TishiAnimation_Think tishiThink_biggirlHx;
    public ClickDoorSoundManager clickDoorSoundManager;
    /// <summary>
    /// Kept so that starting a new drop animation can kill one still running.
    /// </summary>
    Sequence seq_drop;
    //----------------------------------------琴画------------------------
    [Header("琴画")]
    public ClickChangeAnimation guahuaChangeAnimation;

    //-----------脚本逻辑--------------------------------------
    public void Awake()
    {
        instance = this;
        // Registers this level with the base class so shared code can reach it without knowing the
        // concrete type.
        PassManageService.instance_base = instance;
    }

    protected override void setData()
    {
        base.setData();
        // ES3 settings and the per-level file path must be set before the file check below, which
        // uses both.
        data.settings = DataService.instance.GetES3Settings();
        data.path = DataService.instance.GetFillPath(level);
        Debug.Log(data.path);
        // With no save file, progress is reset and any popup windows already under the mini-game
        // container are destroyed, so stale popups do not survive the reset.
        if (!ES3.FileExists(data.path, data.settings))
        {
            Debug.Log("重置数据");
            data.resetData();
            NGUITools.DestroyChildren(miniGameTCTransform);
        }
        else
        {
            Debug.Log("读取数据");
            data.readRecordData();
        }
    }
    public override void init()
    {
        base.init();
        // Any exception in the chain is logged instead of thrown, and the init steps after the
        // failing one are skipped for this load.
        try
        {
            InventoryManager.instance.ReadOwnInventoryInData(data.propList);
            CameraManagerService.instance.initState();
            init_PropButton();
            zCService.Init();
            init_Door();
            init_Bed();
            init_Window();
            init_Cabinet();
            init_Zyn();
            init_Qin();
            init_Girl();
            // The flag is cleared before the intro opens, so the intro plays only once per save.
            if (data.isFirstInPass)
            {
                data.isFirstInPass = false;
                SceneService.instance.getPassCommonService().openShow(true, juqingStr);
                YMMgr.instance.UMEvent("WOpenPass2");
            }
            // A finished level jumps straight to its end camera position on reload.
            if (data.isGameOver)
            {
                playMoveToEndPos();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    public override void saveRecordData()
    {
        base.saveRecordData();
        data.saveRecordData();
    }
    ///----------------------------------------------------道具初始化------------------------------
    private void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Reads through the dictionary indexer, so a button whose propId has no key in
            // propHadPickupDic throws; init catches and logs that.
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }
    ///--------------------------------------------------重写拾取道具和使用道具-------------------------------------
    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId, _isAddToPropColumn);
        // The Contains check keeps the inventory list free of duplicates. Pickup is recorded in
        // propHadPickupDic even when the prop is not added to the column.
        if (_isAddToPropColumn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }
        data.propHadPickupDic[_propId] = true;
    }
    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // List.Remove does nothing when the id is not present.
        data.propList.Remove(_propId);
    }

    ///-------------------------------弹窗型界面----------------------------------------------------------
    public PearlHaipinBoxService getPearlHaipinBoxService()
    {
        // Each getter uses the same lazy pattern. Unity's == treats a destroyed component as null,
        // so a popup destroyed by the reset in setData is rebuilt on its next request.
        if (pearHaipinBoxService == null)
        {
            GameObject _obj = getMiniGameObj(pearlHaipinBoxObjPref);
            pearHaipinBoxService = _obj.GetComponent<PearlHaipinBoxService>();
        }
        return pearHaipinBoxService;
    }
    public BigGirlWindowService getWindowService()
    {
        if (windowService == null)
        {
            GameObject _obj = getMiniGameObj(windowObjPref);
            windowService = _obj.GetComponent<BigGirlWindowService>();
        }
        return windowService;
    }
    public BigDeskService_passTwo getBigDeskService()
    {
        if (bigDeskService == null)
        {
            GameObject _obj = getMiniGameObj(bigDeskPref);
            bigDeskService = _obj.GetComponent<BigDeskService_passTwo>();
        }
        return bigDeskService;
    }
    public BigZynViewService getBigZynViewService()
    {
        if (bigZynViewService == null)
        {
            GameObject _obj = getMiniGameObj(bigZynViewObjPref);
            bigZynViewService = _obj.GetComponent<BigZynViewService>();
        }
        return bigZynViewService;
    }
    public BigGirlViewService getBigGirlViewService()
    {
        if (bigGirlViewService == null)
        {
            GameObject _obj = getMiniGameObj(biggirlViewObjPref);
            bigGirlViewService = _obj.GetComponent<BigGirlViewService>();
        }
        return bigGirlViewService;
    }

    public PearlHairpinGameService getPearlHairpinGameService()
    {
        if (pearlHairpinGameService == null)
        {
            GameObject _obj = getMiniGameObj(pearlHairpinGameObjPref);
            pearlHairpinGameService = _obj.GetComponent<PearlHairpinGameService>();
        }
        return pearlHairpinGameService;
    }
    public QingshuViewService getQingshuService()
    {
        if (qingshuService == null)
        {
            GameObject _obj = getMiniGameObj(qingshuObjPref);
            qingshuService = _obj.GetComponent<QingshuViewService>();
        }
        return qingshuService;
    }
    public BiggirlKpGameService getKapaiGameService()
    {
        if (kapaiGameService == null)
        {
            GameObject _obj = getMiniGameObj(kapaiGameObjPref);
            kapaiGameService = _obj.GetComponent<BiggirlKpGameService>();
        }
        return kapaiGameService;
    }
    public QinFushiService getQinFushiService()
    {
        if (qinfushiService == null)
        {
            GameObject _obj = getMiniGameObj(qinFushiObjPref);
            qinfushiService = _obj.GetComponent<QinFushiService>();
        }
        return qinfushiService;
    }
    public TanQinService getTanqinService()
    {
        if (tanqinService == null)
        {
            GameObject _obj = getMiniGameObj(tanqinObjPref);
            tanqinService = _obj.GetComponent<TanQinService>();
        }
        return tanqinService;
    }
    public QinAngeService_Biggril getQinAngeService()
    {
        if (qinAngeService == null)
        {
            GameObject _obj = getMiniGameObj(qinLockObjPref);
            qinAngeService = _obj.GetComponent<QinAngeService_Biggril>();
        }
        return qinAngeService;
    }
    public SuipianPuzzleServie getSuipianPuzzleService()
    {
        if (spPuzzleService == null)
        {
            GameObject _obj = getMiniGameObj(suipianPTObjPref);
            spPuzzleService = _obj.GetComponent<SuipianPuzzleServie>();
        }
        return spPuzzleService;
    }
    public BookcaseService_passTwo getBookcaseService()
    {
        if (bookcaseService == null)
        {
            GameObject _obj = getMiniGameObj(bookcaseObjPref);
            bookcaseService = _obj.GetComponent<BookcaseService_passTwo>();
        }
        return bookcaseService;
    }
    //----------------------------------------------------函数交互--------------------------
    ///---------------------------------------------房间----------------------------
    public void init_Door()
    {
        doorService.init(data.isOpenDoor);
        // The saved door state is re-applied through setDoorState so that the blocker object
        // matches it.
        setDoorState(data.isCanOpenDoor);
    }
    private void setDoorState(bool _isCanOpen)
    {
        data.isCanOpenDoor = _isCanOpen;
        doorZhedangObj.SetActive(!data.isCanOpenDoor);
    }
    public void recordDoorState()
    {
        // Copies the door's current state after the player toggles it; only an opening counts, and
        // only the first opening starts the entrance sequence.
        data.isOpenDoor = doorService.isOpen;
        if (data.isOpenDoor)
        {
            data.openDoorCount++;
            if (data.openDoorCount == 1)
            {
                // Dragging stays off until endMoveZyn2 runs at the end of the sequence.
                closeDrag();
                setShowZyn(true);
                zynStateObjs[2].SetActive(true);
                // Puts the entrance texture at its start pose: 0.8 scale, centered and fully
                // opaque. The tweens below grow it to 1 and move it to (15, -10).
                zynChuchangTexture.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                zynChuchangTexture.transform.localPosition = new Vector3(0f, 0f, 0f);
                zynChuchangTexture.alpha = 1f;
                clickDoorSoundManager.stop();
                showGirlPosture(1);

                //动效
                Sequence seq_Open = DOTween.Sequence();
                // A local copy of the clip offset is tweened, and setScrollViewPos applies every
                // step to the panel.
                float curOffsetX = mainPanel.clipOffset.x;
                seq_Open.Append(
                    DOTween.To(() => curOffsetX, x => curOffsetX = x, -1024f, 1f).SetEase(Ease.Linear)
                        .OnUpdate(() =>
                        {
                            setScrollViewPos(curOffsetX);
                        })
                        .OnComplete(endMove1)
                );
                seq_Open.Append(
                    zynChuchangTexture.transform.DOLocalMove(new Vector3(15, -10, 0), 1.5f)
                );
                seq_Open.Join(
                    zynChuchangTexture.transform.DOScale(new Vector3(1, 1, 1), 1.5f)
                );
                float alphaValue = 1f;
                seq_Open.Join(
                    DOTween.To(() => alphaValue, x => alphaValue = x, 0f, 0.8f).SetDelay(0.5f).OnUpdate(() =>
                    {
                        updataZynAlpha(alphaValue);
                    })
                );
                seq_Open.AppendInterval(0.5f);
                seq_Open.Append(
                    DOTween.To(() => curOffsetX, x => curOffsetX = x, -200f, 2f).SetEase(Ease.OutCubic)
                        .OnUpdate(() =>
                        {
                            setScrollViewPos(curOffsetX);
                        })
                );
                seq_Open.OnComplete(endMoveZyn2);
            }
        }
    }

    private void setScrollViewPos(float _curValue)
    {
        // Position x is the negated offset, so the clipped content stays in view. For example, an
        // offset of -1024 gives a position of 1024.
        mainPanel.transform.localPosition = new Vector3(-_curValue, mainPanel.transform.localPosition.y, 0);
        mainPanel.clipOffset = new Vector2(_curValue, mainPanel.clipOffset.y);
    }
    private void endMove1()
    {
        // Snaps to the exact end values of the first scroll in case the last tween update fell
        // short, then starts the zCService show.
        mainPanel.transform.localPosition = new Vector3(1024, mainPanel.transform.localPosition.y, 0);
        mainPanel.clipOffset = new Vector2(-1024, mainPanel.clipOffset.y);
        zCService.PlayShow(null);
    }
    private void updataZynAlpha(float _value)
    {
        zynChuchangTexture.alpha = _value;
    }
    private void endMoveZyn2()
    {
        zynStateObjs[2].SetActive(false);
        // Restores the entrance texture's position so the next setup starts from the center.
        zynChuchangTexture.transform.localPosition = new Vector3(0f, 0f, 0f);
        openDrag();
    }
    ///-----------------------------------------床-------------------
    private void init_Bed()
    {
        setState_HeziKey();
        // Calling the getter builds the box popup if needed, and CloseShow keeps it hidden when
        // the room loads.
        getPearlHaipinBoxService().CloseShow();
        for (int i = 0; i < zhentouMoveAnimations.Length; i++)
        {
            zhentouMoveAnimations[i].init(data.zhentouPosIds[i]);
        }
    }
    public void buttonClick_enterHeziView()
    {
        getPearlHaipinBoxService().OpenShow();
    }
    public void finishEvent_zhentou(int _id)
    {
        // Stores the pillow's position index after its move, so init_Bed can restore it on the
        // next load.
        data.zhentouPosIds[_id] = zhentouMoveAnimations[_id].curPosId;
    }
    public void setState_HeziKey()
    {
        for (int i = 0; i < gemKeyObjs_normal.Length; i++)
        {
            // The room's key objects mirror data.isShowHzKeys, the same array the box popup
            // updates as keys are used.
            gemKeyObjs_normal[i].SetActive(data.isShowHzKeys[i]);
        }
    }
    ///-------------------------------------抽屉柜---------------------------
    private void init_Cabinet()
    {
        drawerModel.init(data.isOpenDrawer);
        // A used key puts the button in state 1, otherwise state 0.
        propUseCabinetKeyBtService.init(data.isUseDrawerKey ? 1 : 0);
        // The key sprite stays hidden until finishEvent_successUseDrawerKey flashes it.
        drawerKeySprite.alpha = 0f;
    }
    public void finishEvent_openDrawer()
    {
        data.isOpenDrawer = drawerModel.isOpen;
    }
    public void finishEvent_failureUseDrawerKey()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_isLocked, true, 1f);
        GuidanceNotesService.instance.play("被锁上了");
    }
    public void finishEvent_successUseDrawerKey()
    {
        // The key shows at full alpha, waits 0.3 s, then fades over 0.2 s. The drawer opens only
        // when the fade completes, about 0.5 s after use.
        data.isUseDrawerKey = true;
        float alphaValue = 1f;
        drawerKeySprite.alpha = alphaValue;
        DOTween.To(() => alphaValue, x => alphaValue = x, 0f, 0.2f).SetDelay(0.3f).OnUpdate(() =>
        {
            drawerKeySprite.alpha = alphaValue;
        }).OnComplete(() =>
        {
            drawerModel.buttonClick_open();
        });
    }
    ///-----------------------------------------窗户----------------------
    private void init_Window()
    {
        chuanghuService.init(data.isOpenWindow);
        setShowGezi();
    }
    public void recodeWindowState()
    {
        data.isOpenWindow = chuanghuService.isOpen;
    }
    public void buttonClick_enterWindowView()
    {
        getWindowService().OpenShow();
    }
    private void setShowGezi()
    {
        // The pigeon object is hidden once the level is over; before that it is shown only after
        // the qin game is finished.
        if (data.isGameOver)
        {
            geziShowObj.SetActive(false);
        }
        else
        {
            geziShowObj.SetActive(data.isGameOver_tanqin);
        }
    }
    ///-------------------------------------书桌-----------------------------
    public void buttonClick_enterBigDesk()
    {
        getBigDeskService().OpenShow();
    }
    ///-----------------------------------张姨娘-----------------------
    private void init_Zyn()
    {
        zynObj.SetActive(data.isShowZyn);
        // Clears the entrance object in case a save was made mid-sequence, then sets the idle
        // look.
        zynStateObjs[2].SetActive(false);
        overTishi_Zyn();
    }
    public void buttonClick_zyn()
    {
        // Before the puzzle is done this opens the large view. After it, the hint shows only once
        // at least two postures are finished; otherwise the click does nothing.
        if (!data.isGameOver_suipian)
        {
            getBigZynViewService().OpenShow();
        }
        else if (data.finishPostureList.Count >= 2)
        {
            tishiAnimation_zyn.init("托、挑、抹、勾、打...", TishiAnimation_Think.ShowType.Dubai, false);
            zynStateObjs[0].SetActive(false);
            zynStateObjs[1].SetActive(true);
        }
    }
    public void overTishi_Zyn()
    {
        zynStateObjs[0].SetActive(true);
        zynStateObjs[1].SetActive(false);
    }
    private void setShowZyn(bool _isShow)
    {
        data.isShowZyn = _isShow;
        zynObj.SetActive(_isShow);
    }
    ///-------------------------------------大小姐-------------------------
    public void init_Girl()
    {
        // Stops the door sound first; setState_Zhuchai restarts it when the saved state needs it.
        clickDoorSoundManager.stop();
        setState_Zhuchai();
        showGirlPosture(data.girlShowId);
        showFinishPostureProp();

        // Closes any hint bubble left open.
        tishiThink_biggirlHx.closeTishi(false);
    }
    public void setGirlPosture(int _finishId)
    {
        // Always shows posture 1 first. Ids 3 and 4 then switch pose after a 0.5 s pause and drop
        // the newest prop. The last list index picks that prop, so the finished entry must already
        // be in finishPostureList.
        showGirlPosture(1);
        if (_finishId == 3 || _finishId == 4)
        {
            int curPosId = data.finishPostureList.Count - 1;
            // The drop starts at (40, 110). x moves to 10 in 0.3 s while y falls to 0 with
            // InCubic, then x settles to 0 in 0.15 s, about 0.95 s including the pause.
            needShowPropObj[curPosId].transform.localPosition = new Vector3(20 * 2, 55 * 2, 0);
            if (seq_drop != null)
            {
                seq_drop.Kill(false);
            }
            seq_drop = DOTween.Sequence();
            seq_drop.AppendInterval(0.5f);
            seq_drop.AppendCallback(() =>
            {
                showGirlPosture(_finishId);
            });
            seq_drop.Append(needShowPropObj[curPosId].transform.DOLocalMoveX(10, 0.3f).SetEase(Ease.Linear).OnPlay(() =>
            {
                // The prop stays inactive until its fall tween begins playing.
                needShowPropObj[curPosId].SetActive(true);
            }));
            seq_drop.Join(needShowPropObj[curPosId].transform.DOLocalMoveY(0 * 2, 0.3f).SetEase(Ease.InCubic));
            seq_drop.Append(needShowPropObj[curPosId].transform.DOLocalMoveX(0, 0.15f).SetEase(Ease.OutCubic));
            // On completion every finished prop is reset to the origin, so an interrupted drop
            // still ends in place.
            seq_drop.OnComplete(showFinishPostureProp);
        }
        else
        {
            showGirlPosture(_finishId);
        }
    }
    private void showFinishPostureProp()
    {
        for (int i = 0; i < needShowPropObj.Length; i++)
        {
            if (i < data.finishPostureList.Count)
            {
                needShowPropObj[i].SetActive(true);
                needShowPropObj[i].transform.localPosition = new Vector3(0f, 0, 0);
            }
            else
            {
                needShowPropObj[i].SetActive(false);
            }
        }
    }
    private void showGirlPosture(int _id)
    {
        // Exactly one pose is shown. girlShowId is saved only when _id falls inside the array; an
        // out-of-range id hides every pose and leaves the saved id unchanged.
        for (int i = 0; i < girlStateObjs.Length; i++)
        {
            if (i != _id)
            {
                girlStateObjs[i].SetActive(false);
            }
            else
            {
                girlStateObjs[i].SetActive(true);
                data.girlShowId = _id;
            }
        }
    }
    public void buttonClick_enterGirlView()
    {
        getBigGirlViewService().OpenShow();
    }
    public void buttonClick_clickBirgirl2()
    {
        // Once prop 213 has been picked up, this click no longer shows the hint.
        if (data.propHadPickupDic[213])
        {
            return;
        }
        tishiThink_biggirlHx.init(false);
    }
    public void pressEvent_enterMengjing()
    {
        getKapaiGameService().OpenShow();
    }
    public void setState_Zhuchai()
    {
        // Before prop 200 is picked up, isUseZhuchai chooses between the two girl objects. After
        // it, the normal object shows, and the door sound loops unless isHideZcAndQs is set.
        if (!data.propHadPickupDic[200])
        {
            zhuchaiObj.SetActive(data.isUseZhuchai);
            girlNormalObj.SetActive(!data.isUseZhuchai);
        }
        else
        {
            zhuchaiObj.SetActive(false);
            girlNormalObj.SetActive(true);
            if (!data.isHideZcAndQs)
            {
                clickDoorSoundManager.play();
            }
            else
            {
                clickDoorSoundManager.stop();
            }
        }
    }
    public void setGameOverMengjing()
    {
        tishiThink_biggirlHx.closeTishi(false);
    }
    ///---------------------------------琴画-------------
    private void init_Qin()
    {
        // Restores the painting to its saved frame.
        guahuaChangeAnimation.init(data.guahuaShowId);
    }
    public void finishEvent_guahua()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_sihua, false, 1f);
        // Saves the painting's current frame for the next load.
        data.guahuaShowId = guahuaChangeAnimation.curShowId;
    }
    public void buttonClick_enterQinFushiView()
    {
        getQinFushiService().OpenShow();
    }
    ///----------------------------------------------------小玩法相关---------------------------------
    public void overCloseAnge()
    {
        // Finishing the lock puzzle lifts the door blocker.
        setDoorState(true);
    }
    public void overTanqin()
    {
        // Ending the qin game sets the final pose 6, hides 张姨娘, and lets the pigeon appear through
        // setShowGezi.
        data.isShowDoll = false;
        showGirlPosture(6);
        setShowZyn(false);
        setShowGezi();
    }
    public override void gameOver()
    {
        // Progress is saved and the pigeon state updated before the base class runs its game-over
        // handling.
        data.saveRecordData();
        setShowGezi();
        base.gameOver();
    }
    ///-----------------------------------书架----------------------------------------
    public void buttonClick_enterBookcase()
    {
        setView_NormalToBookcase(true);
    }
    public void buttonClick_enterBookcaseDown()
    {
        setView_NormalToBookcase(false);
    }
    private void setView_NormalToBookcase(bool _isEnterUpPart)
    {
        getBookcaseService().OpenShow();
        // The second getter call returns the cached service created by the first.
        getBookcaseService().setShowPart(_isEnterUpPart);
    }

}
