/*
 * Runs the Pass4 level on top of PassManageService. setData binds Pass4Data to a save file for the
 * level and either resets or loads it. init then rebuilds the inventory and scene prop buttons
 * from that data, starts the sub-services and closes every panel. Pickups and uses keep
 * data.propList and the pickup flags in step, and saveRecordData and gameOver write them out.
 * Panels are made from prefabs under panelTrans on first use and cached; the static instance set
 * in Awake is how panels and services reach data.
 */
using System.Collections.Generic;
using DG.Tweening;
using Excel;
using UnityEngine;

public class Pass4Service : PassManageService
{
    public Pass4Data data;

    public BookShelfService bookShelfService;
    public AntiqueShelfService antiqueShelfService;
    public TheLadyService theLadyService;
    public EldestSonAndDaughterService eldestSonAndDaughterService;
    public WriteDeskService writeDeskService;

    [Space(10)]
    #region 47
    public Pass2_DSY_Service _Pass2_dsyService;
    public Pass2_JFR_Service _Pass2_jfrService;
    public Pass2_LLY_Service _Pass2_llyService;
    public Pass2ChatService _Pass2_chatService;
    public Pass2_EXJ_Service _Pass2_exjService;
    public static Pass4Service instance;
    Tween _overTw;

    #endregion

    #region juqing

    [Space(30)]
    public ItemsAni _bookAni;


    #endregion

    [Space]
    [Header("Prefabs")]
    public Transform panelTrans;

    // 空物体
    GameObject emptyObj;

    // 交换书位置面板
    public GameObject exchangeBookPositionPref;
    GameObject exchangeBookPositionObj;
    ExchangeBookPositionPanel exchangeBookPositionPanel;

    // 道具入口面板
    public GameObject lanePref;
    GameObject laneObj;
    LanePanel lanePanel;

    // 大书桌面板
    public GameObject writeDeskPref;
    GameObject writeDeskObj;
    WriteDeskPanel writeDeskPanel;

    // 柜子面板
    public GameObject cupBoardPref;
    GameObject cupBoardObj;
    SmallBoxService smallBoxService;

    // 大女孩面板
    public GameObject theLadyPref;
    GameObject theLadyObj;
    TheLadyPanel theLadyPanel;

    // 大儿子纤夫面板
    public GameObject milordThinkPref;
    GameObject milordThinkObj;
    MilordThinkPanel milordThinkPanel;

    // 查看族谱面板
    public GameObject familyTreePref;
    GameObject familyTreeObj;
    ShowFamilyTreePanel familyTreePanel;


    // 查看诏书面板
    public GameObject imperialEdictPanelPref;
    GameObject imperialEdictPanelObj;
    ShowImperialEdictPanel imperialEdictPanelPanel;


    #region 46
    [Space(100)]
    public Pass4GuiziBookService pass4GuiziBookService;
    public GameControl_ _gamecontrol_lianzi;

    public Think2Service _Think2Service;
    public Pass4ZupuService _ZupuService;
    #endregion


    protected override void Awake()
    {
        base.Awake();
        // Panels read Pass4Service.instance.data, so this must be set before any of them open. A
        // second Pass4Service would overwrite it.
        instance = this;
    }

    public override void openPass()
    {
        base.openPass();
        // The flag is cleared before the intro is shown, so reopening the pass in the same session
        // skips it. The cleared value reaches disk only at the next save.
        if (data.isFirtInPass)
        {
            data.isFirtInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass4");
        }
    }

    protected override void setData()
    {
        base.setData();

        data.settings = DataService.instance.GetES3Settings();
        // The save file is chosen by level. Settings and path are set before either branch because
        // resetData saves through them and readRecordData loads through them.
        data.path = DataService.instance.GetFillPath(level);
        print(data.path);
        // A missing file leads to resetData, which builds the defaults and writes the file;
        // otherwise the stored state is loaded.
        if (!ES3.FileExists(data.path, data.settings))
        {
            print("重置数据");
            data.resetData();
        }
        else
        {
            print("读取数据");
            data.readRecordData();
        }
    }

