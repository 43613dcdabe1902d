/*
 * Slide-in animation for the letter: PlayShow first resets the object to _startPos and its content
 * to the local origin, then eases X to _endX over 1.2 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class LetterAni : ItemsAni
{   public GameObject _lettercontent;
    public override void Bron()
    {
        transform.localPosition=_startPos;
        _lettercontent.transform.localPosition = Vector3.zero;
    }

    public override void PlayShow()
    {
        _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {
            Bron();
        });
        _seq.Append(transform.DOLocalMoveX(_endX, 1.2f).SetEase(Ease.InOutBack));
    }


}
