/*
 * Lid animation. PlayShow resets to _startPos at full opacity, moves vertically to _endY over
 * 0.6s, then to _endPos over 0.6s, and invokes the callback. MovetoEnd jumps straight to _endPos
 * without animating.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
public class Pass11Hezi2GaiZiAni : ItemsAni
{
    public override void Bron()
    {
        this.transform.localPosition = _startPos;
        this.transform.localScale = Vector3.one;
		GetComponent<UITexture>().alpha=1;
    }
    public override void PlayShow(UnityEngine.Events.UnityAction _actionA)
    {
        _seq = DOTween.Sequence();
        _seq.AppendCallback(()=>{
            Bron();
        });
        _seq.Append(this.transform.DOLocalMoveY(_endY, 0.6f));
        _seq.Append(this.transform.DOLocalMove(_endPos, 0.6f));
        _seq.OnComplete(()=>{
            _actionA.Invoke();
        });
    }
    public void MovetoEnd()
    {
        this.transform.localPosition = _endPos;
    }
}
