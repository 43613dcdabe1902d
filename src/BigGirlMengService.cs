/*
 * Shows either the mokuai object or the button into the card game, and never both, depending on
 * whether that game is over in the shared data. The button starts a loading transition carrying an
 * event. changeView_enterKpGame then opens the card game, passing this window, and closes this
 * one.
 */
using DG.Tweening;
using UnityEngine;

public class BigGirlMengService : ViewWindowService {
    [Header("private")]
    public PropButtonService propMokBtService;
    public GameObject mokuaiObj;
    public GameObject enterGirlBtObj;
    public OverEventService pressToKpGameEvent;
    private PassTwoData data;
    protected override void OpenInit() {
        base.OpenInit();
        data = PassTwoService.instance.data;
        propMokBtService.init(data.propHadPickupDic[propMokBtService.propId]);
        mokuaiObj.SetActive(data.isGameOver_kapai);
        enterGirlBtObj.SetActive(!data.isGameOver_kapai);
    }

    public void buttonClick_enterKpGame() {
        LoadingService.instance.playLoading(pressToKpGameEvent);
    }

    public void changeView_enterKpGame() {
        PassTwoService.instance.getKapaiGameService().OpenShow(this, false);
        CloseShow();
    }

    public void overEvent_pickUpMokuai() {
        Debug.Log("6666666666666666666");
        // Picking up the mokuai marks the dream stage over in PassTwoService.
        PassTwoService.instance.setGameOverMengjing();
    }
}
