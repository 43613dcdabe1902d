using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 顶部按钮栏. State 0 is the main menu (settings only); state 1 is inside a level, which adds
/// return, reset, album and guide.
/// </summary>
public class TopService : MonoBehaviour
{
    public GameObject mainObj;
    public GameObject passStateObj;     //关卡内才显示的按钮
    public UIButton settingBT;
    public UIButton returnBT;
    public UIButton resetBT;
    public UIButton itemInfoBT;
    public UIButton guideBT;

    private int state;
    private SettingSoundTCService soundService;
    private PassTishiTCService tishiService;

    private void Awake()
    {
        settingBT.onClick.Add(new EventDelegate(buttonClick_setting));
        returnBT.onClick.Add(new EventDelegate(buttonClick_return));
        resetBT.onClick.Add(new EventDelegate(buttonClick_reset));
        itemInfoBT.onClick.Add(new EventDelegate(buttonClick_itemInfo));
        guideBT.onClick.Add(new EventDelegate(buttonClick_guide));
    }

    public void openShow(int _state)
    {
        state = _state;
        mainObj.SetActive(true);
        passStateObj.SetActive(state == 1);
    }

    public void closShow()
    {
        mainObj.SetActive(false);
    }

    /// <summary>
    /// Back key inside a level: closes the settings or prompt window opened from here, else asks
    /// to return to the main menu. Nothing happens while the bar is hidden (intro, ending).
    /// </summary>
    public void checkHotKeyState()
    {
        if (soundService != null && soundService.mainObj.activeSelf)
            soundService.CloseShow();
        else if (tishiService != null && tishiService.mainObj.activeSelf)
            tishiService.CloseShow();
        else if (mainObj.activeSelf && state == 1)
            buttonClick_return();
    }

    public void buttonClick_setting()
    {
        playSound();
        soundService = SceneService.instance.getSettingSoundTCService(DeskService.instance.deskUI.commonTransform);
        soundService.OpenShow();
    }

    public void buttonClick_return()
    {
        playSound();
        tishiService = SceneService.instance.getPassTishiTCService();
        tishiService.OpenShow("确定要返回主界面吗?", DeskService.instance.setPassToMainView);
    }

    public void buttonClick_reset()
    {
        playSound();
        tishiService = SceneService.instance.getPassTishiTCService();
        tishiService.OpenShow("确定要重新开始本关吗?", DeskService.instance.resetGameCurPass);
    }

    /// <summary>
    /// 物品图鉴: the level's collectibles, marked picked from its prop buttons' state.
    /// </summary>
    public void buttonClick_itemInfo()
    {
        playSound();
        PassManageService pass = PassManageService.instance_base;
        Dictionary<int, bool> pickedDic = new Dictionary<int, bool>();
        foreach (PropButtonService prop in pass.propButtonServices)
        {
            if (prop != null && prop.isPickUp) pickedDic[prop.propId] = true;
        }
        SceneService.instance.GetItemInfoCallOtherService().ShowItemInfoPal(pass._ItemInfoModules, pickedDic);
    }

    public void buttonClick_guide()
    {
        playSound();
        SceneService.instance.getGuideNav().ShowGuide();
    }

    private void playSound()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
    }
}
