/*
 * Toggles between a closed and an open object: opening plays the cabinet-open sound and swaps
 * which one is visible, and closing swaps them back without a sound.
 */
using UnityEngine;

public class ChuanghuSer : MonoBehaviour
{
    public GameObject _close;
    public GameObject _open;
    public void Btn_open()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, false);
        _close.SetActive(false);
        _open.SetActive(true);
    }

    public void Btn_Close()
    {
        _close.SetActive(true);
        _open.SetActive(false);
    }
}