    public override void init()
    {
        base.init();
        // Needs setData to have already reset or loaded data, since the inventory is rebuilt
        // straight from propList.
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        init_PropButtonInScene();

        CameraManagerService.instance.initState();
        base._zc.Init();
        antiqueShelfService.Init();
        writeDeskService.Init();

        #region 47
        _Pass2_chatService.init1();
        _Pass2_dsyService.Init();
        _Pass2_jfrService.Init();
        _Pass2_llyService.Init();
        _Pass2_exjService.Init();

        #endregion

        #region juqing
        _bookAni.Bron();
        _bookAni.BreakGet(data.isOrderFinished_allBook, _bookAni.PlayShow);
        #endregion

        // Calling the getter here also creates the panel if it does not exist yet.
        GetExchangePositionPanel().InitOrderOnGameStart();
        SmallVieInit();
        SeqBreak();
    }

    // ============存储数据===============
    public override void saveRecordData()
    {
        base.saveRecordData();
        data.saveRecordData();
    }

    // 初始化场景中的PropButtonService
    void init_PropButtonInScene()
    {
        // Each button's propId is looked up with the indexer, which throws KeyNotFoundException
        // for an id outside the range resetData seeded.
        for (int i = 0; i < propButtonServices.Length; ++i)
        {
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }

    // ===========Manager调用==========
    // 捡起道具
    public override void pickupProp(int _propId, bool _isAddToPropColmn)
    {
        base.pickupProp(_propId, _isAddToPropColmn);
        // Contains keeps an id from entering the list twice. The pickup flag is set whether or not
        // the prop goes to the column, so the button stays picked up after a reload.
        if (_isAddToPropColmn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }
        data.propHadPickupDic[_propId] = true;
    }

    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // Remove drops only the first matching id and does nothing if the id is absent.
        data.propList.Remove(_propId);
    }


    // 打开大家庭界面
    public void MoveCameraToEldestDaughter()
    {
        // The scroll view is switched off before playMoveToEndPos runs, so dragging cannot move
        // mainPanel during the move.
        mainPanel.gameObject.GetComponent<UIScrollView>().enabled = false;
        playMoveToEndPos();
    }

    #region song
    void SeqBreak()
    {
        if (_overTw != null)
        {
            // Kill(false) stops the tween where it is instead of jumping it to its end values.
            _overTw.Kill(false);
        }
    }
    #endregion


    public override void gameOver()
    {
        // Pass data is written before the base game-over handling runs.
        data.saveRecordData();
        base.gameOver();
    }

    #region yuan

    // 初始化视图
    void SmallVieInit()
    {
        // Each call goes through a getter, so every panel is created here if it was not yet, then
        // closed with the flag true.
        GetExchangePositionPanel().CloseShow(true);
        GetLanePanel().CloseShow(true);
        GetWriteDeskPanel().CloseShow(true);
        GetSmallBoxService().CloseShow(true);
        GetTheLadyPanel().CloseShow(true);
        GetMilordThinkPanel().CloseShow(true);
        GetShowFamilyTreePanel().CloseShow(true);
        GetShowImperialEdictPanel().CloseShow(true);
        pass4GuiziBookService.CloseShow(true);
        #region 46
        if (data._is_chat1over == true || data.isMilordGetDeadPaper == false)
        {
            if (data._is_chat2over == false && data._is_think2over == true && data.isMilordGetDeadPaper == false)
            {

            }
        }
        GameControl_Lianzi_Init();
        _Think2Service.CloseShow(true);


        #endregion
    }

    /// <summary>
    /// Creates the prefab on the first call and caches both the object and its component. Unity's
    /// null check is also true for a destroyed object, so the panel is rebuilt after destruction.
    /// Setting transform.parent keeps the world position, which is why local position and scale are
    /// reset right after. The getters below follow the same steps.
    /// </summary>
    public ExchangeBookPositionPanel GetExchangePositionPanel()
    {
        if (exchangeBookPositionObj == null)
        {
            exchangeBookPositionObj = Instantiate(exchangeBookPositionPref);
            exchangeBookPositionObj.transform.parent = panelTrans.transform;
            exchangeBookPositionObj.transform.localPosition = Vector3.zero;
            exchangeBookPositionObj.transform.localScale = Vector3.one;
            exchangeBookPositionPanel = exchangeBookPositionObj.GetComponent<ExchangeBookPositionPanel>();
        }
        return exchangeBookPositionPanel;
    }

    public LanePanel GetLanePanel()
    {
        if (laneObj == null)
        {
            laneObj = Instantiate(lanePref);
            laneObj.transform.parent = panelTrans.transform;
            laneObj.transform.localPosition = Vector3.zero;
            laneObj.transform.localScale = Vector3.one;
            lanePanel = laneObj.GetComponent<LanePanel>();
        }
        return lanePanel;
    }

