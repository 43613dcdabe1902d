/*
 * Represents one room slot on the level-select screen. It shows the locked, unlocked or finished
 * button for its state and forwards unlock clicks to ChosePassService.
 */
using UnityEngine;

public class ChosePassModel : MonoBehaviour
{
    public int index;
    public ChosePassService chosePassService;
    public GameObject btn_LockObj;
    public GameObject btn_unLockObj;
    public GameObject btn_finishObj;

    private int passState;

    /// <summary>
    /// State 1 also opens the room's description at once, unless _end is true. Values other than 0,
    /// 1 and 2 leave the buttons as they were.
    /// </summary>
    public void init(int _passState, bool _end = false)
    {
        passState = _passState;
        switch (passState)
        {
            case 0: showButton(btn_LockObj); break;
            case 1: showButton(btn_unLockObj); if (!_end) { buttonClick_unLock(); } break;
            case 2: showButton(btn_finishObj); break;
        }
    }

    public void buttonClick_unLock()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        chosePassService.setChoseLeave(index);
    }

    /// <summary>
    /// Activates only the button passed in and hides the other two.
    /// </summary>
    private void showButton(GameObject _obj)
    {
        btn_LockObj.SetActive(_obj.Equals(btn_LockObj));
        btn_unLockObj.SetActive(_obj.Equals(btn_unLockObj));
        btn_finishObj.SetActive(_obj.Equals(btn_finishObj));
    }
}
