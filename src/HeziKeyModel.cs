/*
 * Animates a key into a box. init shows the key either finished at targetPos_e or hidden and
 * staged. finishEvent_successUseProp plays the move-in sequence, and when it ends it calls useKey
 * with index on the box service.
 */
using UnityEngine;
using DG.Tweening;

public class HeziKeyModel : MonoBehaviour {

    public GameObject endShowObj;
    public GameObject moveShowObj;

    public float duration_m=0.2f;
    public float duration_e=0.1f;

    public int index;
    public Vector3 originalPos_m;
    public Vector3 targetPos_m;
    public Vector3 targetPos_e;

    private PearlHaipinBoxService pearlHaipinBoxService;

    public void init(bool _isComplete,PearlHaipinBoxService _pearHaipinBoxService) {
        pearlHaipinBoxService = _pearHaipinBoxService;
        if (_isComplete) {
            
            endShowObj.SetActive(true);
            endShowObj.transform.localPosition=targetPos_e;
            moveShowObj.SetActive(false);
        } else {
            endShowObj.SetActive(false);
            // Staged 2 units below targetPos_m, where it takes over from moveShowObj. The second
            // tween carries it from here to targetPos_e.
            endShowObj.transform.localPosition =(targetPos_m-new Vector3(0,2,0));
            moveShowObj.SetActive(false);
            moveShowObj.transform.localPosition = originalPos_m;
        }
    }

	//成功使用道具
	public void finishEvent_successUseProp(){
		moveShowObj.SetActive(true);
		if(seq!=null){
			// Kill(false) stops the earlier sequence without running its OnComplete, so only the
			// newest sequence calls useKey.
			seq.Kill(false);
		}
		seq=DOTween.Sequence();
		// moveShowObj reaches targetPos_m first, then swaps visibility with endShowObj, and only
		// then does endShowObj move.
		seq.Append(moveShowObj.transform.DOLocalMove(targetPos_m,duration_m).SetDelay(0.5f).OnComplete(completeMoveShowObj));
		seq.Append(endShowObj.transform.DOLocalMove(targetPos_e,duration_e));
		seq.OnComplete(overAnimation);
	}

	private void completeMoveShowObj(){
		endShowObj.SetActive(true);
		moveShowObj.SetActive(false);
	}

	private void overAnimation(){
		pearlHaipinBoxService.useKey(index);
	}

	private DG.Tweening.Sequence seq;

}
