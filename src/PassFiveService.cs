/*
 * Runs this scene's puzzles from one saved PassFiveData record. setData loads the record, or
 * resets it when no save file exists. init then rebuilds each area from that record through its
 * init_ and set helpers, so the scene matches saved progress without replaying animations. Child
 * windows and prop-use buttons call the public methods here, which write the change into data and
 * rerun the same helpers. Awake publishes the static instance that those windows read data
 * through, so it has to run before any of them opens.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PassFiveService : PassManageService
{
    public GameObject HZZzhedan;

    /// <summary>
    /// Assigned in Awake; the child windows reach data through it, and a second instance's Awake
    /// would replace it.
    /// </summary>
    public static PassFiveService instance;

    /// <summary>
    /// Progress record: the init helpers read it and the callbacks write to it, and saveRecordData
    /// persists it.
    /// </summary>
    public PassFiveData data;

    public GameObject[] tishiBt;

    [Header("书柜")]
    public BookcaseLockService_Bigboy bookcaseLockService;
    public BookcaseService_Bigboy bookcaseService;
    [Header("榻榻米")]
    public TatamiGameService_Bigboy ttmGameService;
    [Header("挂画")]
    public BighuaService_Bigboy guahuaService;
    public GameObject huakuangObj;
    public GameObject enterHuaBtObj;
    /// <summary>
    /// Index 0 and 1 are the ends of the frame's slide range, and index 2 is the spot used when
    /// hkPosBi equals 0.614.
    /// </summary>
    public Transform[] hkTransforms;

    [Header("华容道、药柜、梯子、石门")]
    public GameObject hrdGaibanObj;
    public GameObject gaibanMoveObj;
    /// <summary>
    /// Index 0 is shown until isXiufuTizi is set, index 1 after.
    /// </summary>
    public GameObject[] tizhiObjs;
    public ClickMoveAnimation tizhiMoveAnimation;
    public PropUseButtonService usePropZhuganBtService;
    public HrdGameService_BigBoy hrdGameService;
    public YgGameService_Bigboy yaoguiGameService;
    [Header("窗户")]
    public ChuanghuService chuanghuService;
    public WindowService_Bigboy windowService;
    /// <summary>
    /// Index 0 is shown until prop 503 has been picked up, index 1 after.
    /// </summary>
    public GameObject[] zhuziObjs;
    public BigStoneDoorService_Bigboy shidongService;


    public TishiAnimation_Think tishiAnimationThink_boy;

    public GameObject dsy_bt;
    public PropUseButtonService use_Dsy;
    public GameObject dsy;
    public GameObject wupingstate;
    /// <summary>
    /// setwuping shows exactly one of these, at the index dsyAnimation receives (0, 1 or 2).
    /// </summary>
    public GameObject[] wuping;
    /// <summary>
    /// Children 0, 1 and 2 follow the isuse500, isuse521 and isuse522 flags in SetdimianState.
    /// </summary>
    public GameObject dimianstate;

    /// <summary>
    /// Kept so that a new smash animation can kill the previous one before starting.
    /// </summary>
    Sequence zadiseq;

    [Header("地洞")]
    public GameObject langtouObj;
    public UIButton langtouBt;
    public TweenRotation langtouTwR;
    public PropUseButtonService use501;
    /// <summary>
    /// SetzadiState shows only child zadiCount-1 of this object, and none when zadiCount is 0.
    /// </summary>
    public GameObject didong;
    public ParticleSystem shitoulizi;

    /// <summary>
    /// danluyou and danluwu are switched only when zadiCount is exactly 6, by whether prop 523 was
    /// picked up.
    /// </summary>
    public GameObject danluyou;
    public GameObject danluwu;

    public GameObject huo;
    public GameObject lu;
    public GameObject gai;

    public PropUseButtonService use520;
    public GameObject enterBT;

    public Transform xing1;
    public Transform xing2;
    public pass5xing xingservice1;
    public pass5xing xingservice2;
    public ZCService ZCServices;
    
    /// <summary>
    /// Each button is initialised with the propHadPickupDic entry for its own propId, so buttons of
    /// already picked-up props start in that state.
    /// </summary>
    public void init_PropButton()
    {
        int len = propButtonServices.Length;
        for (int i = 0; i < len; i++)
        {
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }
    //拾起道具
    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId, _isAddToPropColumn);

        if (_isAddToPropColumn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }
        data.propHadPickupDic[_propId] = true;
    }
    //使用道具
    public override void useProp(int _propId)
    {
        base.useProp(_propId);

        data.propList.Remove(_propId);
    }

    /// <summary>
    /// Registers this object as both the derived and the base static instance.
    /// </summary>
    void Awake()
    {
        instance = this;
        PassManageService.instance_base = this;
    }

    //设置数据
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

    [Header("提示")]
    public bool openTishi = true;

    void init_tishiBt()
    {
        int _num = tishiBt.Length;
        for (int i = 0; i < _num; i++)
        {
            tishiBt[i].SetActive(openTishi);
        }
    }

    /// <summary>
    /// Inventory and camera are restored first, then each area from data. The first-entry flag is
    /// cleared before the intro opens and the event is logged, so neither repeats once the record
    /// is saved. A record that is already finished goes straight to Over.
    /// </summary>
    public override void init()
    {
        base.init();
        ZCServices.Init();
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        CameraManagerService.instance.initState();
        init_tishiBt();

        init_PropButton();

        init_Bookcase();
        init_Guahua();
        init_Window();
        init_Hrd();
        init_Dsy();
        init_didong();
        init_danlu();
        init_xing();
        if (data.isFirstInPass)
        {
            data.isFirstInPass = false;

            SceneService.instance.getPassCommonService().openShow(true, juqingStr);

            YMMgr.instance.UMEvent("WOpenPass5");
        }

        if (data.isGameOver)
        {
            Over();
        }
    }

    //=========================书柜========================//
    void init_Bookcase()
    {
        bookcaseService.CloseShow(false);
        bookcaseLockService.CloseShow(false);
    }
    //按钮事件 打开书柜
    public void buttonClick_enterBookcase()
    {
        bookcaseService.OpenShow(null, false);
    }
    //按钮事件 打开榻榻米
    public void buttonClick_enterTatami()
    {
        ttmGameService.OpenShow(null, false);
    }





    //=========================挂画========================//
    void init_Guahua()
    {
        guahuaService.CloseShow(false);
        setPos_huakuang();
    }
    //设置新的挂画位置
    public void setNewPos_guahua()
    {
        setPos_huakuang();
    }
    /// <summary>
    /// When hkPosBi equals 0.614, the frame snaps to hkTransforms[2] and enterHuaBtObj is left as
    /// it is. Otherwise the entry button is shown and x is interpolated between ends 0 and 1, with
    /// y and z set to 0. For example, ends at -100 and 300 with hkPosBi 0.5 give 400*0.5-100 = 100.
    /// </summary>
    void setPos_huakuang()
    {
        if (data.hkPosBi == 0.614f)
        {
            huakuangObj.transform.localPosition = hkTransforms[2].localPosition;
            return;
        }
        enterHuaBtObj.SetActive(true);
        float _hkPosX = (hkTransforms[1].localPosition.x - hkTransforms[0].localPosition.x) * data.hkPosBi + hkTransforms[0].localPosition.x;
        huakuangObj.transform.localPosition = new Vector3(_hkPosX, 0, 0);
    }
    //按钮事件 打开挂画界面 =======================
    public void buttonClick_enterGuahua()
    {
        guahuaService.OpenShow(null, false);
    }






    //==========================华容道界面========================//
    void init_Hrd()
    {
        usePropZhuganBtService.init(data.isXiufuTizi ? 1 : 0);
        tizhiMoveAnimation.init(data.tizhiPosId);
        setShowHrdGaiban();
        setShowTizi();
        hrdGameService.CloseShow(false);
        yaoguiGameService.CloseShow(false);
    }
    //记录的回调事件
    //游戏结束
    public void overGame_hrd()
    {
        // Slides the cover board to x=-320 over 1 s after a 0.5 s delay. setShowHrdGaiban then
        // snaps it to the same place and hides it, but only if isGameOver_hrd is set by then; this
        // method does not set it.
        gaibanMoveObj.transform.DOLocalMove(new Vector3(-320, 0, 0), 1.0f).SetDelay(0.5f).SetEase(Ease.InQuart).OnComplete(setShowHrdGaiban);
    }
    //按钮事件 进入华容道游戏
    public void buttonClick_enterHrdGameView()
    {
        // The Hrd game opens only until it is solved, and the cabinet game below only after, so
        // the two are played in that order.
        if (data.isGameOver_hrd) return;
        hrdGameService.OpenShow(null, false);
    }
    //按钮事件 进入药柜游戏
    public void buttonClick_enterYgGameView()
    {
        if (!data.isGameOver_hrd) return;
        yaoguiGameService.OpenShow(null, false);
    }
    //设置显示华容道木板
    void setShowHrdGaiban()
    {
        if (data.isGameOver_hrd)
        {
            gaibanMoveObj.transform.localPosition = new Vector3(-320, 0, 0);
            hrdGaibanObj.SetActive(false);
        }
        else
        {
            gaibanMoveObj.transform.localPosition = new Vector3(0, 0, 0);
            hrdGaibanObj.SetActive(true);
        }
    }

    //记录的回调事件
    //成功使用柱杆
    public void finishEvent_successUseZhugan()
    {
        // Set before setShowTizi, which reads this flag.
        data.isXiufuTizi = true;
        setShowTizi();

    }
    //完成梯子移动事件
    public void finishEvent_moveTizi()
    {
        // Saved so that init_Hrd can restore the ladder through tizhiMoveAnimation.init.
        data.tizhiPosId = tizhiMoveAnimation.curPosId;
    }

    public void DontNaHzz()
    {
    }

    //设置显示梯子
    void setShowTizi()
    {
        if (data.isXiufuTizi)
        {
            tizhiObjs[0].SetActive(false);
            tizhiObjs[1].SetActive(true);
            HZZzhedan.SetActive(false);
        }
        else
        {
            tizhiObjs[0].SetActive(true);
            tizhiObjs[1].SetActive(false);
            HZZzhedan.SetActive(true);
        }
    }




    //==============================窗户界面====================//
    void init_Window()
    {
        windowService.CloseShow(false);
        shidongService.CloseShow(true);
        xingservice1.CloseShow(true);
        xingservice2.CloseShow(true);

        chuanghuService.init(data.isOpenWindow);
        setShowZhuzi();
    }
    //记录窗户的状态
    public void recodeWindowState()
    {
        // Copies chuanghuService.isOpen into data so that init_Window can restore it after a
        // reload.
        data.isOpenWindow = chuanghuService.isOpen;
    }
    //按钮事件 进入窗户界面
    public void buttonClick_enterWindowView()
    {
        windowService.OpenShow(null, false);
    }
    //设置是否有撑窗户的柱杆
    public void setNewState_zhugan()
    {
        setShowZhuzi();
    }
    //设置显示柱杆
    void setShowZhuzi()
    {
        if (data.propHadPickupDic[503])
        {
            zhuziObjs[0].SetActive(false);
            zhuziObjs[1].SetActive(true);
        }
        else
        {
            zhuziObjs[0].SetActive(true);
            zhuziObjs[1].SetActive(false);
        }
    }
    /// <summary>
    /// Resets the use button, closes the thought bubble and hides the smash frames. It then
    /// rebuilds the ground marks and button from data.
    /// </summary>
    void init_Dsy()
    {
        use_Dsy.init(0);
        tishiAnimationThink_boy.closeTishi(false);
        wupingstate.SetActive(false);
        dimianstate.SetActive(true);
        SetdsyBT();
        SetdimianState();
    }
    /// <summary>
    /// Ids 500, 521 and 522 each set their own flag, play a sound, add one to zadiCount and run
    /// dsyAnimation with index 0, 1 or 2; any other id does nothing. buttonClick_langtou also adds
    /// to zadiCount, so the count covers both kinds of hit.
    /// </summary>
    public void Dsy_useTrue()
    {
        if (use_Dsy.curUsePropId == 500)
        {
            data.isuse500 = true;
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_ciqisui);
            data.zadiCount++;
            dsyAnimation(0);
        }
        else if (use_Dsy.curUsePropId == 521)
        {
            data.isuse521 = true;
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_ciqisui);
            data.zadiCount++;
            dsyAnimation(1);

        }
        else if (use_Dsy.curUsePropId == 522)
        {
            data.isuse522 = true;
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_suaitongqi);
            data.zadiCount++;
            dsyAnimation(2);
        }
    }
    public void Dsy_useFalse()
    {
        tishiAnimationThink_boy.init("还要砸更多东西才能平息我的怒火",TishiAnimation_Think.ShowType.Dubai,false);
    }
    public void Dsy_ClickBT()
    {
        tishiAnimationThink_boy.init("咦，地上仿佛有些古怪。",TishiAnimation_Think.ShowType.Dubai,false);
    }

    /// <summary>
    /// Each child mirrors its flag, so marks made in earlier sessions reappear on reload.
    /// </summary>
    void SetdimianState()
    {
        if (data.isuse500)
        {
            dimianstate.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            dimianstate.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (data.isuse521)
        {
            dimianstate.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            dimianstate.transform.GetChild(1).gameObject.SetActive(false);
        }
        if (data.isuse522)
        {
            dimianstate.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            dimianstate.transform.GetChild(2).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides every frame, then shows only wuping[id].
    /// </summary>
    void setwuping(int id)
    {
        for (int i = 0; i < wuping.Length; i++)
        {
            wuping[i].SetActive(false);
        }
        wuping[id].SetActive(true);
    }
    /// <summary>
    /// First step hides dsy and shows frame i. After 0.2 s it restores dsy and refreshes the hole,
    /// ground marks and button from the already updated data. Kill(false) drops a pending callback
    /// of the old sequence, and the new one's final callback rebuilds the same state.
    /// </summary>
    void dsyAnimation(int i)
    {
        if (zadiseq != null)
        {
            zadiseq.Kill(false);
        }
        zadiseq = DOTween.Sequence();
        zadiseq.AppendCallback(() =>
        {
            dsy.SetActive(false);   
            wupingstate.SetActive(true);
            setwuping(i);
        }).AppendInterval(0.2f).AppendCallback(() =>
        {
            dsy.SetActive(true);
            wupingstate.SetActive(false);
            SetzadiState();
            SetdimianState();
            SetdsyBT();
        });
    }
    /// <summary>
    /// From zadiCount 3 up, dsy_bt replaces the prop-use button; below 3 the button stays.
    /// </summary>
    void SetdsyBT()
    {
        if (data.zadiCount >= 3)
        {
            use_Dsy.gameObject.SetActive(false);
            dsy_bt.SetActive(true);
        }
        else
        {
            use_Dsy.gameObject.SetActive(true);
            dsy_bt.SetActive(false);
        }
    }












    //=========================地裂    
    void init_didong()
    {
        shitoulizi.Stop();
        langtouBt.enabled = true;
        use501.init(0);
        SetzadiState();
        if (data.isuse501 && data.zadiCount < 6)
        {
            langtouObj.SetActive(true);
        }
        else
        {
            langtouObj.SetActive(false);
        }
    }
    /// <summary>
    /// The button stays disabled after a hit until finish_langtouTWR runs init_didong, which turns
    /// it back on.
    /// </summary>
    public void buttonClick_langtou()
    {
        shitoulizi.Play();
        data.zadiCount++;
        langtouBt.enabled = false;
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_gaozizaodi);

        langtouTwR.PlayForward();
    }
    /// <summary>
    /// Rewinds the swing tween for the next hit, then rebuilds the hole from the new count.
    /// </summary>
    public void finish_langtouTWR()
    {
        langtouTwR.ResetToBeginning();
        init_didong();
    }
    public void use501_true()
    {
        data.isuse501 = true;
        init_didong();
    }
    public void Click_shidong()
    {
        shidongService.OpenShow();
    }
    /// <summary>
    /// Example: zadiCount 4 shows only child 3. zadiCount must not exceed didong's child count.
    /// </summary>
    public void SetzadiState()
    {
        for (int i = 0; i < didong.transform.childCount; i++)
        {
            didong.transform.GetChild(i).gameObject.SetActive(false);
        }
        if(data.zadiCount!=0)
        {
            didong.transform.GetChild(data.zadiCount - 1).gameObject.SetActive(true);
        }
        if (data.zadiCount == 6)
        {
            danluyou.SetActive(!data.propHadPickupDic[523]);
            danluwu.SetActive(data.propHadPickupDic[523]);
        }

    }


    /// <summary>
    /// TatamiGameService_Bigboy also calls this when it closes, so the danlu view and the gai
    /// position refresh then too.
    /// </summary>
    public void init_danlu()
    {
        use520.init(0);
        setdanluBT();
        gai.transform.localPosition = new Vector3(0, 98.4f, 0);
    }
    /// <summary>
    /// Records whichever of 520 or 523 was just used; setdanluBT needs both flags for the full
    /// state.
    /// </summary>
    public void use520_true()
    {
        if (use520.curUsePropId == 520)
        {
            data.isuse520 = true;
            setdanluBT();
        }
        if (use520.curUsePropId == 523)
        {
            data.isuse523 = true;
            setdanluBT();
        }
    }
    /// <summary>
    /// With 520 and 523 both used, huo, gai and lu show, lu's child 1 replaces child 0, the use
    /// button hides and enterBT appears. With 520 alone only huo shows. With 523 alone, gai and lu
    /// show with child 0. With neither, all are hidden.
    /// </summary>
    void setdanluBT()
    {
        if (data.isuse520)
        {
            huo.SetActive(true);

            if (data.isuse523)
            {
                gai.SetActive(true);

                lu.SetActive(true);
                use520.gameObject.SetActive(false);
                enterBT.SetActive(true);
                lu.transform.GetChild(0).gameObject.SetActive(false);
                lu.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                gai.SetActive(false);
                lu.SetActive(false);
                enterBT.SetActive(false);
            }

        }
        else
        {
            huo.SetActive(false);
            enterBT.SetActive(false);
            if (data.isuse523)
            {
                gai.SetActive(true);
                lu.SetActive(true);
                lu.transform.GetChild(0).gameObject.SetActive(true);
                lu.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                gai.SetActive(false);
                lu.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Saves the record before showing the end state; init calls this when isGameOver is already
    /// set.
    /// </summary>
    public void Over()
    {
        data.saveRecordData();
        showOverState();
        setCanClick();
    }

    public void ShowOver()
    {
        showOverState();
    }

    public void SetClick()
    {
        setCanClick();
    }
    /// <summary>
    /// Puts both xing transforms back at fixed start positions and unit scale, undoing openxing.
    /// </summary>
    public void init_xing()
    {
        xing1.localPosition = new Vector3(-640, -8.5f, 0);
        xing1.localScale = Vector3.one;
        xing2.localPosition = new Vector3(-511.8f, -11.9f, 0);
        xing2.localScale = Vector3.one;
    }

    /// <summary>
    /// Shared by both openxing methods, so starting one kills the other's running sequence.
    /// </summary>
    Sequence xingSeq;
    /// <summary>
    /// Lifts xing1 by 5 from its current y while scaling it to 2 over 0.5 s, and opens xingservice1
    /// at 0.4 s, before the tween ends. The lift is relative to the current y, which init_xing
    /// resets.
    /// </summary>
    public void openxing1()
    {
        if (xingSeq != null)
        {
            xingSeq.Kill(false);
        }
        xingSeq = DOTween.Sequence();
        xingSeq.Append(xing1.DOLocalMoveY(xing1.localPosition.y + 5, 0.5f)).Join(xing1.DOScale(2, 0.5f)).InsertCallback(0.4f, () =>
        {
            xingservice1.OpenShow();
        });
    }
    /// <summary>
    /// Same steps as openxing1, applied to xing2 and xingservice2.
    /// </summary>
    public void openxing2()
    {
        if (xingSeq != null)
        {
            xingSeq.Kill(false);
        }
        xingSeq = DOTween.Sequence();
        xingSeq.Append(xing2.DOLocalMoveY(xing2.localPosition.y + 5, 0.5f)).Join(xing2.DOScale(2, 0.5f)).InsertCallback(0.4f, () =>
        {
            xingservice2.OpenShow();
        });
    }
}
