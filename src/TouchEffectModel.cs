/*
 * Plays one pooled touch ripple on quanSprite. It starts at half scale and transparent, spends
 * 0.05s growing to full scale while becoming opaque, then 0.3s shrinking to 0.6 with an InBack
 * ease while fading out over 0.2s. After that it returns itself to touchEffectModelPool. init
 * holds all the setup and has to be called after taking the object from the pool.
 */
using UnityEngine;
using DG.Tweening;

public class TouchEffectModel : MonoBehaviour 
{
	public UISprite quanSprite;

    /// <summary>
    /// Animated value that DOTween drives; setAlpha copies it onto quanSprite on every update.
    /// </summary>
    private float alpha = 0;

    private DG.Tweening.Sequence seq;
    public void init()
    {
        this.alpha = 0;
        this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        this.quanSprite.alpha = alpha;

        // A sequence still running from an earlier use is killed with completion before the new
        // one is built.
        if(this.seq != null)
        {
            this.seq.Kill(true);
        }
        this.seq = DG.Tweening.DOTween.Sequence();

        DG.Tweening.Tween valueTween = DG.Tweening.DOTween.To(() => { return alpha; }, x => alpha = x, 1, 0.05f);
        this.seq.Append(valueTween.OnUpdate(setAlpha));
        this.seq.Join(this.transform.DOScale(new Vector3(1, 1, 1), 0.05f));
        // Appended after the 0.05s grow. The joined fade starts together with it, so the whole
        // effect lasts about 0.35s.
        this.seq.Append(this.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.3f).SetEase(DG.Tweening.Ease.InBack));
        DG.Tweening.Tween valueTween2 = DG.Tweening.DOTween.To(() => { return alpha; }, x => alpha = x, 0, 0.2f);
        this.seq.Join(valueTween2.OnUpdate(setAlpha));
        this.seq.OnComplete(()=> { this.overAnimation(); });
    }

    private void setAlpha()
    {
        this.quanSprite.alpha = alpha;
    }
    private void overAnimation()
    {
        ObjPoolService.instance.touchEffectModelPool.wDestroy(this, 0f);
    }
}
