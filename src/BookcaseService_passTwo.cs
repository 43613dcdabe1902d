/*
 * Drives the bookcase window. On open it reads PassTwoData from PassTwoService and restores the
 * lock, books, key button, prop buttons and drawers from it. Button handlers toggle paired
 * GameObjects for the two books and for the upper or lower part. Finish events write drawer and
 * key state back into the data. A successful key use fades the key sprite and then opens the third
 * drawer. The lock button hands control to the suipian puzzle view and closes this window.
 */
using DG.Tweening;
using UnityEngine;


public class BookcaseService_passTwo : ViewWindowService {

    [Header("Private")]
    public GameObject upPartObj;
    public GameObject downPartObj;
    [SerializeField] GameObject liyiBookObj_normal;
    [SerializeField] GameObject liyiBookObj_naqi;
    [SerializeField] GameObject liyiBookObj_close;
    [SerializeField] GameObject liyiBookObj_open;
    [SerializeField] GameObject qinpuBookObj_normal;
    [SerializeField] GameObject qinpuBookObj_naqi;
    [SerializeField] GameObject qinpuBookObj_open;
    [SerializeField] GameObject qinpuBookObj_close;
    [SerializeField] GameObject lockKeyObj;
    [SerializeField] UISprite keySprite;

    public DrawerModel[] drawerModels;
    public PropButtonService[] propBtServices;
    public PropUseButtonService propUseKeyBtService;

    public Vector3 liyiBookPos_up;
    public Vector3 liyiBookPos_down;


    PassTwoData data;

    protected override void OpenInit() {
        base.OpenInit();
        data = PassTwoService.instance.data;
        // The key sprite starts hidden and only becomes visible during the success fade.
        keySprite.alpha = 0;

        showSuipianLock();

        showNormalBook_liyi(false);
        showNormalBook_qinpu(false);

        // The init argument is 1 when the bookcase key was already used, otherwise 0.
        propUseKeyBtService.init(data.isUseBookcaseKey ? 1 : 0);

        for (int i = 0; i < propBtServices.Length; i++) {
            propBtServices[i].init(data.propHadPickupDic[propBtServices[i].propId]);
        }

        // Drawer i is restored from isOpenGuiziArr[i], so the array needs at least
        // drawerModels.Length entries.
        for (int i = 0; i < drawerModels.Length; i++) {
            drawerModels[i].init(data.isOpenGuiziArr[i]);
        }
    }

    public void setShowPart(bool _isUpperPart) {
        upPartObj.SetActive(_isUpperPart);
        downPartObj.SetActive(!_isUpperPart);
        // Only the normal liyi book is moved between parts, and its position follows whichever
        // part is visible.
        liyiBookObj_normal.transform.localPosition = _isUpperPart ? liyiBookPos_up : liyiBookPos_down;
    }

    public void finishEvent_openDrawer(int _drawerId) {
        // Copies the drawer's own isOpen flag instead of assuming it opened, so a closed drawer is
        // saved as closed too.
        data.isOpenGuiziArr[_drawerId] = drawerModels[_drawerId].isOpen;
    }

    public void buttonClick_naqiLiyiBook() {
        showNormalBook_liyi(true);
        showPickupBook_liyi(false);
    }
    public void buttonClick_putdownLiyiBook() {
        showNormalBook_liyi(false);
    }

    public void buttonClick_openLiyiBook() {
        showPickupBook_liyi(true);
    }
    public void buttonClick_closeLiyiBook() {
        showPickupBook_liyi(false);
    }

    public void buttonClick_naqiQinpuBook() {
        showNormalBook_qinpu(true);
        showPickupBook_qinpu(false);
    }
    public void buttonClick_putdownQinpuBook() {
        showNormalBook_qinpu(false);
    }

    public void buttonClick_openQinpuBook() {
        showPickupBook_qinpu(true);
    }
    public void buttonClick_closeQinpuBook() {
        showPickupBook_qinpu(false);
    }

    public void buttonClick_lockKey() {
        // The puzzle view is opened with this window passed in, and only then does this window
        // close.
        PassTwoService.instance.getSuipianPuzzleService().OpenShow(this, false, true);
        CloseShowReturnBt();
    }

    public void finishEvent_failureUseKey() {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_isLocked, true, 1f);
        // Prop id 205 gets its own note text, and any other prop gets the locked note.
        if (propUseKeyBtService.curUsePropId == 205) {
            GuidanceNotesService.instance.play("好像不是这把钥匙", true);
        } else {
            GuidanceNotesService.instance.play("被锁上了", true);
        }
    }

    public void finishEvent_successUseKey() {
        data.isUseBookcaseKey = true;

        // DOTween drives the local alphaValue from 1 to 0 over 0.2 s after a 0.3 s delay and
        // copies it into the sprite on each update. The third drawer opens only after the fade
        // completes.
        float alphaValue = 1f;
        keySprite.alpha = alphaValue;
        DOTween.To(() => alphaValue, x => alphaValue = x, 0, 0.2f).SetDelay(0.3f).OnUpdate(()=> {
            keySprite.alpha = alphaValue;
        }).OnComplete(autoOpenGuizi3);
    }

    public void autoOpenGuizi1() {
        // Opens the first drawer, then refreshes the lock, which stays hidden once
        // isGameOver_suipian is set.
        drawerModels[0].buttonClick_open();

        showSuipianLock();
    }

    public void autoOpenGuizi3() {
        drawerModels[2].buttonClick_open();
    }

    void showSuipianLock() {
        // The lock object is visible only while the suipian game is unfinished.
        lockKeyObj.SetActive(!data.isGameOver_suipian);
    }

    /// <summary>
    /// The normal and naqi objects are mutually exclusive, so exactly one of them shows for a given
    /// flag.
    /// </summary>
    void showNormalBook_liyi(bool isPickup) {
        liyiBookObj_naqi.SetActive(isPickup);
        liyiBookObj_normal.SetActive(!isPickup);
    }
    void showPickupBook_liyi(bool isOpen) {
        liyiBookObj_close.SetActive(!isOpen);
        liyiBookObj_open.SetActive(isOpen);
    }

    void showNormalBook_qinpu(bool isPickup) {
        qinpuBookObj_naqi.SetActive(isPickup);
        qinpuBookObj_normal.SetActive(!isPickup);
    }
    void showPickupBook_qinpu(bool isOpen) {
        qinpuBookObj_close.SetActive(!isOpen);
        qinpuBookObj_open.SetActive(isOpen);
    }

}
