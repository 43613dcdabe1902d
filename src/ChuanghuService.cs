/*
 * Toggles between two GameObjects that stand for an open and a closed state, records which one is
 * showing, and passes clicks on to UnityEvents wired in the inspector. The open and close handlers
 * play a sound, swap the objects and then fire clickEvent, while init only swaps the objects, with
 * no sound or event.
 */
using UnityEngine;

/// <summary>
/// 点击动画。两种状态切换
/// </summary>
public class ChuanghuService : MonoBehaviour
{
    public int index;

    public GameObject windowOpenObj;

    public GameObject windowCloseObj;

    [HideInInspector]
    public bool isOpen;

    public UnityEngine.Events.UnityEvent clickEvent = new UnityEngine.Events.UnityEvent();
    public UnityEngine.Events.UnityEvent enterWindowEvent = new UnityEngine.Events.UnityEvent();

    public void init(bool _isOpen)
    {
        setWindowShow(_isOpen);
    }

    public void buttonClick_openWindow()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet);
        setWindowShow(true);
        checkClickEvent();
    }

    public void buttonClick_closeWindow()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet);
        setWindowShow(false);
        checkClickEvent();
    }

    public void buttonClick_enterWindow()
    {
        if (enterWindowEvent != null)
        {
            enterWindowEvent.Invoke();
        }
    }

    /// <summary>
    /// Keeps isOpen and the two objects in step, so exactly one of windowOpenObj and windowCloseObj
    /// is active afterwards; both objects must be assigned.
    /// </summary>
    private void setWindowShow(bool _isOpen)
    {
        isOpen = _isOpen;

        windowOpenObj.SetActive(_isOpen);
        windowCloseObj.SetActive(!_isOpen);
    }

    private void checkClickEvent()
    {
        if (clickEvent != null)
        {
            clickEvent.Invoke();
        }
    }
}
