/*
 * Drives a desk view that shows one of three states: a prop-use panel (-1), the doll view (1) or
 * the huixin view (2). OpenInit reads the shared PassTwoData and restores the last stored state,
 * but forces huixin once the tanqin game is over. A successful prop use moves the desk to the doll
 * view. A finished doll report moves it to huixin.
 */
using DG.Tweening;
using UnityEngine;

public class BigDeskService_passTwo : ViewWindowService {
  
    [Header("Private")]
    public DollService dollService;
    public HuixinService huixinService;
    public PropButtonService propHzKey3VtService;
    public GameObject usePropObj;
    public PropUseButtonService usePropBtService;
    private PassTwoData data;
    const int showDoll = 1;
    const int showHuixin = 2;
    protected override void OpenInit() {
        base.OpenInit();
        data = PassTwoService.instance.data;
        propHzKey3VtService.init(data.propHadPickupDic[propHzKey3VtService.propId]);
        
        if (data.isGameOver_tanqin) {
            setShowDesk(showHuixin);
        } else {
            setShowDesk(data.curShowId_bigDesk);
        }
    }

    public void finishEvent_SuccessUseProp() {
        setShowDesk(showDoll);
    }
    private void setShowDesk(int _curId) {
        // The id is written to the shared data first, so the next OpenInit reopens the same state.
        // An id other than -1, 1 or 2 is stored but changes no object.
        data.curShowId_bigDesk = _curId;
        if (_curId == -1) {
            // In the -1 state the use button is reset with 0 and both sub-views are closed.
            usePropBtService.init(0);
            usePropObj.SetActive(true);
            dollService.closeShow();
            huixinService.closeShow();
        } else if (_curId == showDoll) {
            usePropObj.SetActive(false);
            huixinService.closeShow();
            dollService.init(data);
        } else if (_curId == showHuixin) {
            usePropObj.SetActive(false);
            dollService.closeShow();
            huixinService.init(data);
        }
    }

    public void sureDollState(bool _isGameOver) {
        SetPress();
        if (_isGameOver) {
            // A finished doll puzzle moves the desk on to showing the letter.
            setShowDesk(showHuixin);
        }
    }
}
