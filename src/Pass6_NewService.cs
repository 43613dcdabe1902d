/*
 * Controls pass 6 and exposes itself through a static instance. On setData it loads or resets
 * Pass6_NewData. On init it restores the inventory, camera, panel position, prop buttons and each
 * mini-view. Prop pickup and use keep data._propList and data._propHandPicDic in step, and
 * saveRecordData writes the data after the base save.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Pass6_NewService : PassManageService {

    public static Pass6_NewService instance;
    [Space(50)]
    public Pass6_NewData data;
    public bool _isrestdata;
    public ViewWindowService _ShujiaService;
    public TongjingService _TongjingService;
    public WaterService _WaterService;
    public ZhizhuService _ZhizhuService;
    public SuipianService _SuipianService;
    public GuiziService _GuiziService;
    public Jinhe1Service _Jinhe1Service;
    public JiXueTaiService _JixueTaiService;
    public LightService _LightService;
    public Jinhe2Service _Jinhe2Service;
    public LazhuService _LazhuService;
    public Pass6_ChatService _Pass6_chatService;
    public Pass6_DSY_Service _Pass_dsyService;
    [Space(20)]
    public GameObject _firetool;

    protected override void Awake() {
        base.Awake();
        // Assigned after base.Awake; other scripts can reach instance only once this Awake has
        // run.
        instance = this;
    }

    public override void init() {
        StopAllCoroutines();
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data._propList);
        CameraManagerService.instance.initState();
        // clipOffset takes the negated x so the clipped area follows the panel shift; MoveCamrea
        // keeps this same pairing on every tween step.
        mainPanel.transform.localPosition = new Vector3(350,0);
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
        PropInit();
        MiniViewInit();
        // Views are initialised and then closed, so the pass starts with no mini-view open.
        MiniVieClose();
        ShowFireTool();
    }

    public override void openPass(){
        base.openPass();
        if (data._isFirstInPass) {
            data._isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true,juqingStr);

            YMMgr.instance.UMEvent("WOpenPass6");

        }
        if (data._isGameOver)
        {
            _TongjingService.OpenShow(null,false,false);
            _ShujiaService.OpenShow(null,false,false);
            instance._ShujiaService.CloseShowReturnBt();
            instance._TongjingService.CloseShowReturnBt();
            
        }
        else
        {
            
            // Set back to true, so the intro branch above runs again on every entry while the pass
            // is unfinished.
            data._isFirstInPass = true;
            _Pass6_chatService.PlayChat(data._chatstate);

        }
            
        

    }

    void PropInit(){
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Indexes by propId, so a button whose id lies outside _propBeginValue to
            // _propEndValue throws KeyNotFoundException.
            propButtonServices[i].init(data._propHandPicDic[propButtonServices[i].propId]);
        }

    }

    public override void pickupProp(int _propId,bool _isAddToPropColmn = false)
    {
        base.pickupProp(_propId, _isAddToPropColmn);
        // Adds only when requested and not already listed, so the list holds no duplicates; the
        // picked-up flag is set either way.
        if (_isAddToPropColmn && !data._propList.Contains(_propId))
        {
            data._propList.Add(_propId);
        }
        data._propHandPicDic[_propId] = true;
    }
    
    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // Removes one occurrence; nothing happens if the id is not listed.
        data._propList.Remove(_propId);
        
    }

    public override void saveRecordData(){
        base.saveRecordData();
        data.SaveRecordData();
    }
    protected override void setData(){
        base.setData();
        data._settings = DataService.instance.GetES3Settings();
        data._path = DataService.instance.GetFillPath(level);
        if (!ES3.FileExists(data._path, data._settings))
        {
            data.ResetData();
        }
        else
        {
            // _isrestdata forces a reset even when a save exists; the return skips ReadRecordData.
            if (_isrestdata)
            {
                data.ResetData();
                return ;
            }
            data.ReadRecordData();
        }
    }



    void MiniViewInit(){
        _WaterService.WaterInit();
        _ZhizhuService.ZhizhuInit();
        _LightService.JingziInit();
        _LazhuService.LazhuInit();
        _Pass_dsyService.init();
    }

    void MiniVieClose(){
        _TongjingService.CloseShow(false);
        _ShujiaService.CloseShow(true);
        _SuipianService.CloseShow(true);
        _GuiziService.CloseShow(true);
        _Jinhe1Service.CloseShow(true);
        _JixueTaiService.CloseShow(true);
        
    }

    public void Btn_Enter_Shujia(){
        _ShujiaService.OpenShow(null, false, true);
    }

    public void Btn_Enter_Guizi(){
        _GuiziService.OpenShow(null, false, true);
    }

    public void Btn_Enter_Jixue(){
        _JixueTaiService.OpenShow(null, false, true);
    }


    

    //--camrea

    public void  MoveCamrea(float _distence,float _time = 0.6f,bool _needclose = true){

        float startPos = mainPanel.transform.localPosition.x;
        // Tweens a local copy of x toward _distence and writes it to the panel on each update;
        // openDrag runs only when the tween completes.
        DOTween.To(() => startPos, (x) => startPos = x, _distence, _time)
        .OnUpdate(() =>{
            mainPanel.transform.localPosition = new Vector3(startPos, 0);
            mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
        })
        .OnComplete(() =>{
            openDrag();
        });
    }



    public void PlayZroeChat(){
    }

    public void ShowFireTool(){
        _firetool.SetActive(data._is_tongjingjiemiOver);
    }

    

    

    
}
