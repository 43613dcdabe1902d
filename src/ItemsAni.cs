/*
 * Abstract base for animated scene items, plus static DOTween helpers. Subclasses implement Bron
 * and may override the PlayShow overloads, LivingBreak and OverPlayshow. On disable, Bron runs
 * first and then LivingBreak kills _seq. The static helpers build sequences that are not stored,
 * so callers cannot stop them afterwards.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public abstract class ItemsAni : MonoBehaviour
{
    public PropButtonService GetPropButtonService
    {
        get
        {
            // Returns the attached PropButtonService, or null when none is attached; the getter
            // below works the same way.
            if (GetComponent<PropButtonService>()!= null)
            {
                return GetComponent<PropButtonService>() as PropButtonService;
            }
            return null;
        }
    }
    public PropUseButtonService GetPropUseButtonService
    {
        get
        {
            if (GetComponent<PropUseButtonService>() != null)
            {
                return GetComponent<PropUseButtonService>() as PropUseButtonService;
            }
            return null;
        }
    }
    public Sequence _seq;
    public Sequence _seq_overPlay;
    public Vector3 _startPos;
    public Vector3 _endPos;
    public float _officeX;
    public float _officeY;
    public float _officeZ;
    public float _endX;
    public float _endY;
    public float _endZ;
    public virtual void PlayShow() { }
    public virtual void PlayShow(UnityAction _actionA) { }
    public virtual void PlayShow(UnityAction _actionA, UnityAction _actionB) { }
    public virtual void PlayShow(UnityAction _actionA, UnityAction _actionB, UnityAction _actionC) { }

    public abstract void Bron();

    private void Death()
    {
        if(_seq != null) { _seq.Kill(); }
    }
    public virtual void LivingBreak()
    {
        Death();
    }
    public virtual void BreakGet(bool _iscanget, UnityAction _action) 
    {
        if (_iscanget)
        {
            _action();
        }
    }
    #region 局部动画特效
    /// <summary>
    /// Pulses the transform to 1.2 and then to 1, taking twice _anitime, and it ends at scale 1
    /// whatever the starting scale was.
    /// </summary>
    public static void SmallAni_Scale(Transform _trans, float _anitime = 0.3f)
    {
        var _seq = DOTween.Sequence();
        _seq.Append(_trans.DOScale(1.2f, _anitime));
        _seq.Append(_trans.DOScale(1, _anitime));
    }
    public static void SmallAni_Scale2(Transform _trans, float _anitime = 0.3f,UnityAction _action = null)
    {
        var _seq = DOTween.Sequence();
        _seq.Append(_trans.DOScale(1.2f, _anitime));
        _seq.Append(_trans.DOScale(1, _anitime));
        _seq.OnComplete(() => 
        {
            _action?.Invoke();
        });
    }
    /// <summary>
    /// Same pulse, but it shrinks to 0.8 first.
    /// </summary>
    public static void SmallAni_Scale1(Transform _trans, float _anitime = 0.3f)
    {
        var _seq = DOTween.Sequence();
        _seq.Append(_trans.DOScale(0.8f, _anitime));
        _seq.Append(_trans.DOScale(1, _anitime));
    }
    public static void SmallAni_Scale1(Transform _trans, float _anitime = 0.3f,UnityAction _action = null)
    {
        var _seq = DOTween.Sequence();
        _seq.Append(_trans.DOScale(0.8f, _anitime));
        _seq.Append(_trans.DOScale(1, _anitime));
        _seq.OnComplete(()=> 
        {
            _action?.Invoke();
        });
    }

    /// <summary>
    /// Runs the callback after _times seconds through a sequence's interval.
    /// </summary>
    public static void WaitTimesTo(UnityAction _actionwaite,float _times = 0)
    {       
            var _seq = DOTween.Sequence();
            _seq.AppendInterval(_times);
            _seq.AppendCallback(() =>
            {
                _actionwaite();
            });        
    }
    #endregion
    #region 字符串处理
    /// <summary>
    /// Joins the entries of _str whose _state flag is false, separated by _jiangefu. Example:
    /// states {true,false,false} and strings {a,b,c} give b、c, and all true gives an empty string.
    /// _str must be at least as long as _state.
    /// </summary>
    public static string StringDelete(bool[] _state, string[] _str, string _jiangefu = "、")
    {
        var _sb = new System.Text.StringBuilder();
        int _count = 0;
        for (int i = 0; i < _state.Length; i++)
        {
            if (_state[i] == false)
            {
                _count++;
                if (_count > 1)
                {
                    _sb.Append(_jiangefu);
                    _sb.Append(_str[i]);
                }
                else
                {
                    _sb.Append(_str[i]);
                }
            }
        }

        return _sb.ToString();
    }

    #endregion

    private void OnDisable()
    {
        Bron();
        LivingBreak();
    }

    public virtual void OverPlayshow()
    {

    }
}
