/*
 * Drives the first box view. On open it restores each prop button from the shared pick-up
 * dictionary and shows the box closed, then opens it if prop 1002 was already used. The fail
 * handler plays a sound and shows a locked notice. The end handler records the use and swaps to
 * the open look.
 */
using UnityEngine;
using UnityEngine.UI;
public class Pass10Hezi1Service : ViewWindowService, IInit
{
    [Header("道具")]
    public PropButtonService[] propButtons;
    public PropUseButtonService propUseButton;

    Pass10Data_New data_New;


    [Space(10)]
    public GameObject _close;
    public GameObject _open;

    protected override void OpenInit()
    {
        data_New = Pass10Service_New.instance.data;
        this.First_GameInit();
        this.TwoInit();
    }

    public void First_GameInit()
    {
        for (int i = 0; i < propButtons.Length; i++)
        {
            // Throws if a button's propId lies outside the dictionary's id range.
            propButtons[i].init(data_New._propHandPicDic[propButtons[i].propId]);
        }
        propUseButton.init();

        _close.SetActive(true);
        _open.SetActive(false);
    }

    public void TwoInit()
    {
        // Runs after First_GameInit has forced the closed look, so it only needs to switch to
        // open.
        if (data_New._is_useitem_1002)
        {
            _close.SetActive(false);
            _open.SetActive(true);
        }
    }

    public void Btn_UseItem_1102_Fail()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_putFireWoood);
        GuidanceNotesService.instance.play("被锁住了", true);
    }

    public void Btn_UseItem_1102_End()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openLock);
        data_New._is_useitem_1002 = true;
        _close.SetActive(false);
        _open.SetActive(true);
    }
}
