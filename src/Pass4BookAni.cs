/*
 * Slide-in animation for the book: Bron resets it to unit scale at _startPos, PlayShow eases it to
 * _endX over 0.6 s, and its button opens the GuiziBook window.
 */
using DG.Tweening;
using UnityEngine;

public class Pass4BookAni : ItemsAni
{
    public override void Bron()
    {
        transform.localScale = Vector3.one;
        transform.localPosition = _startPos;
    }

    public override void PlayShow()
    {
        _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {
            Bron();
        });
        _seq.Append(transform.DOLocalMoveX(_endX,0.6f).SetEase(Ease.OutBack));
    }
    public void Btn_Enter_GuiziBook()
    {
        Pass4Service.instance.pass4GuiziBookService.OpenShow(null, false, true);
    }
}
