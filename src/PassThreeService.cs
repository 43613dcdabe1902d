/*
 * Runs the third level's room scene. It loads or resets the saved level data, restores the
 * wardrobes, box, windows, bed, wall paintings and prop buttons from that data, and builds popup
 * mini-game windows only when they are first requested. setData must run before init, because init
 * reads data throughout. Scene handlers and the mini-game windows change fields on the shared data
 * object, reached through the static instance, and then refresh the matching scene objects.
 * saveRecordData writes that object back out. Wardrobes 1 and 2 are kept so that opening one
 * closes the other.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;



public class PassThreeService : PassManageService
{
    /// <summary>
    /// Saved state for this level. The methods here and the mini-game windows read and write it
    /// directly, so scene objects are always redrawn from its fields.
    /// </summary>
    public PassThreeData data;
    /// <summary>
    /// Set in Awake. The mini-game windows reach this level's data and services through it.
    /// </summary>
    public static PassThreeService instance;
    [Header("弹窗型小游戏预制")]
    [SerializeField] private GameObject tmqObjPref;
    /// <summary>
    /// Null until getTiaomaqiGameService first builds the window; the other cached services below
    /// behave the same way.
    /// </summary>
    private TiaoMaqiGameService tiaoMaqiGameService;

    [SerializeField] private GameObject findHoleObjPref;
    private FindHoleGameService findHoleGameService;

    [SerializeField] private GameObject moveLockObjPref;
    private MoveLockGameService movelockGameService;

    [SerializeField] private GameObject abacusObjPref;
    private AbacusGameService abacusGameService;

    [SerializeField] private GameObject tmqTishiObjPref;
    private TmqTishiShowService tmqTishiShowService;

    [SerializeField] private GameObject bigBoxObjPref;
    private BigXiangziService bigBoxService;

    [SerializeField] private GameObject sztObjPref;
    private SztService sztService;

    [SerializeField] private GameObject guahuaObjPref;
    private GuahuaGameService guahuaGameService;

    [SerializeField] private GameObject zitiePref;
    private ZitieService zitieService;

    [SerializeField] private GameObject bigBedPref;
    private BigBedGameService bigBedGameService;

    [SerializeField] private GameObject sixuPref;
    private SixuPintuGameService sixuPintuGameService;

    [SerializeField] private GameObject windowPref;
    private BigWindowService_Jfr bigWindowService;


    [Header("衣柜")]
    public YiGuiModel_Pass3[] yiguiModels;

    [Header("箱子")]
    public GameObject xzOpenObj;
    public GameObject xzCloseObj;

    [Header("窗户")]
    public ChuanghuService[] chuanghuServices;


    [Header("床")]
    public BedZhutaiService bedZhutaiService;
    public TishiAnimation_Think tishiAnimation_exj;
    public PropUseButtonService propUseSzBtService;
    public GameObject[] dsyStateObjs;
    public GameObject zitiaoObj;
    public GameObject zynEyeObj;
    public GameObject qiziObj1;
    public GameObject saozhouObj;
    [SerializeField] private GameObject hideBedQiziObj;
    [SerializeField] private TweenAlpha saozhouTwA;
    /// <summary>
    /// Index 0 is the item's spot before the broom is used, and index 1 is its spot afterwards.
    /// </summary>
    [SerializeField] private Vector3[] qiziLPoss;
    /// <summary>
    /// Start and end points of the broom's slide in the success animation.
    /// </summary>
    [SerializeField] private Vector3[] saozhouPoss;
    /// <summary>
    /// 1 while the thinking hint bubble is open and 0 while it is closed; reset on each bed init.
    /// </summary>
    private int _count_dxj = 0;
    /// <summary>
    /// Kept so that init_Bed can kill a broom animation that is still running.
    /// </summary>
    Sequence saozhouSeq;

    public PropButtonService _QiziProp;
    [Header("挂画")]
    public GameObject[] zikengDiObjs;
    public GameObject[] zihua_Shou_Objs;
    public GameObject[] zihua_Kai_Objs;


    public pass3zhuiziService _zhuoziservice;


    protected override void Awake()
    {
        instance = this;
        // instance_base exposes the same object through the base type, so both references point
        // here.
        instance_base = instance;
    }

    protected override void setData()
    {
        base.setData();
        // Settings and path have to be set before the existence check, because the save file is
        // looked up per level with these settings.
        data.settings = DataService.instance.GetES3Settings();
        data.path = DataService.instance.GetFillPath(level);
        if (!ES3.FileExists(data.path,data.settings ))
        {
            Debug.Log("重置数据");
            data.resetData();
            // A fresh start also destroys any popup windows already under the container. A
            // destroyed component compares as null in Unity, so the cached getters will build new
            // ones.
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
        // All restore steps share one try block. An exception in any step is logged and skips
        // every step after it, including the first-entry story and the end-of-level move.
        try
        {
            // Inventory is restored from the saved prop list before any scene object is set up.
            InventoryManager.instance.ReadOwnInventoryInData(data.propList);
            CameraManagerService.instance.initState();
            init_Yigui();
            init_Xz();
            init_Window();
            init_Bed();
            init_Guahua();
            init_PropButton();
            _zhuoziservice.Init();


            // The flag is cleared before the story opens. If the data is saved afterwards, the
            // intro and the analytics event happen only on the first entry.
            if (data.isFirstInPass)
            {
                data.isFirstInPass = false;
                SceneService.instance.getPassCommonService().openShow(true, juqingStr);
                #region 友盟+: 记录第N关开始
                YMMgr.instance.UMEvent("WOpenPass3");
                #endregion
            }
            if (data.isGameOver)
            {

                playMoveToEndPos();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    public override void saveRecordData()
    {
        base.saveRecordData();
        data.saveRecordData();
    }


    void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Each button looks up its picked-up flag by its own propId, so every button's id
            // needs an entry in data.propHadPickupDic.
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }


    public override void pickupProp(int _propId,bool _isAddToPropColmn)
    {
        base.pickupProp(_propId,_isAddToPropColmn);
        // The prop column list holds each id at most once. The picked-up flag is set even when the
        // prop is not added to the column.
        if (_isAddToPropColmn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }
        data.propHadPickupDic[_propId] = true;
    }


    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // Only the column entry is removed. propHadPickupDic stays true, so buttons and wall slots
        // keep their picked-up state after the prop is spent.
        data.propList.Remove(_propId);
    }


    public TiaoMaqiGameService getTiaomaqiGameService()
    {
        // On first request the window is built from its prefab and cached. A window removed by a
        // data reset reads as null here and is rebuilt; every getter below repeats this pattern.
        if (tiaoMaqiGameService == null)
        {
            var obj = getMiniGameObj(tmqObjPref);
            tiaoMaqiGameService = obj.GetComponent<TiaoMaqiGameService>();
        }
        return tiaoMaqiGameService;
    }

    public FindHoleGameService getFindHoleGameService()
    {
        if (findHoleGameService == null)
        {
            var obj = getMiniGameObj(findHoleObjPref);
            findHoleGameService = obj.GetComponent<FindHoleGameService>();
        }
        return findHoleGameService;
    }

    public MoveLockGameService getMoveLockGameService()
    {
        if (movelockGameService == null)
        {
            var obj = getMiniGameObj(moveLockObjPref);
            movelockGameService = obj.GetComponent<MoveLockGameService>();
        }
        return movelockGameService;
    }

    public AbacusGameService getAbacusGameService()
    {
        if (abacusGameService == null)
        {
            var obj = getMiniGameObj(abacusObjPref);
            abacusGameService = obj.GetComponent<AbacusGameService>();
        }
        return abacusGameService;
    }

    public TmqTishiShowService getTmqTishiShowService()
    {
        if (tmqTishiShowService == null)
        {
            var obj = getMiniGameObj(tmqTishiObjPref);
            tmqTishiShowService = obj.GetComponent<TmqTishiShowService>();
        }
        return tmqTishiShowService;
    }

    public BigXiangziService getBigXiangziService()
    {
        if (bigBoxService == null)
        {
            var obj = getMiniGameObj(bigBoxObjPref);
            bigBoxService = obj.GetComponent<BigXiangziService>();
        }
        return bigBoxService;
    }

    public SztService getSztService()
    {
        if (sztService == null)
        {
            var obj = getMiniGameObj(sztObjPref);
            sztService = obj.GetComponent<SztService>();
        }
        return sztService;
    }

    public GuahuaGameService getGuahuaGameService()
    {
        if (guahuaGameService == null)
        {
            var obj = getMiniGameObj(guahuaObjPref);
            guahuaGameService = obj.GetComponent<GuahuaGameService>();
        }
        return guahuaGameService;
    }

    public ZitieService getZitieGameService()
    {
        if (zitieService==null)
        {
            var obj = getMiniGameObj(zitiePref);
            zitieService = obj.GetComponent<ZitieService>();
        }
        return zitieService;
    }


    public BigBedGameService getBigBedGameService()
    {
        if (bigBedGameService == null)
        {
            var obj = getMiniGameObj(bigBedPref);
            bigBedGameService = obj.GetComponent<BigBedGameService>();
        }
        return bigBedGameService;
    }

    public SixuPintuGameService getSixuPintuGameService()
    {
        if (sixuPintuGameService == null)
        {
            var obj = getMiniGameObj(sixuPref);
            sixuPintuGameService = obj.GetComponent<SixuPintuGameService>();
        }
        return sixuPintuGameService;
    }


    public BigWindowService_Jfr getBigWindowService()
    {
        if (bigWindowService == null)
        {
            var obj = getMiniGameObj(windowPref);
            bigWindowService = obj.GetComponent<BigWindowService_Jfr>();
        }
        return bigWindowService;
    }



    void init_Yigui()
    {
        for (int i = 0; i < yiguiModels.Length; i++)
        {
            yiguiModels[i].init(data.isOpen_yigui[i]);
        }
    }

    /// <summary>
    /// 开启衣柜小游戏
    /// <param name="_id">游戏ID-0是调码器，1是找孔洞，2是挪移锁孔，3是算盘</param>
    /// </summary>
    public void enterYiguiJiemiTC(int _id)
    {
        // Ids outside 0 to 3 open nothing.
        switch (_id)
        {
            case 0:
                getTiaomaqiGameService().OpenShow();
                break;
            case 1:
                getFindHoleGameService().OpenShow();
                break;
            case 2:
                getMoveLockGameService().OpenShow();
                break;
            case 3:
                getAbacusGameService().OpenShow();
                break;
            default:
                break;
        }
    }


    public void buttonClick_a1Tishi()
    {
        getTmqTishiShowService().OpenShow();
    }

    /// <summary>
    /// 衣柜小游戏完成解密
    /// </summary>
    /// <param name="_ygID"></param>
    public void finishiYiguiJiemi(int _ygID)
    {
        // Marks the puzzle solved and the wardrobe open, redraws the wardrobe and unlocks its wall
        // painting.
        data.isGameOver_Yigijiemis[_ygID] = true;
        data.isOpen_yigui[_ygID] = true;
        yiguiModels[_ygID].init(data.isOpen_yigui[_ygID]);
        data.isLockGuahuaZi[_ygID] = false;

        // This must follow the open step. checkYiguiState then closes the paired wardrobe, so the
        // one just solved stays open.
        checkYiguiState(_ygID);
        // Only the painting at this id is refreshed, and it now shows its solved form.
        setState_hua(_ygID);

    }

    /// <summary>
    /// 扣掉刚打开的衣柜
    /// </summary>
    public void checkYiguiState(int _ygID)
    {
        // Wardrobes 1 and 2 exclude each other: opening 1 closes 2, and opening 2 closes 1. For
        // example, solving 2 while 1 is open leaves isOpen_yigui[1] false. Solved flags are left
        // unchanged, and other ids change nothing.
        switch (_ygID)
        {
            case 1:
                if (data.isOpen_yigui[2])
                {
                    data.isOpen_yigui[2]=false;
                    yiguiModels[2].init(data.isOpen_yigui[2]);
                }
                break;
            case 2:
                if (data.isOpen_yigui[1])
                {
                    data.isOpen_yigui[1] = false;
                    yiguiModels[1].init(data.isOpen_yigui[1]);
                }
                break;
            default:
                break;
        }
    }



    void init_Xz()
    {
        setState_xiangzi();
    }

    public void buttonClick_enterBigXz()
    {
        getBigXiangziService().OpenShow();
    }

    public void setState_xiangzi()
    {
        // Exactly one of the open and closed box objects is active.
        if (data.isOpen_xiangzi)
        {
            xzOpenObj.SetActive(true);
            xzCloseObj.SetActive(false);
        }
        else
        {
            xzOpenObj.SetActive(false);
            xzCloseObj.SetActive(true);
        }
    }

    public void init_Window()
    {
        // chuanghuServices and data.isOpen_windows are matched by index, so the data array needs
        // at least as many entries.
        for (int i = 0; i < chuanghuServices.Length; i++)
        {
            chuanghuServices[i].init(data.isOpen_windows[i]);
        }
    }
    /// <summary>
    /// 保存窗户状态
    /// </summary>
    /// <param name="_wId"></param>
    public void recordWindowState(int _wId)
    {
        // Copies the window's current state, so the window must already have toggled when this is
        // called.
        data.isOpen_windows[_wId] = chuanghuServices[_wId].isOpen;
    }

    /// <summary>
    /// 开启窗户解密界面
    /// </summary>
    public void enterWindow()
    {
        getBigWindowService().OpenShow();
    }


    /// <summary>
    /// 点击进入神台解密界面
    /// </summary>
    public void buttonClick_enterSzt()
    {
        getSztService().OpenShow();
    }




    private void init_Bed()
    {
        // Restores the bed's prop button and main bed state before the broom-related objects.
        _QiziProp.init(data.propHadPickupDic[_QiziProp.propId]);
        bedZhutaiService.init(data);
        // The broom button gets 1 once the broom has been used and 0 before that.
        propUseSzBtService.init(data.isUseSaozhou ? 1:0);
        // Before the broom is used, hideBedQiziObj stands in for the item and qiziObj1 is hidden.
        // Afterwards qiziObj1 sits at qiziLPoss[1].
        qiziObj1.SetActive(data.isUseSaozhou);
        qiziObj1.transform.localPosition = data.isUseSaozhou ? qiziLPoss[1] : qiziLPoss[0];
        // The broom is visible only during its success animation.
        saozhouObj.SetActive(false);
        hideBedQiziObj.SetActive(!data.isUseSaozhou);
        setDsyPosture();
        setEye_jfr();

        // Clears the hint toggle and stops any broom animation still running. It then sets the
        // broom sprite's alpha back to 1, so a re-entry starts fully visible.
        _count_dxj = 0;

        if (saozhouSeq!=null)
        {
            saozhouSeq.Kill();
        }
        saozhouObj.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().alpha = 1;

    }
    /// <summary>
    /// 点击进入解密界面
    /// </summary>
    public void buttonClick_enterBigBed()
    {
        // Once the posture index is 2, the bed puzzle can no longer be opened.
        if (data.dsyShowId == 2)
        {
            return;
        }

        getBigBedGameService().OpenShow();
    }

    public void buttonClick_Exj()
    {
        // The hint responds only while _ChatState is 0. Each click alternates between showing the
        // line and closing it.
        if (data._ChatState == 0)
        {
            if (_count_dxj == 0)
            {
                tishiAnimation_exj.init("母亲和哥哥吃了喜欢的东西就不生气了。", TishiAnimation_Think.ShowType.Duihua);
                _count_dxj = 1;
            }
            else
            {
                tishiAnimation_exj.closeTishi();
                _count_dxj = 0;
            }
        }
    }

    public void finishEvent_successUseSaozhou()
    {

        // The flag is set before the animation starts, so a save taken during the animation keeps
        // the used state, and init_Bed later shows the end result directly.
        data.isUseSaozhou = true;
        saozhouObj.transform.localPosition = saozhouPoss[0];
        saozhouObj.SetActive(true);
        // Timeline: the broom slides in over 0.5 s and holds for 1 s. The item then moves in x
        // over 0.3 s to qiziLPoss[1].x minus 15 while dropping to its y, and finally eases in 0.15
        // s to its final x. The whole sequence takes about 1.95 s.
        saozhouSeq = DOTween.Sequence();
        saozhouSeq.Append(saozhouObj.transform.DOLocalMove(saozhouPoss[1], 0.5f).SetEase(Ease.OutCubic));
        saozhouSeq.AppendInterval(1);
        // OnPlay swaps the hidden bed item for the visible one as the move starts, and restarts
        // the broom's alpha tween.
        saozhouSeq.Append(qiziObj1.transform.DOLocalMoveX(qiziLPoss[1].x - 15, 0.3f).SetEase(Ease.Linear).OnPlay(() =>
        {
            hideBedQiziObj.SetActive(false);
            qiziObj1.SetActive(true);
            saozhouTwA.ResetToBeginning();
            saozhouTwA.PlayForward();
        }));
        // Join runs the drop in y alongside the x move, and the falling sound plays when the drop
        // completes.
        saozhouSeq.Join(qiziObj1.transform.DOLocalMoveY(qiziLPoss[1].y, 0.3f).SetEase(Ease.InCubic).OnComplete(()=>{
            GameSoundManager.instance.playOneShot( GameSoundManager.instance.audioDic.audioClip_one_qizidiaoluo, false, 1f);
        }));
        saozhouSeq.Append(qiziObj1.transform.DOLocalMoveX(qiziLPoss[1].x, 0.15f).SetEase(Ease.OutCubic));

    }

    public void setEye_jfr()
    {
        zynEyeObj.SetActive(true);

    }
    public void setDsyPosture()
    {
        // Only the posture object at data.dsyShowId is active; an index outside the array leaves
        // all of them hidden.
        for (int i = 0; i < dsyStateObjs.Length; i++)
        {
            if (i == data.dsyShowId)
            {
                dsyStateObjs[i].SetActive(true);
            }
            else
            {
                dsyStateObjs[i].SetActive(false);
            }
        }
        // Posture 2 shows the note and pans the view to x 600 over 0.6 s. The pan is skipped once
        // the level is over.
        if (data.dsyShowId == 2)
        {
            zitiaoObj.SetActive(true);
            if (!data.isGameOver)
            {
                MoveCamrea(600, 0.6f);
            }
        }
        else
        {
            zitiaoObj.SetActive(false);
        }
    }








    private void init_Guahua()
    {
        // Paintings are refreshed from the wardrobe puzzle flags first, then each wall slot from
        // its prop flag.
        setState_hua();
        for (int i = 0; i < zikengDiObjs.Length; i++)
        {
            setZikeng(i);
        }
    }

    private void setState_hua(int id=-1)
    {
        // -1 refreshes every painting; any other value refreshes only that one. The wardrobe
        // puzzle solved at the same index selects zihua_Kai_Objs over zihua_Shou_Objs.
        if (id==-1)
        {
            for (int i = 0; i < zihua_Kai_Objs.Length; i++)
            {
                zihua_Kai_Objs[i].SetActive(data.isGameOver_Yigijiemis[i]);
                zihua_Shou_Objs[i].SetActive(!data.isGameOver_Yigijiemis[i]);
            }
        }
        else
        {
            zihua_Kai_Objs[id].SetActive(data.isGameOver_Yigijiemis[id]);
            zihua_Shou_Objs[id].SetActive(!data.isGameOver_Yigijiemis[id]);
        }
    
    }

    /// <summary>
    /// 点击进入挂画解密界面
    /// </summary>
    public void buttonClick_enterGuahua()
    {
        // The painting view opens only if at least one wardrobe puzzle is solved. The break limits
        // it to one OpenShow call.
        for (int i = 0; i < data.isGameOver_Yigijiemis.Length; i++)
        {
            if (data.isGameOver_Yigijiemis[i])
            {
                getGuahuaGameService().OpenShow();
                break;
            }
        }
    }

    /// <summary>
    /// 保存设置墙面地垫状态
    /// </summary>
    /// <param name="_id"></param>
    public void setZikeng(int _id)
    {
        // Slots map to prop ids in reverse order: 0 to 308, 1 to 307, 2 to 306 and 3 to 305. Each
        // slot is shown once its prop has been picked up, and ids outside 0 to 3 do nothing.
        switch (_id)
        {
            case 0:
                zikengDiObjs[0].SetActive(data.propHadPickupDic[308]);
                break;
            case 1:
                zikengDiObjs[1].SetActive(data.propHadPickupDic[307]);
                break;
            case 2:
                zikengDiObjs[2].SetActive(data.propHadPickupDic[306]);
                break;
            case 3:
                zikengDiObjs[3].SetActive(data.propHadPickupDic[305]);
                break;
            default:
                break;
        }
    }

    public void MoveCamrea( float _distence,float _time=0.6f,bool _needclose=true)
    {
        // Tweens a local copy of the panel's x toward _distence. On each update the panel moves
        // there, with y and z reset to 0, and clipOffset is set to the negated x, so the clip
        // region shifts by the opposite amount. For a _distence of 600, the panel ends at x 600
        // with clipOffset -600.
        float i = mainPanel.transform.localPosition.x;
        DOTween.To(() => i, xx => i = xx, _distence, _time).OnUpdate(()=> {


            mainPanel.transform.localPosition = new Vector3(i, 0);
            mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);

        }).OnComplete(()=> {
        }) .OnStart(()=> {
        });
    }
}
