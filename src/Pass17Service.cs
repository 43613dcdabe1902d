/*
 * Runs level 17 from one shared Pass17Data object. setData either loads the level's file or builds
 * defaults, and init reads that data to rebuild the inventory, prop buttons, scene objects and
 * windows, so setData must run first. Player actions go through Enter_ methods gated by data
 * flags, and through Use1700 to Use1704, which set a flag and rerun init_use. init_use starts Over
 * once all five flags are set. Over and Click_duihua step through duihuaArr, scrolling the panel
 * with movePos before each line, and the last tap hands over to zCService and the ending.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Level 17 controller. The player cuts a flower (hua window), gives second miss her petal game
/// (sihua window, which yields 1702) and lays items 1700-1704 in place; once all five lie there the
/// closing dialogue runs and ends in the ending credits.
/// </summary>
public class Pass17Service : PassManageService
{
    /// <summary>
    /// Every init resets each use button to zero uses. The saved record of placed items is the
    /// use1700 to use1704 flags, which init_use shows.
    /// </summary>
    public PropUseButtonService[] useService;
    public static Pass17Service instance;
    /// <summary>
    /// The level's whole progress; the Enter_, Use and init_ methods read or write it, and
    /// saveRecordData writes it to the file.
    /// </summary>
    public Pass17Data data;

    [Header("弹窗")]
    public Pass17hua huaService;
    public Pass17sihua sihuaService;
    public Pass17zhuling zlService;

    [Header("场景")]
    public GameObject huaBT;        //花丛入口
    public GameObject exjBT;        //二小姐撕花入口
    public GameObject tu1700, tu1701, tu1702, tu1703, tu1704;     //放好的道具
    public GameObject over;
    public EndingWindow ending;
    public ZCService zCService;

    [Header("对话")]
    public TishiAnimation_Think think_exj;
    public DuihuaData[] duihuaArr;
    public GameObject[] duihuaBT;

    /// <summary>
    /// The one running panel scroll. movePos and init_seq kill it so that two scrolls never drive
    /// mainPanel at once.
    /// </summary>
    Sequence moveSeq;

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
            // Each button takes its saved picked-up state, so a prop already taken stays hidden
            // after a reload.
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }

    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId, _isAddToPropColumn);
        // Only props that go to the bar enter propList, and each only once. Every picked prop is
        // marked in propHadPickupDic either way, so its button stays hidden later.
        if (_isAddToPropColumn && !data.propList.Contains(_propId)) data.propList.Add(_propId);
        data.propHadPickupDic[_propId] = true;
    }

    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // Keeps the saved bar in step with the inventory after an item is used. List.Remove drops
        // the first match only and does nothing if the id is absent.
        data.propList.Remove(_propId);
    }

    private void Awake()
    {
        // The windows read instance in OpenInit.
        instance = this;
        instance_base = this;
    }

    protected override void setData()
    {
        base.setData();
        data.settings = DataService.instance.GetES3Settings();
        // The file name comes from the base class's level number; with level 17 the path is
        // Pass17.es3.
        data.path = DataService.instance.GetFillPath(level);
        // With no file (a first visit, or after DataService.clearRecord deleted it) defaults are
        // built; otherwise the saved state is read.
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
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        CameraManagerService.instance.initState();
        // Kills a scroll left from an earlier visit before Over can start a new one.
        init_seq();
        init_PropButton();
        init_UseProp();
        init_Scene();
        init_Service();

        // The flag is cleared before the story text shows, so the intro appears once per record,
        // as long as saveRecordData runs afterwards.
        if (data.isFirstInPass)
        {
            data.isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass17");
        }

        // A finished level reopens straight into the closing dialogue at its first line, because
        // Over resets duihuaID to 0.
        if (data.isGameOver)
        {
            Over();
        }
    }

    void init_Service()
    {
        huaService.CloseShow(true);
        sihuaService.CloseShow(true);
        zlService.CloseShow(true);
    }

    void init_Scene()
    {
        ending.Close();
        over.SetActive(false);
        SetDuihuaBT(false);
        think_exj.closeTishi(false);
        init_hua();
        init_exj();
        init_use();
    }

    public void Enter_hua()
    {
        // Only one flower can be cut.
        if (!data.huaL && !data.huaR)
            huaService.OpenShow();
    }

    public void Enter_sihua()
    {
        // Her window opens only after a flower is cut and while her game is not yet marked as
        // played.
        if ((data.huaL || data.huaR) && !data.isExjDonghua)
            sihuaService.OpenShow();
    }

    public void Enter_zhuling()
    {
        zlService.OpenShow();
    }

    /// <summary>
    /// After the flower window: the bush closes once a flower is cut.
    /// </summary>
    public void init_hua()
    {
        huaBT.SetActive(!data.huaL && !data.huaR);
        exjBT.SetActive((data.huaL || data.huaR) && !data.isExjDonghua);
    }

    /// <summary>
    /// After the petal window: her game counts as played once it has given 1702.
    /// </summary>
    public void init_exj()
    {
        // Holding 1702 or having laid it in place both mean her game already gave it, so either
        // sets the flag. init_hua then hides her entrance.
        if (data.use1702 || data.propList.Contains(1702)) data.isExjDonghua = true;
        init_hua();
    }

    public void Use1700() { data.use1700 = true; init_use(); }
    public void Use1701() { data.use1701 = true; init_use(); }
    public void Use1702() { data.use1702 = true; init_use(); }
    public void Use1703() { data.use1703 = true; init_use(); }
    public void Use1704() { data.use1704 = true; init_use(); }

    /// <summary>
    /// Shows the items laid in place; the fifth one finishes the level.
    /// </summary>
    void init_use()
    {
        tu1700.SetActive(data.use1700);
        tu1701.SetActive(data.use1701);
        tu1702.SetActive(data.use1702);
        tu1703.SetActive(data.use1703);
        tu1704.SetActive(data.use1704);
        // The !isGameOver check makes the finish run once. On reload init_Scene calls init_use
        // again, but then init calls Over itself because isGameOver was saved.
        if (data.use1700 && data.use1701 && data.use1702 && data.use1703 && data.use1704 && !data.isGameOver)
        {
            data.isGameOver = true;
            Over();
        }
    }

    public void Over()
    {
        over.SetActive(true);
        data.duihuaID = 0;
        init_duihua();
    }

    void init_duihua()
    {
        SetDuihuaBT(false);
        // The id is copied so that the callback, which runs after the scroll, shows the line
        // chosen now.
        int _id = data.duihuaID;
        movePos(duihuaArr[_id].endPos, () =>
        {
            duihuaArr[_id].think.initDuihua(duihuaArr[_id].str);
            // The buttons stay off during the scroll so that a tap cannot skip ahead mid-move.
            SetDuihuaBT(true);
        });
    }

    /// <summary>
    /// Steps through the closing dialogue; after the last line the ending plays.
    /// </summary>
    public void Click_duihua()
    {
        // Example with three lines: taps move duihuaID from 0 to 1 to 2, showing each line. The
        // third tap makes it 3, which equals Length, and the ending starts.
        data.duihuaID++;
        if (data.duihuaID < duihuaArr.Length)
        {
            init_duihua();
            return;
        }
        SetDuihuaBT(false);
        // The over scene is hidden and the ending started only inside zCService.PlayShow's
        // callback.
        zCService.PlayShow(() =>
        {
            over.SetActive(false);
            ending.Play(1);
        });
    }

    void movePos(float _pos, System.Action call = null)
    {
        float _posX = mainPanel.transform.localPosition.x;
        // The duration is the distance over 200 units per second. A move from x 0 to -600 takes 3
        // seconds; no distance gives a zero-length tween, after which the callback is appended.
        float time = Mathf.Abs(_pos - _posX) / 200.0f;
        // The scroll view is off while the tween runs so that dragging cannot move the panel at
        // the same time. It is turned back on when the tween ends.
        mainScrollView.enabled = false;
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }
        moveSeq = DOTween.Sequence();
        moveSeq.Append(DOTween.To(() => _posX, x => _posX = x, _pos, time).OnUpdate(() =>
        {
            mainPanel.transform.localPosition = new Vector3(_posX, 0, 0);
            // clipOffset moves opposite to localPosition, so the clipped area stays put on screen
            // while the content scrolls. For example, x 300 gives an offset of -300.
            mainPanel.clipOffset = new Vector2(-_posX, 0);
        }).SetEase(Ease.InOutCubic));
        moveSeq.AppendCallback(() =>
        {
            mainScrollView.enabled = true;
            if (call != null) call();
        });
    }

    void SetDuihuaBT(bool _setActive)
    {
        for (int i = 0; i < duihuaBT.Length; i++)
        {
            duihuaBT[i].SetActive(_setActive);
        }
    }

    void init_seq()
    {
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }
    }

    public override void closePass()
    {
        // Killing the scroll before the base close keeps its callback from running on a closed
        // level.
        init_seq();
        base.closePass();
    }
}
