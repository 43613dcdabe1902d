/*
 * Switches a set of bed-light alpha tweens on and off. Start forces the off state, and each button
 * click flips the flag and applies the new state.
 */
using DG.Tweening;
using UnityEngine;


public class BedLidengService : MonoBehaviour {
    public TweenAlpha[] bedLightTwAs;
    private bool isLiang_bedLight;

    void Start () {
        isLiang_bedLight = false;
        setBedLightShow();
    }
	
    public void buttonClick_begLight() {
        isLiang_bedLight = !isLiang_bedLight;
        setBedLightShow();
    }
    private void setBedLightShow() {
        if (isLiang_bedLight) {
            for (int i = 0; i < bedLightTwAs.Length;i++ ) {
                bedLightTwAs[i].gameObject.SetActive(true);
                // Resetting before PlayForward makes the fade start over each time the light is
                // switched on.
                bedLightTwAs[i].ResetToBeginning();
                bedLightTwAs[i].PlayForward();
        
            }
        } else {
            for (int i = 0; i < bedLightTwAs.Length; i++) {
                bedLightTwAs[i].gameObject.SetActive(false);
            }
        }
    }
}
