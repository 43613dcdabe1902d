/*
 * Coordinates one level. It holds the singleton instance, owns the saved Pass10Data_New record and
 * links every sub-view and NPC of the level. setData loads the record from an ES3 file or resets
 * it. init then restores the inventory and prop buttons, closes the mini-games and rebuilds the
 * sub-views from data. The pickup and use overrides keep _propList and _propHandPicDic in step
 * with the base class. Sub-views reach this object through instance, so Awake must run before any
 * of them reads it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass10Service_New : PassManageService
{
    public static Pass10Service_New instance;

    [Space(50)]
    public Pass10Data_New data;
    public bool _isrestdata;

    [Space(50)]
    public NPC_LFRService _NPC_LFRService;
    public NPC_ZYNService_pass10 _NPC_ZYNService_pass10;
    public NPC_LLYService_pass10 _NPC_LLYService_pass10;
    public NPC_GuanjiaService _NPC_GJService;
    public Pass10Hezi1Service _Pass10Hezi1Service;
    public Pass10ZhuoziService _Pass10ZhuoziService;
    public Pass10ZhuoziService2 _Pass10ZhuoziService2;
    public Pass10Heizi2Service _Pass10Hezi2Service;
    public Pass10GuanJiaService _PassGuanjiaService;
    public Pass10Hezi3Service _Pass10Hezi3Service;
    public Pass10XLgameService _Pass10XLgameService;
    public Pass10LLYChanService _Pass10LLYCahanService;
    public Pass10_ChatService _ChatService;
    public HuaService _Hua;
    public ShifaService _btn_shifa;

    protected override void Awake()
    {
        base.Awake();
        // Other services read data through this field; if more than one instance exists, the last
        // Awake to run wins.
        instance = this;
    }

    public override void init()
    {

        // Coroutines from an earlier run are stopped before anything is reset, so none of them
        // acts on the re-initialized state.
        StopAllCoroutines();
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data._propList);
        CameraManagerService.instance.initState();
        PropInit();
        // The mini-games are closed before MiniViewInit, so the sub-views are rebuilt from data
        // with no window left open.
        MiniGameClose();
        MiniViewInit();
    }

    public override void openPass()
    {
        base.openPass();
        if (data._isFirstInPass)
        {
            data._isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass10");
        }
    }

    private void PropInit()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Each button's state comes from _propHandPicDic, keyed by its propId.
            propButtonServices[i].init(data._propHandPicDic[propButtonServices[i].propId]);
        }
    }

    public override void pickupProp(int _propId, bool _isAddToPropColmn = false)
    {
        base.pickupProp(_propId, _isAddToPropColmn);
        // Contains keeps a prop from entering the list twice. The picked-up flag is set whether or
        // not the prop goes into the column.
        if (_isAddToPropColmn && !data._propList.Contains(_propId))
        {
            data._propList.Add(_propId);
        }
        data._propHandPicDic[_propId] = true;
    }

    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        data._propList.Remove(_propId);
    }

    public override void saveRecordData()
    {
        base.saveRecordData();
        data.SaveRecordData();
    }

    protected override void setData()
    {
        base.setData();
        data._settings = DataService.instance.GetES3Settings();
        data._path = DataService.instance.GetFillPath(level);
        // A missing save file always resets the record. _isrestdata forces a reset even when a
        // file exists. Only otherwise is the saved record read.
        if (!ES3.FileExists(data._path, data._settings))
        {
            data.ResetData();
            return;
        }
        if (_isrestdata) {
            data.ResetData();
            return;
        }
        data.ReadRecordData();

    }
    private void MiniViewInit()
    {
        _Hua.CloseShow();
        _ChatService.CloseAllChats();
		_NPC_LFRService.Init();
		_NPC_ZYNService_pass10.Init();
		_NPC_LLYService_pass10.Init();
        _Pass10ZhuoziService.Init();
        _Pass10ZhuoziService2.Init();
        _NPC_GJService.Init();
        OverInit();
        ShifaInit();
        _Pass10Hezi2Service.PropInit();
        _PassGuanjiaService.PropInit();
    }
    private void MiniGameClose()
    {
        _Pass10Hezi1Service.CloseShow(true);
        _Pass10Hezi2Service.CloseShow(true);
        _PassGuanjiaService.CloseShow(true);
        _Pass10Hezi3Service.CloseShow(true);
        _Pass10XLgameService.CloseShow(true);
		_Pass10LLYCahanService.CloseShow(true);
    }

    public void Btn_EnterHezi1()
    {
        _Pass10Hezi1Service.OpenShow();
    }
    public void Btn_EnterHezi2()
    {
        _Pass10Hezi2Service.OpenShow();
    }

    public void Btn_EnterGJ()
    {
        // The butler view opens only when _subingcount_fr is 2 and _subingcount_yn is 1 or 2. For
        // example, fr 2 with yn 0 ignores the click.
        if((data._subingcount_yn == 1 || data._subingcount_yn == 2) && data._subingcount_fr == 2)
        {
            _PassGuanjiaService.OpenShow();
        }
        
    }

    public void Btn_EnterHezi3()
    {
        _Pass10Hezi3Service.OpenShow();
    }

    public void Btn_EnterXLgame()
    {
        _Pass10XLgameService.OpenShow();
    }
    public void Btn_EnterLLYch()
    {
        _Pass10LLYCahanService.OpenShow();
    }
    public void MoveCamrea(float _distence, bool _needclose = true)
    {
        if (_needclose)
        {
            MiniGameClose();
        }
        // The panel shifts by _distence and clipOffset takes the negated x, so the clip region
        // cancels the shift. For example, 400 gives clipOffset (-400, 0).
        mainPanel.transform.localPosition = new Vector3(_distence, 0, 0);
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
    }
    public void OverInit()
    {
        _NPC_ZYNService_pass10.ShowBalckFlower();
    }

    public void ShifaInit()
    {
        // The button always closes first. It reopens only when items 1016 and 1017 are both used
        // and _is_lxgameover is false, and it then opens the XL game. Pass10XLgameService calls
        // this on close.
        _btn_shifa.CloseShow();
        if (data._is_useitem_1016 && data._is_useitem_1017 && !data._is_lxgameover)
        {
            _btn_shifa.OpenShow(delegate { Btn_EnterXLgame(); });
        }
    }
}
