/*
 * Runs a screen transition with two optional actions. With _isEye true, it chains two WYUvPlay
 * animations through their end events. When _playend finishes, _playstart starts and the first
 * action runs; when _playstart finishes, Init tidies up and the second action runs. Otherwise it
 * plays the _baiguang fade, running the first action halfway and the second at the end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// 转场
/// </summary>
public class ZCService : MonoBehaviour
{
    public WYUvPlay _playstart;
    public WYUvPlay _playend;
    Sequence _seq;
    /// <summary>
    /// 全黑转场
    /// </summary>
    /// <param name="_evnet"></param>
    /// <param name="_evnet2"></param>
    public void PlayShow(UnityAction _evnet,UnityAction _evnet2=null , bool _isEye=true )
    {
        if (_seq != null)
        {
            _seq.Kill();
        }
        _seq = DOTween.Sequence();
        if (_isEye==true)
        {       
            // Listeners are cleared first, so actions from an earlier transition cannot fire
            // again.
            _playend.runModel.allEndHander.RemoveAllListeners();
            _playstart.runModel.allEndHander.RemoveAllListeners();
            // Play_theStart is added before _evnet, so the second animation starts before the
            // caller's first action runs.
            _playend.runModel.allEndHander.AddListener(Play_theStart);
            if (_evnet != null)
            {
                _playend.runModel.allEndHander.AddListener(_evnet);

            }
          
            _playstart.runModel.allEndHander.AddListener(Init);
            if (_evnet2 != null)
            {
                _playstart.runModel.allEndHander.AddListener(_evnet2);
              
            }
        
            _playend.gameObject.SetActive(true);
            _playend.playRun();
            return;
        }
        _baiguang.SetActive(true);
        tweenAlpha.ResetToBeginning();
       
        tweenAlpha.PlayForward();
        // Splits the tween's duration in half: with a 1 s fade, the first action runs at 0.5 s,
        // and the second runs at 1 s as the overlay is hidden.
        _seq.AppendInterval(tweenAlpha.duration/2);
        _seq.AppendCallback(() =>
        {
            if (_evnet != null)
            {
                _evnet();
            }
           
        });
        _seq.AppendInterval(tweenAlpha.duration / 2);
        _seq.AppendCallback(() =>
        {
            if (_evnet2 != null)
            {
                _evnet2();
            }
            _baiguang.SetActive(false);
        });
    }

    private void Play_theStart()
    {
        _playstart.gameObject.SetActive(true);
        _playstart.playRun();
        _playend.gameObject.SetActive(false);
    }


    public void Init()
    {

        _playend.runModel.allEndHander.RemoveAllListeners();
        _playstart.runModel.allEndHander.RemoveAllListeners();
 
        _playstart.gameObject.SetActive(false);
        _playend.gameObject.SetActive(false);
        _baiguang.SetActive(false);
        if (_seq!=null)
        {
            _seq.Kill();
        }
       
    }
    public GameObject _baiguang;
    public TweenAlpha tweenAlpha;
}
