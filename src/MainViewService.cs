/*
 * Main menu view. openView shows the menu, labels the start button from save data and optionally
 * fades heidiSprite out. The buttons continue the game, open the new-game prompt, show the reward
 * panel, enter passes, copy a group number on Android, or open a web page.
 */
using DG.Tweening;
using UnityEngine;

public class MainViewService : MonoBehaviour
{
    public GameObject mainObj;

    [Header("一周目")]
    public GameObject state1;       //开始境况按钮
    public UISprite heidiSprite;
    public UILabel btLabel;

    [Header("二周目")]


    [Header("打赏")]
    public GameObject dashang;
    public TypewriterEffect effect;

    public void openView(bool _isAniamtion=false)
    {
        mainObj.SetActive(true);
        dashang.SetActive(false);
        setBeginBtState();
        // A curLeave of 0 labels the button as start, any other value as continue. A finished
        // first playthrough then overrides both, so this check must come first.
        btLabel.text = DeskService.instance.mainData.curLeave == 0 ? "开始游戏" : "继续游戏";
        if (DeskService.instance.mainData.oneWeekOver)
        {
            btLabel.text = "二周目";
        }
        if (_isAniamtion)
        {
            heidiSprite.gameObject.SetActive(true);
            heidiSprite.alpha = 1;
            float alphaValue = heidiSprite.alpha;
            // Tweens a local copy of alpha from 1 to 0 over two seconds, writes it to the sprite
            // on each update, and hides the sprite when the tween completes.
            DOTween.To(() => alphaValue, x => alphaValue = x, 0, 2).OnUpdate(() => { setHeidiAlpha(alphaValue); }).OnComplete(closeShowHeidi);
        }
        else
        {
            closeShowHeidi();
        }
    }

    private void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }

    private void closeShowHeidi()
    {
        heidiSprite.gameObject.SetActive(false);
    }

    public void setBeginBtState()
    {
        state1.SetActive(true);
        btLabel.text = DeskService.instance.mainData.curLeave == 0 ? "开始游戏" : "继续游戏";
    }



    public void buttonClick_startGame()
    {
        DeskService.instance.setGoonGame();
    }

    public void buttonClick_newGame()
    {
        TishiManageService.instance.getNewGameTCService().OpenShow();
    }

    /// <summary>
    /// Swaps the start button for the reward panel and closes SceneService's top service.
    /// </summary>
    public void OpenPassShow()
    {
        SceneService.instance.getTopService().closShow();
        dashang.SetActive(true);
        state1.SetActive(false);
    }

    public void Click_EnterPass()
    {
        // curLeave is written before setNextView runs, so anything reading it during the change
        // already sees 9.
        DeskService.instance.mainData.curLeave = 9;
        DeskService.instance.setNextView(ChangeViewType.MainToPass, false);
    }

    /// <summary>
    /// 复制群号到剪贴板
    /// </summary>
    public void CopyNumber()
    {
        YMMgr.instance.UMEvent("WClickCopyGroupNumber");
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, true);
        // These are Android JNI calls, so this only works in an Android player. The activity check
        // gates both the copy and the success note.
        AndroidJavaObject Clipboard = new AndroidJavaObject("tornelor.beldetra.mylibrary.ClipboardHelper");
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        if (null != activity)
        {
            Clipboard.Call("copyTextToClipboard", activity, "123456789");

            GuidanceNotesService.instance.play("群号复制到剪切板成功！", true);
        }
    }

    public void MainOpenURL()
    {
        YMMgr.instance.UMEvent("WClickPlayerReward");
        Application.OpenURL("https://www.talsalor.example/manage/donation");
    }

    public void closeView()
    {
        mainObj.SetActive(false);
    }
}