    public WriteDeskPanel GetWriteDeskPanel()
    {
        if (writeDeskObj == null)
        {
            writeDeskObj = Instantiate(writeDeskPref);
            writeDeskObj.transform.parent = panelTrans.transform;
            writeDeskObj.transform.localPosition = Vector3.zero;
            writeDeskObj.transform.localScale = Vector3.one;
            writeDeskPanel = writeDeskObj.GetComponent<WriteDeskPanel>();
        }
        return writeDeskPanel;
    }

    public SmallBoxService GetSmallBoxService()
    {
        if (cupBoardObj == null)
        {
            cupBoardObj = Instantiate(cupBoardPref);
            cupBoardObj.transform.parent = panelTrans.transform;
            cupBoardObj.transform.localPosition = Vector3.zero;
            cupBoardObj.transform.localScale = Vector3.one;
            smallBoxService = cupBoardObj.GetComponent<SmallBoxService>();
        }
        return smallBoxService;
    }

    public TheLadyPanel GetTheLadyPanel()
    {
        if (theLadyObj == null)
        {
            theLadyObj = Instantiate(theLadyPref);
            theLadyObj.transform.parent = panelTrans.transform;
            theLadyObj.transform.localPosition = Vector3.zero;
            theLadyObj.transform.localScale = Vector3.one;
            theLadyPanel = theLadyObj.GetComponent<TheLadyPanel>();
        }
        return theLadyPanel;
    }

    public MilordThinkPanel GetMilordThinkPanel()
    {
        if (milordThinkObj == null)
        {
            milordThinkObj = Instantiate(milordThinkPref);
            milordThinkObj.transform.parent = panelTrans.transform;
            milordThinkObj.transform.localPosition = Vector3.zero;
            milordThinkObj.transform.localScale = Vector3.one;
            milordThinkPanel = milordThinkObj.GetComponent<MilordThinkPanel>();
        }
        return milordThinkPanel;
    }

    public ShowFamilyTreePanel GetShowFamilyTreePanel()
    {
        if (familyTreeObj == null)
        {
            familyTreeObj = Instantiate(familyTreePref);
            familyTreeObj.transform.parent = panelTrans.transform;
            familyTreeObj.transform.localPosition = Vector3.zero;
            familyTreeObj.transform.localScale = Vector3.one;
            familyTreePanel = familyTreeObj.GetComponent<ShowFamilyTreePanel>();
        }
        return familyTreePanel;
    }

    public ShowImperialEdictPanel GetShowImperialEdictPanel()
    {
        if (imperialEdictPanelObj == null)
        {
            imperialEdictPanelObj = Instantiate(imperialEdictPanelPref);
            imperialEdictPanelObj.transform.parent = panelTrans.transform;
            imperialEdictPanelObj.transform.localPosition = Vector3.zero;
            imperialEdictPanelObj.transform.localScale = Vector3.one;
            imperialEdictPanelPanel = imperialEdictPanelObj.GetComponent<ShowImperialEdictPanel>();
        }
        return imperialEdictPanelPanel;
    }

    /// <summary>
    /// Tweens mainPanel's local x from its current value to _distence over 0.6 seconds. Each update
    /// writes x back with y and z at zero and sets clipOffset to minus x, so the clip region moves
    /// opposite to the panel. For example, moving to -400 ends with clipOffset (400, 0).
    /// </summary>
    public void MoveCamrea(float _distence, bool _needclose = true)
    {
        float x = mainPanel.transform.localPosition.x;
        var tw = DOTween.To(() => x, (xx) =>
        {
            x = xx;
        }, _distence, 0.6f).OnUpdate(() =>
        {
            mainPanel.transform.localPosition = new Vector3(x, 0, 0);
            mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
        }).OnComplete(() =>
        {

        }).OnStart(() =>
        {

        });
    }
    #endregion

    #region 46
    void GameControl_Lianzi_Init()
    {
        _gamecontrol_lianzi.StartGame();
    }


    #endregion

    #region 47
    // 跳转463界面
    public void Btn_EnterJM2()
    {
        _Think2Service.OpenShow();
    }

    // 跳转464界面
    public void Btn_EnterJM3()
    {
        GetMilordThinkPanel().OpenShow();
    }
    #endregion



}
