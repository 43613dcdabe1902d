/*
 * Shows one card, reports clicks on it and lowers it again. init makes the card visible, sets its
 * sprite and tilt and puts it back down; a click raises it and passes index and the running
 * clickCount to kapaiService; resetKapai lowers it and zeroes the count.
 */
using UnityEngine;
using DG.Tweening;

public class AnimalPaiModel : MonoBehaviour {
    public GameObject mainObj;
    public BiggirlKpGameService kapaiService;
    public GameObject moveObj;
    public GameObject rotationObj;
    public UIButton button;
    public UISprite sprite;

    private int index;
    private int clickCount;

    public void init(int _index,string _spriteName,Vector3 _rV) {
        mainObj.SetActive(true);
        index = _index;
        sprite.spriteName = _spriteName;
        rotationObj.transform.localEulerAngles = _rV;
        moveObj.transform.localPosition = new Vector3(0,0,0);
        clickCount = 0;
        button.enabled = true;
    }


    public void buttonClick_kapai() {

        // Counts clicks since the last init or resetKapai, so a second click on a raised card
        // reports 2. The raise tween always ends at local y 20, so a repeat click leaves the card
        // in place.
        clickCount++;

        moveObj.transform.DOLocalMoveY(20, 0.2f);

        kapaiService.setNowChoseKp(index,clickCount);
    }

    public void resetKapai() {
        clickCount = 0;
        moveObj.transform.DOLocalMoveY(0, 0.2f);
    }

    public void closeShow() { 
        mainObj.SetActive(false);
    }


}
