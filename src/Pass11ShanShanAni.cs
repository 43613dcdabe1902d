/*
 * Swing animation. Bron resets the object to _startPos, tilted to -20 degrees, hidden and opaque.
 * PlayShow reactivates it and swings between _officeZ and -20 twice at 0.3s per swing. It then
 * rises to _endY while fading over 0.5s and calls the callback.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
public class Pass11ShanShanAni : ItemsAni
{
    public override void Bron()
    {
        this.transform.localPosition = _startPos;
        this.transform.localScale = Vector3.one;
		// -20 is the same rest angle that PlayShow swings back to, so every play starts and
		// returns through this pose.
		this.transform.localEulerAngles=new Vector3(0,0,-20);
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
        _seq.Append(this.transform.DOLocalRotate(new Vector3(0,0,_officeZ),0.3f));
		_seq.Append(this.transform.DOLocalRotate(new Vector3(0,0,-20),0.3f));
		_seq.Append(this.transform.DOLocalRotate(new Vector3(0,0,_officeZ),0.3f));
		_seq.Append(this.transform.DOLocalRotate(new Vector3(0,0,-20),0.3f));
        
        
        _seq.Append(this.transform.DOLocalMoveY(_endY, 0.5f));
        _seq.Join(DOTween.To(()=>GetComponent<UISprite>().alpha, xx=>GetComponent<UISprite>().alpha=xx, 0, 0.5f));
        _seq.OnComplete(()=>{
            _actionA.Invoke();
        });
    }
    
    
}
