using UnityEngine;

/// <summary>
/// 设置界面: music and sound volume sliders; each change is applied and saved by GameSoundManager.
/// </summary>
public class SettingSoundTCService : MonoBehaviour
{
    public GameObject mainObj;
    public UISlider musicSlider;
    public UISlider soundSlider;
    public UIButton closeBT;

    private bool isOpen;

    private void Awake()
    {
        musicSlider.onChange.Add(new EventDelegate(onChange_music));
        soundSlider.onChange.Add(new EventDelegate(onChange_sound));
        closeBT.onClick.Add(new EventDelegate(buttonClick_close));
        mainObj.SetActive(false);
    }

    /// <summary>
    /// The sliders take the saved volumes first; isOpen keeps that from writing them back.
    /// </summary>
    public void OpenShow()
    {
        isOpen = false;
        musicSlider.value = GameSoundManager.instance.musicVolume;
        soundSlider.value = GameSoundManager.instance.soundVolume;
        isOpen = true;
        mainObj.SetActive(true);
    }

    private void onChange_music()
    {
        if (isOpen) GameSoundManager.instance.setNewVolume_music(musicSlider.value);
    }

    private void onChange_sound()
    {
        if (isOpen) GameSoundManager.instance.setNewVolume_sound(soundSlider.value);
    }

    public void buttonClick_close()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        CloseShow();
    }

    public void CloseShow()
    {
        isOpen = false;
        mainObj.SetActive(false);
    }
}
