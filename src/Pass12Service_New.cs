/*
 * Coordinates pass 12 and is reached through the static instance set in Awake. init loads the
 * inventory, resets the camera, restores prop buttons, closes the Shujia and Menshuan windows,
 * then initialises the window, chat, NPCs, the shifa overlay and the finish state. Save data comes
 * from a per-level ES3 file, reset when missing or when _isrestdata is set. MoveCamrea and
 * SetManpos move mainPanel horizontally and counter-offset its clip.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

public class Pass12Service_New : PassManageService
{
    public static Pass12Service_New instance;
    [Space(50)]
    public Pass12_Data_New data;
    public bool _isrestdata;
    [Space(50)]
    public Pass12ChatService _chatservice;
    public Npc_dxj_Service _Npc_dxj_Service;
    public Npc_lfr_Service _Npc_llr_Service;
    public Pass12ShujiaService _Pass12ShujiaService;
    public Npc_zyn_Service _Npc_zyn_Service;
    public Pass12MenshuanService _Pass12MenshuanService;
    [Space(20)]
    public ShifaService _shifa_12;
    public ChuanghuSer _chaunghu;
    public HuaService _Hua;
    protected override void Awake() {
        base.Awake();
        instance = this;
    }
    public override void init(){
        StopAllCoroutines();
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data._propList);
        CameraManagerService.instance.initState();
        PropInit();
        MiniGameClose();
        MiniViewInit();
    }
    public override void openPass() {
        base.openPass();
        if (data._isFirstInPass) {
            data._isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass12");
        }
    }
    void PropInit() {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Every button's propId must be a key of _propHandPicDic; ResetData adds keys only
            // from _propBeginValue to _propEndValue, and any other id throws KeyNotFoundException
            // here.
            propButtonServices[i].init(data._propHandPicDic[propButtonServices[i].propId]);
        }
    }
    public override void pickupProp(int _propId, bool _isAddToPropColmn = false) {
        base.pickupProp(_propId,_isAddToPropColmn);
        if (_isAddToPropColmn && !data._propList.Contains(_propId)) {
            data._propList.Add(_propId);
        }
        // Indexer assignment adds a missing key, so picking up an id outside the reset range does
        // not throw.
        data._propHandPicDic[_propId] = true;
    }
    public override void useProp(int _propId) {
        base.useProp(_propId);
        // List.Remove drops the first matching id and does nothing if it is absent.
        data._propList.Remove(_propId);
    }
    public override void saveRecordData() {
        base.saveRecordData();
        data.SaveRecordData();
    }
    protected override void setData() {
        base.setData();
        data._settings = DataService.instance.GetES3Settings();
        data._path = DataService.instance.GetFillPath(level);
        // No file means a fresh save; an existing file is read unless _isrestdata forces a reset.
        if (!ES3.FileExists(data._path,data._settings)) {
            data.ResetData();
        }else{
            if (_isrestdata) {
                data.ResetData();
            }
            else {
                data.ReadRecordData();
            }   
        }
    }
    void MiniViewInit() {
        _zc.Init();
        _Hua.CloseShow();
        _chaunghu.Btn_Close();
        _chatservice.Init();
        _Npc_dxj_Service.Init();
        _Npc_llr_Service.Init();
        _Npc_zyn_Service.Init();
        ShifaInit();
        OverInit();
        // GameControl_Pass12menshuan.GameOver sets this flag, so after that win the window is
        // reopened on every init.
        if (data._is_jiemi2_gameover) {
            _chaunghu.Btn_open();
        }
    }
    void MiniGameClose() {
        _Pass12ShujiaService.CloseShow();
        _Pass12MenshuanService.CloseShow();
    }
    public void Btn_EnterShujia() {
        _Pass12ShujiaService.OpenShow();
    }
    public void Btn_EnterMenshuan() {
        _Pass12MenshuanService.OpenShow();
    }
    public void MoveCamrea(float _distence,bool _needclose = true) {
        if (_needclose) {
            MiniGameClose();
        }
        mainPanel.transform.localPosition = new Vector3(_distence, 0);
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
    }
    public void OverInit() {
        if (data._is_use1204) {
            _Npc_zyn_Service.ShowBlackFloweer();
        }
    }
    public void ShifaInit() {
        _shifa_12.CloseShow();
        // The overlay shows only after xmq is used and before the Menshuan game is won; its
        // callback opens that game.
        if (data._is_use_xmq && !data._is_jiemi2_gameover) {
            _shifa_12.OpenShow(()=> {
                Btn_EnterMenshuan();
            });
        }
    }
    /// <summary>
    /// Same panel shift as MoveCamrea without closing windows; e.g. aa = -500 gives clipOffset
    /// (500, 0).
    /// </summary>
    public void SetManpos(float aa) {
        mainPanel.transform.localPosition = new Vector3(aa, 0);
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
    }
}
