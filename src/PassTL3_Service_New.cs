/*
 * Manages this level as a singleton set in Awake. It owns the shared PassTL3_Data_New and
 * references to each sub-service. setData loads the save file or resets the data. init restores
 * the inventory, camera, prop buttons and each sub-view, then closes the mini-game windows.
 * MoveCamrea and SetManpos slide mainPanel horizontally and set clipOffset to the negative of its
 * x, so the clipped area follows the panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PassTL3_Service_New : PassManageService
{

    public static PassTL3_Service_New instance;
    [Space(50)]
    public PassTL3_Data_New data;
    public bool _isrestdata;
    [Space(50)]
    public PassTL3_ChatService _ChatService;
    public PassTL3_hezi1Service _PassTL3_HeziService;
    public PassTL3_ZhuChaiService _PassTL3_ZhuchuaiService;
    public PassTL3_dxj_Service _PassTl3_dxj_Service;
    public PassTL3_xinService _PassTL3_xinService;
    public PassTL3_propadd _PassTL3_AddpropService;
    public PassTL3_xn_Service _PassTL3_xn_Service;
    public PassTL3_gj_Service _PassTL3_gj_Service;
    public PassTL3_think_Service _PssTL3_think_Service;
    public PassTL3_lly_Service _PassTL3_lly_Service;
    [Space(50)]
    public ShifaService _Shifa;
    public List<PassTL3_Shitou> _list_shitou;
    public List<PassTL3_caocong> _list_caocong;

    public HuaService _Hua;

    protected override void Awake()
    {
        base.Awake();
        // Other classes reach the shared data through this static field, so it is assigned in
        // Awake before their Init calls.
        instance = this;
    }

    public override void init()
    {
        StopAllCoroutines();
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data._propList);
        CameraManagerService.instance.initState();
        PropInit();
        MiniViewInit();
        MiniGameClose();
       
    }

    public override void openPass()
    {
        base.openPass();
        // The opening story and the analytics event run only on the first entry; the flag is
        // cleared first.
        if (data._isFirstInPass)
        {
            data._isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass20");
        }
    }

    void PropInit()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Each prop button gets the picked-up flag for its propId, so the dictionary must
            // contain every button's id.
            propButtonServices[i].init(data._propHandPicDic[propButtonServices[i].propId]);
        }
    }

    public override void pickupProp(int _propId, bool _isAddToPropColmn = false)
    {
        // Only records the prop as picked up in the saved dictionary.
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

        // Resets the data when no save file exists or when _isrestdata forces it; otherwise the
        // saved record is read.
        if (!ES3.FileExists(data._path, data._settings))
        {
            data.ResetData();
        }
        else if (_isrestdata)
        {
            data.ResetData();
        }
        else
        {
            data.ReadRecordData();
        }
    }

    private void MiniViewInit()
    {
        _Shifa.CloseShow();
        _Hua.CloseShow();
        _ChatService.CloseAllChats();
        // Init1 resets the dialogue counter and shows whatever the saved chat state calls for.
        _ChatService.Init1();
        ShitouAndCaoInit();

        _zc.Init();
        _PassTl3_dxj_Service.Init();
        _PassTL3_AddpropService.Init();
        _PassTL3_xn_Service.Init();
        _PassTL3_gj_Service.Init();
        _PassTL3_lly_Service.Init();
        OverInit();
    }

    /// <summary>
    /// 小游戏关闭
    /// </summary>
    private void MiniGameClose()
    {
        _PassTL3_HeziService.CloseShow();
        _PassTL3_ZhuchuaiService.CloseShow();
        _PassTL3_xinService.CloseShow();
        _PssTL3_think_Service.CloseShow();
    }

    public void Btn_EnterHZ()
    {
        _PassTL3_HeziService.OpenShow(null);
    }

    public void Btn_EnterZC()
    {
        _PassTL3_ZhuchuaiService.OpenShow(null);
    }

    public void Btn_EnterXIn()
    {
        _PassTL3_xinService.OpenShow(null);
    }

    public void Btn_EnterThink()
    {
        _PssTL3_think_Service.OpenShow(null);
    }

    /// <summary>
    /// Tweens a local copy of the panel's x to the target over 0.6 seconds, writing position and
    /// clipOffset on each update. For example, a target of 260 ends at x 260 with a clipOffset x of
    /// -260. The mini-game windows close first unless _needclose is false.
    /// </summary>
    public void MoveCamrea(float _distence, bool _needclose = true)
    {
        if (_needclose)
        {
            MiniGameClose();
        }
        float _pos = mainPanel.transform.localPosition.x;
        DOTween.To(() => _pos, _xx => _pos = _xx, _distence, 0.6f).OnUpdate(delegate
        {
            mainPanel.transform.localPosition = new Vector3(_pos, 0);
            mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
        });
    }

    public void OverInit()
    {
        if (data._is_thinkgameover)
        {
            _PassTL3_lly_Service.ShowBlackFlower();
        }
    }

    public void ShifaInit()
    {

    }

    public void SetManpos(float aa)
    {
        // Same result as MoveCamrea, but it jumps there at once without a tween.
        mainPanel.transform.localPosition = new Vector3(aa, 0);
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
    }

    public void ShitouAndCaoInit()
    {
        // Returns each stone and grass clump to its start through Back.
        for (int i = 0; i < _list_shitou.Count; i++)
        {
            _list_shitou[i].Back();
        }

        for (int i = 0; i < _list_caocong.Count; i++)
        {
            _list_caocong[i].Back();
        }
    }
}
