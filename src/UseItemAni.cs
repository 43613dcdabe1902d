/*
 * Plays a one-shot use-item animation. The object is reset to _StartPos at full scale and hidden,
 * then shown; after _Delytime it either shrinks to zero or moves to _EndPos over _anitime, and
 * then the optional action runs. With the defaults, the action fires 0.45 s after PlayShow.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class UseItemAni : MonoBehaviour
{
    public Vector3 _StartPos;
    public Vector3 _EndPos;
    /// <summary>
    /// 动画类型：
    /// 缩小
    /// 移动
    /// </summary>
    public AniType _type;
    private Sequence _seq;
    public enum AniType
    {
        Scale,
        Move,

    }
   
    public void Init()
    {
        this.transform.localPosition = _StartPos;
        this.transform.localScale = Vector3.one;
        this.gameObject.SetActive(false);
    }

    public void HideItem()
    {
        Init();
    }

    public void KillSeq()
    {
        if (_seq != null)
        {
            _seq.Kill();
        }
    }
    /// <summary>
    /// 使用道具动画
    /// </summary>
    public void PlayShow(UnityAction _action = null, float _anitime = 0.3f, float _Delytime = 0.15f)
    {
        // Hidden before the new sequence exists, so OnDisable kills only an earlier play.
        Init();
        if (_type== AniType.Scale)
        {
            _seq = DOTween.Sequence();
            _seq.AppendCallback(() =>
            {
                // Resets position and scale again when the sequence actually starts, so the tween
                // begins from _StartPos at scale one.
                Init();
                this.gameObject.SetActive(true);
            });
            _seq.AppendInterval(_Delytime);
            _seq.Append(this.transform.DOScale(0, _anitime));
            _seq.OnComplete(() =>
            {
                if (_action != null)
                {
                    _action();
                }
            });
        }
        if (_type == AniType.Move)
        {
            _seq = DOTween.Sequence();
            _seq.AppendCallback(() =>
            {
                Init();
                this.gameObject.SetActive(true);
            });
            _seq.AppendInterval(_Delytime);
            _seq.Append(this.transform.DOLocalMove(_EndPos, _anitime));
            _seq.OnComplete(() =>
            {
                if (_action != null)
                {
                    _action();
                }
            });
           
        }
    }
    private void OnDisable()
    {
        // Hiding the object mid-play kills the sequence, so its completion action does not run.
        KillSeq();
    }
}
