/*
 * Plays a one-shot success effect. It shows mainObj, restarts both rotation tweens, waits one
 * second, then fades the two glow textures out and can also pulse the backing sprite. The alphas
 * live in local floats: DOTween drives them, and each OnUpdate copies them onto the widgets.
 * checkEvent notifies the stored OverEventService partway through, and the end of the sequence
 * hides mainObj again.
 */
using UnityEngine;
using DG.Tweening;

public class SuccessEffectService : MonoBehaviour
{
    public GameObject mainObj;
    public TweenRotation guangEffect1_TwR;
    public TweenRotation guaneEffect2_TwR;
    public UITexture guang1_Texture;
    public UITexture guang2_Texture;
    public UISprite heidiSprite;

    /// <summary>
    /// Stored so that checkEvent can reach it later in the sequence; it may be null, and checkEvent
    /// then does nothing.
    /// </summary>
    private OverEventService overEventService;
    private Sequence seq;

    /// <summary>
    /// 打开显示
    /// </summary>
    public void openShow(OverEventService _event, bool _isHadHedi = false)
    {
        this.overEventService = _event;

        mainObj.SetActive(true);
        // Alphas are reset before the sequence is built, so a replay starts with the backing
        // sprite hidden and both glows fully visible.
        this.setAlpha_H(0);
        this.setAlpha_G(1);
        this.guangEffect1_TwR.ResetToBeginning();
        this.guangEffect1_TwR.PlayForward();
        this.guaneEffect2_TwR.ResetToBeginning();
        this.guaneEffect2_TwR.PlayForward();
        float curAlpha_h = 0, curAlpha_g = 1;

        // Kill(false) drops the running sequence without firing its OnComplete, so the old run
        // does not hide the freshly shown mainObj.
        if (this.seq != null)
        {
            this.seq.Kill(false);
        }

        this.seq = DOTween.Sequence();
        this.seq.AppendInterval(1);

        // Timeline with the backing sprite: a 1s wait, then the 1s glow fade runs together with a
        // 0.2s rise of the backing sprite to 0.5. checkEvent fires when that rise ends, at about
        // 1.2s. The drop back to 0 is appended after the longer joined fade, so it runs from 2.0s
        // to 2.2s.
        if (_isHadHedi)
        {
            Tween valueTween = DOTween.To(() => { return curAlpha_g; }, x => curAlpha_g = x, 0, 1);
            this.seq.Append(valueTween.OnUpdate(() => { this.setAlpha_G(curAlpha_g); }));

            Tween valueTween2 = DOTween.To(() => { return curAlpha_h; }, x => curAlpha_h = x, 0.5f, 0.2f).SetEase(Ease.OutQuart);
            this.seq.Join(valueTween2.OnUpdate(() => { this.setAlpha_H(curAlpha_h); }).OnComplete(() => { this.checkEvent(); }));

            Tween valueTween3 = DOTween.To(() => { return curAlpha_h; }, x => curAlpha_h = x, 0, 0.2f).SetEase(Ease.InQuart);
            this.seq.Append(valueTween3.OnUpdate(() => { this.setAlpha_H(curAlpha_h); }));
        }
        else
        {
            // Without the backing sprite, checkEvent fires as the glow fade ends, at about 2.0s.
            Tween valueTween = DOTween.To(() => { return curAlpha_g; }, x => curAlpha_g = x, 0, 1);
            this.seq.Append(valueTween.OnUpdate(() => { this.setAlpha_G(curAlpha_g); }).OnComplete(() => { this.checkEvent(); }));
        }

        // The only cleanup is hiding mainObj; the rotation tweens are not stopped here.
        this.seq.OnComplete(delegate ()
        {
            this.overAnimation();
        });
    }

    private void checkEvent()
    {
        if(this.overEventService != null)
        {
            this.overEventService.setBeginOverForTime(-1);
        }
    }

    private void setAlpha_G(float _value)
    {
        this.guang1_Texture.alpha = _value;
        this.guang2_Texture.alpha = _value;
    }

    private void setAlpha_H(float _value)
    {
        this.heidiSprite.alpha = _value;
    }

    private void overAnimation()
    {
        this.mainObj.SetActive(false);
    }
}
