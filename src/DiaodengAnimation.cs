/*
 * Swings the object once per click, with clicks queued up to maxPlayCount. Each swing is a 0.2 s
 * turn to 1 degree on z, then a 1 s return that starts after a 0.2 s delay. When a swing ends it
 * starts the next queued one.
 */
using UnityEngine;
using DG.Tweening;

public class DiaodengAnimation : MonoBehaviour {

    public int maxPlayCount=2;
    public AnimationCurve beginAnimationCurve;
    public AnimationCurve endAnimationCurrve;
    private int shengyuCount;
    private bool isPlaying;

    void Start() {
        isPlaying = false;
        shengyuCount = 0;
    }

    public void buttonClick_click() {
        // The cap includes the swing already running. With maxPlayCount 2, three fast clicks give
        // two swings, and the third click adds nothing.
        if (shengyuCount < maxPlayCount) {
            shengyuCount++;
        }
        checkShengyuCount();
    }

    private void checkShengyuCount() {
        if (shengyuCount > 0) {
            playAnimation();
        }
    }

    private void playAnimation() {
        // A running swing calls checkShengyuCount itself when it ends, so a click during it only
        // raises the count.
        if (isPlaying) {
            return;
        }
		transform.localEulerAngles=new Vector3(0,0,0);
        transform.DOLocalRotate(new Vector3(0, 0, 1), 0.2f)
        .SetEase(beginAnimationCurve)
         .OnPlay(() =>
       {
       		isPlaying=true;
      	    
      });

      transform.DOLocalRotate(new Vector3(0,0,0), 1)
      .SetEase(endAnimationCurrve).SetDelay(0.2f)
      .OnComplete(()=>{
      	isPlaying=false;
      	shengyuCount--;

      	checkShengyuCount();
      });
        
    }

}
