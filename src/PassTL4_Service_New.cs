/*
 * Singleton level controller that owns the saved data and this level's sub-services. setData
 * chooses the save path and either resets or loads the data. init then restores the inventory and
 * camera, sets the prop buttons from the picked-up flags, closes every mini window and
 * reinitialises dialogue, NPCs and other services. Prop pickup and use keep data._propList and the
 * picked-up map in step with the base class. MoveCamrea pans mainPanel by tweening its x and
 * mirroring that value into the clip offset.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class PassTL4_Service_New : PassManageService
{
    public static PassTL4_Service_New instance;
    [Space(50)]
    public PassTL4_Data_New data;
    public bool _isrestdata;

    [Space(50)]
    public PassTL4_NpcControl _PassTL4_NpcControl;
    public PassTL4_ChatService _PassTL4_ChatService;
    public PassTL4_ZhuLinService _PassTL4_ZhuLinService;
    public PassTL4_TaoshuService _PassTL4_TaoshuService;
    public PassTL4_HoushanService _PassTL4_HouShanService;
    public PassTL4_JFRService _PassTL4_JFRService;
    public PassTL4_FingerService _PassTL4_FingerService;
    public PassTL4_KanzhuziService _PassTL4_kanzhuziService;
    public PassTL4_ZhuoZiService _PassTL4_zhuoziService;

    [Space(50)]
    public Btn_Shifa _Shifa;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public override void init()
    {
        // Stops coroutines left from a previous run before the state is rebuilt.
        StopAllCoroutines();
        base.init();

        InventoryManager.instance.ReadOwnInventoryInData(data._propList);
        CameraManagerService.instance.initState();

        PropInit();

        // Mini windows are closed before MiniViewInit, so dialogue and NPCs are set up with no
        // mini window open.
        MiniGameClose();
        MiniViewInit();
    }

    public override void openPass()
    {
        base.openPass();
        // The flag is cleared before the intro is shown, so the intro appears once; this only
        // persists once the data is saved.
        if (data._isFirstInPass)
        {
            data._isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass21");
        }
    }

    private void PropInit()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            propButtonServices[i].init(data._propHandPicDic[propButtonServices[i].propId]);
        }
    }

    public override void pickupProp(int _propId, bool _isAddToPropColmn = false)
    {
        base.pickupProp(_propId, _isAddToPropColmn);
        // The prop is added only when requested and not already present, so the list holds no
        // duplicates. The picked-up flag is set in every case.
        if (_isAddToPropColmn && !data._propList.Contains(_propId))
        {
            data._propList.Add(_propId);
        }
        // Assigning through the indexer also adds an id outside the reset range instead of
        // throwing.
        data._propHandPicDic[_propId] = true;
    }

    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        // List.Remove drops only the first occurrence and ignores ids that are absent.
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
        // A missing save file means a fresh start, and ResetData also writes the file.
        if (!ES3.FileExists(data._path, data._settings))
        {
            data.ResetData();
        }
        else
        {
            data.ReadRecordData();
        }
    }
    public EndingWindow _window;
    private void MiniViewInit()
    {
        _window.Close();
        OverInit();
        // Init1 clears the dialogue without playing it, and NpcControl.Init then resumes the chat
        // for the saved state.
        _PassTL4_ChatService.Init1();
        _PassTL4_NpcControl.Init();
        _PassTL4_JFRService.Init();
        _PassTL4_kanzhuziService.PropInit();
    }

    private void MiniGameClose()
    {
        _PassTL4_ZhuLinService.CloseShow();
        _PassTL4_TaoshuService.CloseShow();
        _PassTL4_HouShanService.CloseShow();
        _PassTL4_FingerService.CloseShow();
        _PassTL4_kanzhuziService.CloseShow();
        _PassTL4_zhuoziService.CloseShow();
    }

    public void Btn_EnterZL()
    {
        _PassTL4_ZhuLinService.OpenShow(null, false, true);
    }

    public void Btn_EnterTS()
    {
        _PassTL4_TaoshuService.OpenShow(null, false, true);
    }

    public void Btn_EnterHS()
    {
        _PassTL4_HouShanService.OpenShow(null, false, true);
    }

    public void Btn_EnterFinger()
    {
        // The finger window, like the table window below, opens only once the dialogue has reached
        // state 4.
        if (data._npcchagestate == 4)
        {
            _PassTL4_FingerService.OpenShow(null, false, true);
        }
    }

    public void Btn_EnterKZZ()
    {
        _PassTL4_kanzhuziService.OpenShow(null, false, true);
    }

    public void Btn_EnterZZ()
    {
        if (data._npcchagestate == 4)
        {
            _PassTL4_zhuoziService.OpenShow(null, false, true);
        }
    }

    public void MoveCamrea(float _distence, bool _needclose = true)
    {
        // Dialogue camera moves pass false here, which keeps the open windows in place.
        if (_needclose)
        {
            MiniGameClose();
        }
        // The tween moves a local copy of x rather than the transform. OnUpdate writes it back
        // each frame with y forced to 0, and sets clipOffset to the negated x so the clipped
        // content follows. For example, moving to 480 gives a clipOffset.x of -480.
        float x = mainPanel.transform.localPosition.x;
        DOTween.To(() => { return x; },
                (xx) => { x = xx; },
                _distence, 0.6f).OnUpdate(() => {
                    mainPanel.transform.localPosition = new Vector3(x, 0);
                    mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
                });
    }

    public void OverInit()
    {
        // If a container was already chosen, the ending window is replayed on load.
        if (data._is_choose_OneRongqi)
        {
            _window.Play(2, null);
        }

    }

    public void ShifaInit()
    {

    }

    public void SetManpos(float aa)
    {
        // Same placement as MoveCamrea, but applied at once with no tween.
        mainPanel.transform.localPosition = new Vector3(aa,0);
        mainPanel.clipOffset = new Vector2(-mainPanel.transform.localPosition.x, 0);
    }


}
