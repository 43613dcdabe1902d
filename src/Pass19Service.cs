/*
 * Runs one level scene. It loads or resets this level's saved record, then rebuilds the scene view
 * from the flags in data.dataInfo each time init runs. Button clicks are sent on to the
 * sub-windows for herbs, the cabinet, brewing, the sword rack and the maze. Most handlers set a
 * flag and change the scene at once, so a later init shows the same view again from the save. The
 * old-man talk moves forward through duihuaID and pans mainPanel with the single tracked tween
 * moveSeq, which init and closePass kill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Pass19Service : PassManageService
{

    /// <summary>
    /// Assigned in Awake. The herb button, the cabinet window and the spell-button callback read it
    /// to reach this scene's data.
    /// </summary>
    public static Pass19Service instance;

    public Pass19DataCfg data;
    //数据存储

    public PropUseButtonService[] useService;
    //道具使用的控制类

    public AoYaoTCService aoYaoTCService;
    //熬药页面的UI

    [Header("对话")]
    public TishiAnimation_Think think_Oldmansay;
    public PropButtonService19_NotDes_GanCao gancaoControl;
    public UITexture LyTexture;
    public Texture lyone;
    public Texture lytwo;
    public TishiAnimation_Think think_O2dmansay;


    [Header("收集物")]
    public GameObject gancao;
    //药材

    public HuaService blackTaohua;




    [Header("对话")]
    public DuihuaData[] duihuaArr;
    public TishiAnimation_Think think_dsy;
    /// <summary>
    /// The only tracked tween for the talk pans. movePos replaces it and init_seq kills it.
    /// </summary>
    Sequence moveSeq;

    [Header("药材提示")]
    public FindYCTishi1Service yaocai1Service;
    public FindYCThiShi2Service yaocai1Service2;
    public FindYCThiShi3Service yaocai1Service3;
    public YaoGuiTCService yaogui;
    [Header("熬药")]
    public AoYaoTCService aoYao;
    public GameObject wanHao;
    public GameObject wanHuai;

    [Header("施法相关")]
    public ShifaService shifaBtn;
    public GameObject yao;

    [Header("剑架")]
    public JianJiaTCService jianjiaService;
    public GameObject sword;
    public GameObject jianjiaBtn;


    [Header("迷宫")]
    public MiGongGameTCService miGongGameService;

    public ZCService ZCServices;


    /// <summary>
    /// 道具使用
    /// </summary>
    public void init_UseProp()
    {
        // Each prop-use controller is reset to state 0 on every init.
        for (int i = 0; i < useService.Length; i++)
        {
            useService[i].init(0);
        }
    }

    /// <summary>
    /// 道具初始化加载
    /// </summary>
    public void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // The dictionary indexer throws for a prop id with no entry. The empty catch skips
            // that button so the remaining buttons still load.
            try
            {
                propButtonServices[i].init(data.dataInfo.propHadPickupDic[propButtonServices[i].propId]);
            }
            catch { }
        }
    }

    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId, _isAddToPropColumn);
        // An id enters the inventory list at most once, even if picked up again. The picked-up
        // flag is set whatever _isAddToPropColumn is.
        if (_isAddToPropColumn && !data.dataInfo.propList.Contains(_propId))
        {
            data.dataInfo.propList.Add(_propId);
        }

        data.dataInfo.propHadPickupDic[_propId] = true;
    }

    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // List.Remove on an id that is not in the list only returns false, so the list stays
        // unchanged.
        data.dataInfo.propList.Remove(_propId);
    }


    void Awake()
    {
        instance = this;
        // Also stored in the base-class field so code working through the base type reaches this
        // scene.
        instance_base = this;
    }

    protected override void setData()
    {
        base.setData();
        //检验数据有无错误并初始化
        data.settings = DataService.instance.GetES3Settings();
        // There is one save file per level, and its path is derived from level.
        data.path = DataService.instance.GetFillPath(level);

        // With no save file yet, the defaults are built and reading is skipped.
        if (!ES3.FileExists(data.path, data.settings))
        {
            Debug.Log("重置数据");
            data.dataInfo.InitData();
            return;
        }

        data.ReadRecordData();
    }


    public override void saveRecordData()
    {
        base.saveRecordData();
        //按照datainfo
        data.SaveRecordData();
    }

    public override void init()
    {
        base.init();

        //动画等管理

        init_seq();
        // The inventory is refilled from the saved propList before the prop buttons are
        // initialised.
        InventoryManager.instance.ReadOwnInventoryInData(data.dataInfo.propList);

        CameraManagerService.instance.initState();

        init_PropButton();

        SceneInitGanCao();

        InitWan();

        InitShiFaBtn();

        InitSword();

        // If the potion was drunk but the spell button was never clicked, the button comes back
        // after a reload. Once clicked, isClickShifaBtn keeps it hidden.
        if (data.dataInfo.isDrinkYao &&
            !data.dataInfo.isClickShifaBtn)
            ShowShiFaBtn();



        if (data.dataInfo.isFirstInPass)
        {
            // The flag is cleared before the intro opens, so the intro and the analytics event
            // happen once per save.
            data.dataInfo.isFirstInPass = false;

            SceneService.instance.getPassCommonService().openShow(true, juqingStr);

            YMMgr.instance.UMEvent("WOpenPass19");
        }

        //最后进入，判断是否游戏结束

        if (data.dataInfo.isGameOver)
        {
            // After the game is over, every init replays the finished state and saves again.
            Over();
        }

        blackTaohua.CloseShow();

        // On load, the sword-rack button follows isDrinkYao. ClickShifaBtn's callback also turns
        // it on later.
        if (data.dataInfo.isDrinkYao)
        {
            jianjiaBtn.SetActive(true);
        }
        else
        {
            jianjiaBtn.SetActive(false);
        }

        init_UseProp();
        aoYaoTCService.CloseShow(true);

    }


    /// <summary>
    /// 初始化动画
    /// </summary>
    public void init_seq()
    {
        // Kills any running talk pan. A killed sequence does not run its appended callback, so the
        // pending bubble is not shown.
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }

    }

    public override void closePass()
    {
        // The pan is stopped before the base close, so its update no longer moves mainPanel.
        init_seq();
        base.closePass();
    }

    public void Over()
    {
        // Saves before the finished state and the clickability are applied.
        data.SaveRecordData();

        showOverState();

        setCanClick();
    }

    void SceneInitGanCao()
    {
        // The texture shows whether dabaojian was used. The herb is visible only after the old man
        // has been clicked once.
        if (data.dataInfo.isUseDabaojian)
        {
            LyTexture.mainTexture = lytwo;
        }
        else
        {
            LyTexture.mainTexture = lyone;
        }

        if (data.dataInfo.isClickOldMan)
        {
            gancao.SetActive(true);
            // init(false) resets the herb button's state on each scene init.
            gancao.GetComponent<PropButtonService19_NotDes_GanCao>().init(false);

        }
        else
        {
            gancao.SetActive(false);

        }

    }


    /// <summary>
    /// 使用大刨子
    /// </summary>
    public void Userdbj()
    {
        // Restarts the dabaojian talk chain at entry 0, opens it straight away and swaps the
        // texture.
        data.dataInfo.duihuaID = 0;
        data.dataInfo.isUseDabaojian = true;
        BtnClick_ClickOldManDuiHua();

        LyTexture.mainTexture = lytwo;
    }

    void InitSay()
    {
        // Pans to x = 500, then shows the old man's line in think_O2dmansay.
        movePos(500.0f, () =>
        {
            think_O2dmansay.initDuihua("时安，这是你需要的药");
        });
    }



    /// <summary>
    /// 初始化老人对话
    /// </summary>
    public void BtnClick_ClickOldManDuiHua()
    {
        // Before the first click, the greeting plays and isClickOldMan is set. Later clicks
        // without dabaojian replay the greeting.
        if (data.dataInfo.isClickOldMan)
        {
            gancao.SetActive(true);

            if (data.dataInfo.isUseDabaojian)
            {
                // With dabaojian, ids 0 to 3 show duihuaArr[0..3] in turn. Id 4 ends the game and
                // id 5 or more only repeats the ending. Example: the fifth click after Userdbj is
                // the ending.
                if (data.dataInfo.duihuaID > 4)
                {
                    // Both bubbles are closed first so the repeated monologue is not shown over an
                    // earlier line.
                    think_Oldmansay.closeTishi(false);
                    think_dsy.closeTishi(false);

                    StartCoroutine(sj(2.0f, () =>
                    {
                        think_Oldmansay.init("...清...廉...正...直...", TishiAnimation_Think.ShowType.Dubai, false);
                    }, () =>
                    {
                        blackTaohua.OpenShow(810.0f, true);
                    }));
                    return;
                }

                if (data.dataInfo.duihuaID == 4)
                {
                    // Shows the monologue, and 2 seconds later sets isGameOver and opens
                    // blackTaohua. The id then becomes 5, so later clicks take the branch above.
                    StartCoroutine(sj(2.0f, () =>
                    {
                        think_Oldmansay.init("...清...廉...正...直...", TishiAnimation_Think.ShowType.Dubai, false);
                    }, () =>
                    {
                        data.dataInfo.isGameOver = true;
                        blackTaohua.OpenShow(810.0f, true);
                    }));
                }
                else
                {
                    init_duihua();
                }

                // Incremented after the call, so init_duihua has already read the current id.
                data.dataInfo.duihuaID++;
                return;
            }

            InitSay();
        }
        else
        {
            InitSay();
            data.dataInfo.isClickOldMan = true;
            gancao.SetActive(true);
        }
    }

    void init_duihua()
    {
        // The id is copied so the callback shows the entry picked now, not the value after the
        // caller's increment. duihuaArr needs at least 4 entries.
        int id = data.dataInfo.duihuaID;
        movePos(duihuaArr[id].endPos, () =>
        {
            duihuaArr[id].think.initDuihua(duihuaArr[id].str);
        });
    }

    void movePos(float _pos, System.Action call = null)
    {

        float posx = mainPanel.transform.localPosition.x;

        // The duration is the distance divided by 200 units per second. Example: from x = 100 to
        // 500 takes 2 s, and a pan to the current x takes 0 s.
        float time_move = Mathf.Abs(_pos - posx) / 200.0f;

        // Scrolling stays disabled during the pan, and only the appended callback turns it back
        // on.
        mainScrollView.enabled = false;
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }

        moveSeq = DOTween.Sequence();
        moveSeq.Append(DOTween.To(() => posx, x => posx = x, _pos, time_move).SetEase(Ease.InOutCubic)
            .OnUpdate(
            () =>
            {
                mainPanel.transform.localPosition = new Vector3(posx, 0.0f, 0.0f);

                // clipOffset moves opposite to the panel position, following the same x.
                mainPanel.clipOffset = new Vector2(-posx, 0.0f);

            }));
        moveSeq.AppendCallback(
            () =>
            {
                mainScrollView.enabled = true;

                if (call != null)
                    call();
            });
    }

    public void Click_duihua()
    {
    }



    #region 病方
    public void ButtonClick_enterYaoCai1()
    {
        yaocai1Service.OpenShow();
    }

    public void ButtonClick_enterYaoCai2()
    {
        yaocai1Service2.OpenShow();
    }

    public void ButtonClick_enterYaoCai3()
    {
        yaocai1Service3.OpenShow();
    }

    #endregion

    #region 药柜

    public void BtnClick_YaoGui()
    {
        yaogui.OpenShow();
    }

    #endregion

    #region 熬药
    public void BtnClick_AoYao()
    {
        aoYao.OpenShow();
    }


    public void InitWan()
    {
        // The good bowl shows when a new bowl was got, otherwise the broken one. Once
        // isGetWithYaoWan is set, both are hidden.
        wanHuai.SetActive(!data.dataInfo.isGetNewWan);
        wanHao.SetActive(data.dataInfo.isGetNewWan);

        if (data.dataInfo.isGetWithYaoWan)
        {
            wanHao.SetActive(false);
            wanHuai.SetActive(false);
        }

    }


    #endregion

    #region 媒药
    /// <summary>
    /// Timeline: fade in over 0–0.4 s, tilt to -25° over 0.5–0.9 s, tilt back to -10° over 0.9–1.2
    /// s, fade out over 1.1–1.4 s overlapping the tilt. The spell button then opens.
    /// </summary>
    public void HeYao()
    {
        UISprite nowSprite = yao.GetComponent<UISprite>();
        nowSprite.color = new Color(1, 1, 1, 0);
        yao.SetActive(true);
        Sequence nowSequence = DOTween.Sequence();
        // Set before the animation, so a reload during it still brings back the spell button
        // through init.
        data.dataInfo.isDrinkYao = true;
        nowSequence.Insert(0.0f, DOTween.To(() => nowSprite.color, x => nowSprite.color = x, new Color(1, 1, 1, 1), 0.4f));
        nowSequence.Insert(0.5f, yao.transform.DOLocalRotate(new Vector3(0, 0, -25), 0.4f));
        nowSequence.Insert(0.9f, yao.transform.DOLocalRotate(new Vector3(0, 0, -10), 0.3f));
        nowSequence.Insert(1.1f, DOTween.To(() => nowSprite.color, x => nowSprite.color = x, new Color(1, 1, 1, 0), 0.3f));
        nowSequence.OnComplete(ShowShiFaBtn);
    }
    /// <summary>
    /// 点击施法的时候初始化一个显示
    /// </summary>
    void InitShiFaBtn()
    {
        shifaBtn.CloseShow();
    }
    public void ShowShiFaBtn()
    {
        shifaBtn.OpenShow(() =>
        {
            Pass19Service.instance.ClickShifaBtn();
        });


    }
    /// <summary>
    /// Pans to x = -360 over 0.6 s. Only when the pan ends does it show the sword-rack button and
    /// open the rack and maze windows. isClickShifaBtn is set at once, before the pan finishes.
    /// </summary>
    public void ClickShifaBtn()
    {
        //镜头后移
        MoveCamrea(-360.0f, () =>
        {

            jianjiaBtn.SetActive(true);
            jianjiaService.OpenShow();

            miGongGameService.OpenShow();
        });

        data.dataInfo.isClickShifaBtn = true;
    }


    /// <summary>
    /// 镜头的位置变化
    /// </summary>
    /// <param name="_distence"></param>
    public void MoveCamrea(float _distence, System.Action actionFinish = null)
    {
        // _distence is the target x, not an offset. This tween is not stored in moveSeq, so
        // init_seq does not stop it.
        float nowPosx = mainPanel.transform.localPosition.x;
        DOTween.To(() => nowPosx, xx => nowPosx = xx, _distence, 0.6f).OnUpdate(() =>
        {

            mainPanel.transform.localPosition = new Vector3(nowPosx, 0.0f);
            mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0.0f);
        }).OnComplete(() =>
        {
            if (actionFinish != null)
                actionFinish();
        });
    }
    #endregion

    #region 剑架、剑
    public void ButtonClick_OpenJianjia()
    {
        jianjiaService.OpenShow();
    }


    /// <summary>
    /// Sword game not finished: the sword shows but cannot be clicked. Finished without dabaojian:
    /// it drops to y = -70 over 1 s, then becomes clickable and plays the landing sound. Finished
    /// with dabaojian: it is hidden.
    /// </summary>
    public void InitSword(bool isMove = false)
    {
        if (data.dataInfo.isFinishSwordGame)
        {
            if (data.dataInfo.isUseDabaojian)
            {
                sword.SetActive(false);
            }
            else
            {
                sword.SetActive(true);
                sword.transform.DOLocalMoveY(-70.0f, 1.0f).OnComplete(() =>
                {
                    sword.GetComponent<PropButtonService>().button.enabled = true;

                    GameSoundManager.instance.playOneShot(
                        GameSoundManager.instance.audioDic.audioClip_two_tieqiluodi);
                });
            }

        }
        else
        {
            sword.SetActive(true);
            sword.GetComponent<PropButtonService>().button.enabled = false;
        }

    }
    #endregion

    #region 寻宝
    /// <summary>
    /// 迷宫
    /// </summary>
    public void ButtonClick_MiGongGame()
    {
        miGongGameService.OpenShow();
    }

    #endregion

    /// <summary>
    /// Runs startAct, waits num seconds, then runs endAct. If either action is null, neither one
    /// runs and it only waits.
    /// </summary>
    internal static IEnumerator sj(float num, System.Action startAct, System.Action endAct)
    {
        if (startAct != null && endAct != null)
        {
            startAct();
            yield return new WaitForSeconds(num);
            endAct();
        }
        else
        {
            yield return new WaitForSeconds(num);
        }
    }
}
