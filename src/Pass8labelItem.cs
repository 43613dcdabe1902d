/*
 * Floating text that replays each time it is enabled. After delay seconds it shows a random entry
 * of strs, restarts the alpha fade-in, then grows from half to full size over 3 seconds and hides
 * the label.
 */
using DG.Tweening;
using UnityEngine;


public class Pass8labelItem:MonoBehaviour     
{
    public UILabel label;
    public TweenAlpha alpha;
    public string[] strs;
    public float delay;
    Vector3 point;

    Sequence seq;

    public void AnimaPlay()
    {
        // The position is reset before the Y tween is built, so that tween's target is the same
        // height and it only holds the label in place while scaling.
        transform.localPosition = point;
        if (seq != null)
        {
            seq.Kill();
        }
        seq = DOTween.Sequence();
        seq.AppendCallback(delegate {
            label.text = strs[UnityEngine.Random.Range(0, strs.Length)];
            alpha.ResetToBeginning();
            alpha.PlayForward();
            transform.localScale = Vector3.one * 0.5f;
            label.enabled = true;
        });
        seq.Append(transform.DOLocalMoveY(transform.localPosition.y, 3));
        seq.Join(transform.DOScale(1, 3));
        seq.AppendCallback(delegate {
            label.enabled = false;
        });
        seq.SetDelay(delay);
    }

    void Awake()
    {
        // Awake runs before the first OnEnable, so every replay starts from the position set in
        // the editor.
        point = transform.localPosition;
    }

    private void OnEnable()
    {
        AnimaPlay();
    }
}
