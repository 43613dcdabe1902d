/*
 * Shows a floating text bubble. init sets the text, grows the bubble from zero scale in 0.3 s
 * while it drifts 400 to 449 units up over 4 s, then gives it back to the object pool.
 */
using UnityEngine;
using DG.Tweening;

public class QinqipaoModel : MonoBehaviour {

    public UILabel label;

    private Sequence seq;

    public void init(string _content) {
        // Int Random.Range excludes the upper bound, so the start x is -20 to 19 and the target x
        // is -200 to 199.
        transform.localPosition = new Vector3(Random.Range(-20,20),0,0);
        
        transform.localScale = new Vector3(0, 0, 0);


        label.text = _content;

        float x = Random.Range(-200,200);
        float y = Random.Range(400, 450);

        if (seq != null) {
            seq.Kill(false);
        }

        seq = DOTween.Sequence();
        seq.Append(transform.DOLocalMove(new Vector3(x, y, 0), 4).SetEase(Ease.OutCubic));
		seq.Join(transform.DOScale(Vector3.one,0.3f).SetEase(Ease.OutCubic));
		seq.OnComplete(overAnimation);

    }

    private void overAnimation() {
        ObjPoolService.instance.qinqipaoModelPool.wDestroy(this, 0);
    }


}
