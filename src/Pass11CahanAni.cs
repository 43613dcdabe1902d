/*
 * Plays a shaking animation. It resets to _startPos and shows the object, then moves between
 * _startPos and _endPos five times, 0.35s each, ending at _endPos. Finally it rises to _endY while
 * fading out over 0.5s, then invokes the callback.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
public class Pass11CahanAni : ItemsAni
{
    public override void Bron()
    {
        this.transform.localPosition = _startPos;
        this.transform.localScale = Vector3.one;
		// Bron leaves the object hidden at full alpha. PlayShow activates it only after this
		// reset, so each play starts from the same pose.
		this.gameObject.SetActive(false);
        this.GetComponent<UISprite>().alpha=1;
    }
    /// <summary>
    /// 左右抖动
    /// </summary>
    public override void PlayShow(UnityEngine.Events.UnityAction _actionA)
    {
        _seq = DOTween.Sequence();
        _seq.AppendCallback(()=>{
            Bron();
            this.gameObject.SetActive(true);
        });
        _seq.Append(this.transform.DOLocalMove(_endPos, 0.35f));
        _seq.Append(this.transform.DOLocalMove(_startPos, 0.35f));
        _seq.Append(this.transform.DOLocalMove(_endPos, 0.35f));
        _seq.Append(this.transform.DOLocalMove(_startPos, 0.35f));
        _seq.Append(this.transform.DOLocalMove(_endPos, 0.35f));
        
        _seq.Append(this.transform.DOLocalMoveY(_endY, 0.5f));
        _seq.Join(DOTween.To(()=>GetComponent<UISprite>().alpha, xx=>GetComponent<UISprite>().alpha=xx, 0, 0.5f));
        _seq.OnComplete(()=>{
            _actionA.Invoke();
        });
    }
    
    
}
