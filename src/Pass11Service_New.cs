/*
 * Coordinates pass 11 and is reached through the static instance set in Awake. init loads the
 * inventory from data._propList, resets the camera, restores prop buttons from
 * data._propHandPicDic, initialises the side views, replays pending completion states and closes
 * every mini-game window. setData picks the ES3 save file for the level and either resets or reads
 * the record. The Btn_Enter methods open single mini-game windows, while MoveCamrea and CloseView
 * shift mainPanel horizontally with a matching clip offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass11Service_New : PassManageService
{
    public static Pass11Service_New instance;
    [Space(50)]
    public Pass11Data_New data;
    public bool _isrestdata;
    [Space(50)]
    public Pass11SztService _Pass11SZTService;
    public Pass11PzService _Pass11PZService;
    public Pass11CxService _Pass11CXService;
    public Pass11CLService _Pass11CLService;
    public Npc_ZYNService _NPC_ZYNService;
    public Npc_LFRService _NPC_LFRService;
    public Pass11DZService _Pass11DZService;
    public Pass11ATSService _Pass11ATSService;
    public Pass11SSHService _Pass11SSHService;
    public Pass11ChaungService _Pass11ChuangService;
    public Pass11_ChatService _Pass11ChatService;
    public HuaService _Hua;
    public ShifaService _sf;
    protected override void Awake() {
        base.Awake();
        // Mini-game scripts such as pass11bu and pass11_dz_lw read this field in their own Awake,
        // so it must be set before they run.
        instance = this;
    }
    public override void init(){
        StopAllCoroutines();
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data._propList);
        CameraManagerService.instance.initState();
        PropInit();
        MiniViewInit();
        MiniGameClose();
    }
    public override void openPass() {
        base.openPass();
        if (data._isFirstInPass) {
            data._isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass11");
        }
    }
    void PropInit() {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            propButtonServices[i].init(data._propHandPicDic[propButtonServices[i].propId]);
        }
    }
    public override void pickupProp(int _propId, bool _isAddToPropColmn = false) {
        base.pickupProp(_propId,_isAddToPropColmn);
        // The column list gets no duplicates, but the picked-up flag is set whether or not the
        // prop goes to the column.
        if (_isAddToPropColmn && !data._propList.Contains(_propId)) {
            data._propList.Add(_propId);
        }
        data._propHandPicDic[_propId] = true;
    }
    public override void useProp(int _propId) {
        base.useProp(_propId);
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
        _NPC_ZYNService.Init();
        _NPC_LFRService.Init();
        _Pass11ChuangService.Init();
        // Runs during init so a finished CX game whose DZ follow-up is not yet done shows its
        // completion sequence again.
        CXgameInit();
        // Lets the SSH window trigger its finish if the saved placed count is already full.
        OverInit();
    }
    public void MiniGameClose() {
        _Pass11SZTService.CloseShow();
        _Pass11PZService.CloseShow();
        _Pass11CXService.CloseShow();
        _Pass11CLService.CloseShow();
        _Pass11DZService.CloseShow();
        _Pass11ATSService.CloseShow();
        _Pass11SSHService.CloseShow();
    }
    public void Btn_EnterSZT() {
        _Pass11SZTService.OpenShow();
    }
    public void Btn_EnterPZ() {
        _Pass11PZService.OpenShow();
    }
    public void Btn_EnterCXgame() {
        _Pass11CXService.OpenShow();
    }
    public void Btn_EnterCL() {
        _Pass11CLService.OpenShow();
    }
    public void Btn_EnterDZ() {
        _Pass11DZService.OpenShow();
    }
    public void Btn_EnterATS() {
        _Pass11ATSService.OpenShow();
    }
    public void BTn_EnterSSH() {
        _Pass11SSHService.OpenShow();
    }
    public void CXgameInit(){
        _sf.CloseShow();
        // Replays the completion sequence only while the CX game is done and the DZ game's
        // GameOver has not yet set _is_btnshifa_click.
        if (data._iscxgameover && !data._is_btnshifa_click) {
            _Pass11CXService.gameControl_Pass11CX.InterfaceGameOnver();
        }
    }
    /// <summary>
    /// Like MoveCamrea with closing forced, plus a camera state reset.
    /// </summary>
    public void CloseView(float _distance) {
        MiniGameClose();
        CameraManagerService.instance.initState();
        mainPanel.transform.localPosition = new Vector3(_distance, 0);
        // clipOffset is the negative of the panel x, e.g. a distance of 300 gives clipOffset
        // (-300, 0), so the clip region stays put while the panel content shifts.
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
    }
    public void MoveCamrea(float _distence,bool _needclose = true) {
        if (_needclose) {
            MiniGameClose();
        }
        mainPanel.transform.localPosition = new Vector3(_distence, 0);
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
    }
    public void OverInit() {
        _Pass11SSHService.ShowBlackFlower();
    }
}
