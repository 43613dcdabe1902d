/*
 * Shows a yes/no question. OpenShow stores the action, and only a sure tap runs it, after the
 * window has closed, so the action may reopen this window or another one.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 提示窗口: a question with sure and cancel; sure closes the window, then runs the caller's action.
/// </summary>
public class PassTishiTCService : MonoBehaviour
{
    public GameObject mainObj;
    public UILabel contentLabel;
    public UIButton sureBT;
    public UIButton cancelBT;

    /// <summary>
    /// Only the latest action is kept; a second OpenShow before a tap replaces it.
    /// </summary>
    private UnityAction sureEvent;

    private void Awake()
    {
        sureBT.onClick.Add(new EventDelegate(buttonClick_sure));
        cancelBT.onClick.Add(new EventDelegate(buttonClick_cancel));
        mainObj.SetActive(false);
    }

    public void OpenShow(string _content, UnityAction _sureEvent)
    {
        contentLabel.text = _content;
        sureEvent = _sureEvent;
        mainObj.SetActive(true);
    }

    public void buttonClick_sure()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        CloseShow();
        if (sureEvent != null) sureEvent();
    }

    public void buttonClick_cancel()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        CloseShow();
    }

    public void CloseShow()
    {
        mainObj.SetActive(false);
    }
}
