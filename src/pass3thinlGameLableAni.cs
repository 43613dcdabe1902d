/*
 * Animates a label that slides from _startPos to the local origin while fading in, and slides out
 * to _endPos while fading out. Bron resets it hidden at the start position.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class pass3thinlGameLableAni : ItemsAni
{
   public UILabel _lable;

    public override void Bron()
    {
        transform.localPosition = _startPos;
        _lable.alpha = 0;
        gameObject.SetActive(false);
    }

    public override void PlayShow(UnityAction _actionA)
    {
        _seq = DOTween.Sequence();
        // The reset runs as the sequence's first step, so every showing starts from _startPos at
        // zero alpha.
        _seq.AppendCallback(() => {
            Bron();
            gameObject.SetActive(true);
        });
        _seq.Append(transform.DOLocalMove(Vector3.zero, 1).SetEase(Ease.InBack));
        _seq.Join(DOTween.To(() => _lable.alpha, (xx) => { _lable.alpha = xx; }, 1, 1));
        // The callback may be null; it runs only after both the move and the fade finish.
        _seq.OnComplete(() => { if (_actionA != null) _actionA(); });
    }

    public override void OverPlayshow()
    {
        _seq_overPlay = DOTween.Sequence();
        _seq_overPlay.Append(transform.DOLocalMove(_endPos, 1).SetEase(Ease.InBack));
        _seq_overPlay.Join(DOTween.To(() => _lable.alpha, (xx) => { _lable.alpha = xx; }, 0, 1));
        _seq_overPlay.OnComplete(() => {
            Bron();
        });
    }
}
