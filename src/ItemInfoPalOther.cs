/*
 * Two button handlers, each reporting a named event through YMMgr. One copies a fixed number to
 * the clipboard through an Android Java helper and shows a notice. The other opens a web page.
 */
using UnityEngine;

public class ItemInfoPalOther : MonoBehaviour
{
    public void Btn_CopyGroupnumber()
    {
        YMMgr.instance.UMEvent("WClickCopyGroupNumber");

        string TextString = "123456789";

        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, true, 1f);

        AndroidJavaObject api = new AndroidJavaObject("tornelor.shuling.mylibrary.ClipboardHelper");

        AndroidJavaObject assets = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // The Java bridge only works in Android builds, and the notice appears only when the
        // current activity is found.
        if (assets != null)
        {
            api.Call("copyTextToClipboard", assets, TextString);

            GuidanceNotesService.instance.play("群号复制到剪切板成功！", true);
        }
    }

    public void Btn_Reward()
    {
        YMMgr.instance.UMEvent("WClickPlayerReward");

        Application.OpenURL("https://www.studio.example/manage/donation");
    }
}
