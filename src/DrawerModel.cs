/*
 * Shows a drawer as one of two objects, open or closed. The open and close buttons play the
 * cabinet sound, set isOpen, swap the objects and then fire overEvent. init only sets and shows
 * the state, with no sound and no event.
 */
using UnityEngine;
using DG.Tweening;

public class DrawerModel : MonoBehaviour {
    public GameObject drawer_OpenObj;
    public GameObject drawer_CloseObj;
   
    public int index;
    
    [HideInInspector]
    public bool isOpen;

    public UnityEngine.Events.UnityEvent overEvent = new UnityEngine.Events.UnityEvent();

    public void init(bool _isOpen) { 
        isOpen=_isOpen;
        showDrawerState(); //刷新抽屉的状态
    }

   

    public void buttonClick_open() {
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet);
        isOpen = true;
        showDrawerState();
        overClick();
    }

    public void buttonClick_close() {
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet);
        isOpen = false;
        showDrawerState();
        overClick();
    }

    /// <summary>
    /// Listeners run after the new state is shown, so they can read isOpen.
    /// </summary>
    private void overClick() {
        if (overEvent != null) {
            overEvent.Invoke();
        }
    }

    //刷新抽屉的状态
    private void showDrawerState() {
        drawer_OpenObj.SetActive(isOpen);
        drawer_CloseObj.SetActive(!isOpen);
    }

    
 
}
