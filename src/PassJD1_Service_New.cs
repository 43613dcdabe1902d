/*
 * Controls the JD1 level. Awake publishes the instance the level's views use, setData loads or
 * resets PassJD1_Data_New, and init rebuilds every sub-view from that data. Props picked up or
 * used are written into the data so saveRecordData persists them. The Btn_Enter methods open the
 * puzzle views, while MoveCamrea and SetManpos scroll the shared main panel. When the data says
 * the level is finished, openPass plays the ending on the hb3 view instead of the normal flow.
 */
using DG.Tweening;
using UnityEngine;

public class PassJD1_Service_New : PassManageService
{
    public static PassJD1_Service_New instance;
    [UnityEngine.Space(50)]
    public PassJD1_Data_New data;
    public bool _isrestdata;

    [Space(10)]
    private Sequence _seq_over;

    [UnityEngine.Space(50)]
    #region 基本对话
    public PassJD1_Chatservice _JD1_chatService;
    #endregion

    #region 关卡脚本
    public JD1_dsyService _JD1_dsyService;
    public JD1_exjService _JD1_exjService;
    public JD1_jfrService _JD1_jfrService;
    
    public PassJD1_FengService _JD1_fengService;
    public PassJD1_JM2_Service _JD1_jm2Service;
    
    public PassJD1_HB1_Service _JD1_hb1Service;
    public PassJD1_HB2_Service _JD1_hb2Service;
    public PassJD1_HB3_Service _JD1_hb3Service;
    public PassJD1_HL_Service _JD1_hlService;
    public PassJD1_JS_Service _JD1_jsService;
    #endregion

    [UnityEngine.Space(50)]
    #region xiachuan
    public ShifaService _Shifa;
    #endregion

    #region 初始化
    protected override void Awake() {
        base.Awake();
        instance = this;
    }
    public override void init() {
        // Coroutines from an earlier run are stopped first so they cannot act on the view being
        // rebuilt.
        StopAllCoroutines();
        base.init();
        //物品提示栏信息
        InventoryManager.instance.ReadOwnInventoryInData(data._propList);
        CameraManagerService.instance.initState();
        PropInit();
        // All puzzle views are closed before the scene views are set up, so none stays open from a
        // previous session.
        MiniGameClose();
        MiniViewInit();
    }

    public override void openPass(){
        base.openPass();
        // The story intro and the WOpenPass14 event run only on the first entry; the flag is
        // cleared first so they are not repeated.
        if (data._isFirstInPass) {
            data._isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass14");
        }
        // Killing the old ending sequence prevents two copies from running when the level is
        // reopened.
        if(_seq_over != null)
        {
            _seq_over.Kill();
        }
        if (data._isGameOver)
        {
            OverAni();
            return;
        }
    }
    private void PropInit() {
        for (int i = 0; i < propButtonServices.Length; i++) {
            // Every prop button's propId must be a key of _propHandPicDic, or the lookup throws.
            propButtonServices[i].init(data._propHandPicDic[propButtonServices[i].propId]);

        }
    }

    //返回道具{获得其他类型的回收场景的道具}
    public override void pickupProp(int _propId, bool _isAddToPropColmn = false) {
        base.pickupProp(_propId, _isAddToPropColmn);
        // The prop goes into the list only when asked and only once. It is marked as picked up in
        // every case, so it does not reappear in the scene.
        if (_isAddToPropColmn && !data._propList.Contains(_propId)) {
            data._propList.Add(_propId);
        }
        data._propHandPicDic[_propId] = true;

    }

    //使用道具
    public override void useProp(int _propId) {
        base.useProp(_propId);
        data._propList.Remove(_propId);
        
    }
    #endregion


    #region 数据管理

    public override void saveRecordData() {
        base.saveRecordData();
        data.SaveRecordData();
    }


    protected override void setData()
    {
        base.setData();
        data._settings = DataService.instance.GetES3Settings();

        data._path = DataService.instance.GetFillPath(level);
        // A missing save file or the _isrestdata switch leads to fresh data; otherwise the saved
        // data is read.
        if (!ES3.FileExists(data._path, data._settings))
        {
            data.ResetData();
            return;
        }
        if (_isrestdata)
        {
            data.ResetData();
            return;
        }
        data.ReadRecordData();
    }
    #endregion

    #region 数据包
    private void MiniViewInit()
    {
        _Shifa.CloseShow();
        // _Shifa is closed first, and ShifaInit reopens it only when the strike is done but the
        // first puzzle is not.
        ShifaInit();
        _JD1_chatService.Init1();
        _JD1_dsyService.Init();
        _JD1_exjService.Init();
        _JD1_jfrService.Init();
        if (data._is_JM2_Over) MoveCamrea(770,true);
        _JD1_hb2Service.PropInit();
        _JD1_hlService.PropInit();
    }

    private void MiniGameClose()
    {
        _JD1_fengService.CloseShow(true);
        _JD1_jm2Service.CloseShow(true);
        _JD1_hb1Service.CloseShow(true);
        _JD1_hb2Service.CloseShow(true);
        _JD1_hb3Service.CloseShow(true);
        _JD1_hlService.CloseShow(true);
        _JD1_jsService.CloseShow(true);
    }

    public void Btn_EnterJM1() {
        _JD1_fengService.OpenShow();
    }

    public void Btn_EnterJM2() {
        _JD1_jm2Service.OpenShow();
    }
    public void Btn_EnterHB1()
    {
        if (data._is_JM2_Over) _JD1_hb1Service.OpenShow();
    }
    public void Btn_EnterHB2()
    {
        _JD1_hb2Service.OpenShow();
    }
    public void Btn_EnterHL() {
        _JD1_hlService.OpenShow();
    }
    public void Btn_EnterJS() {
        _JD1_jsService.OpenShow();
    }

    public void MoveCamrea(float _distence,bool _needclose = true)
    {
        if (_needclose) MiniGameClose();
        var local_x = mainPanel.transform.localPosition.x;
        // Tweens the panel's x to the target over 0.6 seconds, moving the clip offset the opposite
        // way so the clipped area stays put.
        DOTween.To(() => local_x, (xx) => local_x = xx, _distence, 0.6f).OnUpdate(() =>
        {
            mainPanel.transform.localPosition = new Vector3(local_x, 0);
            mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
        }).OnStart(() =>
        {
            return;
        }).OnComplete(() =>
        {
            return;
        });
    }
    #endregion

    public void OverInit()
    {
        
    }
    public void ShifaInit()
    {
        if (!data._is_JM1_Over && data._is_PlayOver)
        {
            _Shifa.OpenShow(() =>
            {
                Btn_EnterJM1();
            });
        }
    }

    #region 镜头位置
    public void SetManpos(float movex)
    {
        mainPanel.transform.localPosition = new Vector3(movex, 0);
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
    }
    #endregion

    #region 通关动画
    private void OverAni()
    {
        // Both callbacks sit at time zero, so they run in order when the sequence starts: the
        // flower is closed, the view is opened, then the flower is opened.
        _seq_over = DOTween.Sequence();
        /*片尾动画*/
        _seq_over.AppendCallback(() =>
        {
            _JD1_hb3Service.CLoseFLower();
            _JD1_hb3Service.ChangeView_open();
        });
        _seq_over.AppendCallback(() =>
        {
            _JD1_hb3Service.OpenFLower();
        });
    }
    public void PlayoverAni()
    {
        // Kills any running ending before rebuilding it, so only one plays at a time.
        if (_seq_over != null) _seq_over.Kill();
        OverAni();
    }



    #endregion

}
