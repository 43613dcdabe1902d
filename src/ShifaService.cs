/*
 * Drives a pop-up button that slides in from startPos to showPos. When clicked, it scrolls the
 * main panel to scenePos, then flies to endPos while shrinking and finally runs the callback given
 * to OpenShow. All motion shares one DOTween sequence, so each step kills whatever the previous
 * one left running. The main scroll view is disabled while code moves the panel and re-enabled at
 * the end.
 */
using UnityEngine;
using DG.Tweening;

public class ShifaService : MonoBehaviour
{
    public Vector2 startPos;
    public Vector2 showPos;
    public Vector2 endPos;
    public float scenePos;

    /// <summary>
    /// Children are looked up on first access: child 0 is the button object, child 1 the particle
    /// object.
    /// </summary>
    GameObject _bt;
    GameObject bt
    {
        get
        {
            if (_bt == null)
            {
                _bt = transform.GetChild(0).gameObject;
            }
            return _bt;
        }
    }

    GameObject _partc;
    GameObject partc
    {
        get
        {
            if(_partc==null)
            {
                _partc = transform.GetChild(1).gameObject;
            }
            return _partc;
        }
    }

    UIButton _button;
    UIButton button
    {
        get
        {
            if(_button==null)
            {
                _button = bt.GetComponent<UIButton>();
            }
            return _button;
        }
    }

    System.Action backCall;
    /// <summary>
    /// Shared by every animation here; assigning a new sequence always kills the old one first.
    /// </summary>
    Sequence seq;

    /// <summary>
    /// 关闭炫技
    /// </summary>
    public void CloseShow( )
    {
        // Dropping backCall here means a sequence that was cut short can no longer run the
        // caller's callback.
        if (seq != null)
        {
            TweenExtensions.Kill(seq, false);
        }
        backCall = null;
        bt.SetActive(false);
        partc.SetActive(false);

        partc.SetActive(true);
        partc.SetActive(false);

    }

    /// <summary>
    /// 按钮弹出
    /// </summary>
    public void OpenShow(System.Action _action )
    {
        
        // The button stays disabled until the 1.5 s slide to showPos completes, so it cannot be
        // clicked mid-flight.
        backCall = _action;
        bt.SetActive(true);
        bt.transform.localScale = Vector3.one;
        partc.SetActive(true);
        transform.localPosition = startPos;
        button.enabled = false;
        if (seq != null)
        {
            TweenExtensions.Kill(seq, false);
        }

        seq = DOTween.Sequence();
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_mofalizi2, false, 0.5f);
        seq.Append(transform.DOLocalMove(showPos, 1.5f)).OnComplete(() =>
        {
            button.enabled = true;
        }) ;
    }
    /// <summary>
    /// 点击按钮
    /// </summary>
    public void ClickBT()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1);
        // Disabled again so a second click cannot restart the move.
        button.enabled = false;

        MovePos(scenePos, EndSeq);
    }

    void EndSeq()
    {
        // Moves to endPos and shrinks the button in parallel over 1.5 s, hides the particles 0.2 s
        // later, then re-enables scrolling and calls backCall after another 0.2 s.
        PassManageService.instance_base.mainScrollView.enabled = false;
        if (seq != null)
        {
            TweenExtensions.Kill(seq, false);
        }

        seq = DOTween.Sequence();
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_mofalizi2, false, 0.5f);
        seq.Append(transform.DOLocalMove(endPos, 1.5f));

        seq.Join(bt.transform.DOScale(0, 1.5f));

        seq.AppendInterval(0.2f).AppendCallback(() =>
        {
            partc.SetActive(false);
        });

        seq.AppendInterval(0.2f).AppendCallback(() =>
        {
            PassManageService.instance_base.mainScrollView.enabled = true;
            backCall?.Invoke();
        });

      
    }

    /// <summary>
    /// Duration is distance over 300 units per second. Example: panel at x -100 and target -700
    /// gives 600 / 300 = 2 s. At the target already, the time is 0 and the tween completes at once.
    /// </summary>
    void MovePos(float _pos, System.Action call = null)
    {
        float posx = PassManageService.instance_base.mainPanel.transform.localPosition.x;

        float time = Mathf.Abs(_pos - posx) / 300;



        PassManageService.instance_base.mainScrollView.enabled = false;
        if (seq != null)
        {
            TweenExtensions.Kill(seq, false);
        }

        seq = DOTween.Sequence();
        seq.Append(DOTween.To(() => posx, x => posx = x, _pos, time).SetEase(Ease.InOutCubic).OnUpdate(() =>
        {
            PassManageService.instance_base.mainPanel.transform.localPosition = new Vector3(posx, 0, 0);

            // Moving the panel and its clip offset in opposite directions is how NGUI scrolls a
            // panel, so the visible window stays put while the content slides.
            PassManageService.instance_base.mainPanel.clipOffset = new Vector2(-posx, 0);
        }));

        seq.AppendCallback(() =>
        {
            // Scrolling is handed back to the user only after the move ends; then the optional
            // callback runs.
            PassManageService.instance_base.mainScrollView.enabled = true;
            call?.Invoke();
        });
    }

}
