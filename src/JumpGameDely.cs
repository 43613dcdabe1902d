/*
 * Shows a jump-game button that slides from _startPos to _endPos and then pops, hides it by
 * sliding back, and sends its clicks through the skip-mini-game window. PlayShow resets the button
 * with Bron. It shows the button only when the local level-test flag is set, or when a saved
 * finish flag is set and the level is 9 or below. OverPlayshow reverses the move, and disabling
 * the object resets it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
public class JumpGameDely : ItemsAni
{
    [Space(20)]
    public  float _delayTime;
  
    public override void Bron()
    {
        this.transform.localPosition = _startPos;
        this.gameObject.SetActive(false);
    }
    public override void PlayShow()
    {
        _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {
            Bron();
        });
        // && binds tighter than ||, so the local test flag alone is enough; otherwise both the
        // saved finish flag and a curLeave of at most 9 are needed. When neither holds, the
        // sequence only runs Bron and the button stays hidden.
        if (GameConfig.instance.isLocalLevelTest || PlayerPrefs.GetInt("finish", 0) > 0 && DeskService.instance.mainData.curLeave <= 9)
        {                          
            _seq.AppendCallback(() =>
            {
                this.gameObject.SetActive(true);

                this.transform.DOLocalMove(_endPos, _delayTime, false).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    ItemsAni.SmallAni_Scale(this.transform, 0.3f);
                });
            });
        }
       
    }
    public override void PlayShow(UnityAction _actionA)
    {
        _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {
            Bron();
        });
        if (GameConfig.instance.isLocalLevelTest || PlayerPrefs.GetInt("finish", 0) > 0 && DeskService.instance.mainData.curLeave <= 9)
        {                 
            _seq.AppendCallback(() =>
            {
                // The caller's action runs just before the button is shown, in the same callback.
                _actionA?.Invoke();
                this.gameObject.SetActive(true);
                this.transform.DOLocalMove(_endPos, _delayTime, false).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    ItemsAni.SmallAni_Scale(this.transform, 0.3f);
                });
            });
            _seq.OnComplete(() =>
            {

            });
        }
      
    }

    public override void OverPlayshow()
    {
        LivingBreak();
        // Killing an earlier close sequence keeps two reverse moves from fighting over the
        // transform.
        if (_seq_overPlay != null)
        {
            _seq_overPlay.Kill();
        }
        _seq_overPlay = DOTween.Sequence();

        _seq_overPlay.AppendCallback(() =>
        {
            ItemsAni.SmallAni_Scale(this.transform, 0.3f);
        });

        _seq_overPlay.AppendInterval(0.3f);
        _seq_overPlay.AppendCallback(() =>
        {
          
        });

        // The move back starts 0.3 s after the scale pop, and the object is hidden only once it
        // reaches _startPos.
        _seq_overPlay.Append(this.transform.DOLocalMove(_startPos, _delayTime, false).SetEase(Ease.InOutBack));

        _seq_overPlay.OnComplete(() =>
        {
            this.transform.gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// The button's scene click (the mini-game's Click_jump) runs only after the skip window's sure.
    /// </summary>
    private void Start()
    {
        UIButton _button = GetComponent<UIButton>();
        if (_button == null || _button.onClick.Count == 0) return;
        // The list is copied before Clear, so the saved delegates survive and run as the skip
        // window's confirm action.
        List<EventDelegate> _skipEvent = new List<EventDelegate>(_button.onClick);
        _button.onClick.Clear();
        _button.onClick.Add(new EventDelegate(() => SceneService.instance.getSkipMiniGameService().OpenShow(() => EventDelegate.Execute(_skipEvent))));
    }

    private void OnDisable()
    {
        // Calls LivingBreak and then Bron, so the button is back at _startPos and inactive before
        // it is next shown.
        LivingBreak();
        Bron();
    }

    private void OnEnable()
    {
     
    }


}
