/*
 * Window for a locked box. OpenInit sets up its prop buttons from _propHandPicDic, shows the
 * closed image and closes the minigame. If _is_xiangzi3_gameover is already set, it switches to
 * the open image. Enter_minigame opens and starts _gamecontrol only after _is_guanjiasb is set;
 * otherwise it plays a sound and shows a locked hint.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 保险柜服务
/// </summary>
public class Pass10Hezi3Service : ViewWindowService, IInit
{
    [Space(20)]
    public PropButtonService[] propButtons;

    Pass10Data_New data_New;
    public GameObject _close;
    public GameObject _open;

    [Space(10)]
    public GameControl_pass10_1 _gamecontrol;
    protected override void OpenInit()
    {
        data_New = Pass10Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        for (int i = 0; i < propButtons.Length; i++)
        {
            propButtons[i].init(data_New._propHandPicDic[propButtons[i].propId]);
        }
        _close.SetActive(true);
        _open.SetActive(false);
        _gamecontrol.CloseShow();
    }

    public void TwoInit()
    {
        if (data_New._is_xiangzi3_gameover)
        {
            // The unlock sound and scale effect replay every time the window opens after the flag
            // is set.
            ChangeHeziState();
        }
    }
    public void ChangeHeziState()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic. audioClip_yx_openLock, false, 1);
        _open.SetActive(true);
        ItemsAni.SmallAni_Scale(_open.transform,0.3f);
        _close.SetActive(false);
    }
    public void Enter_minigame()
    {
        if (data_New._is_guanjiasb)
        {
            _gamecontrol.OpenShow();
            _gamecontrol.StartGame();
        }
        else
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_putFireWoood, false, 1);
            GuidanceNotesService.instance.play("被锁住了", true);
        }
    }
    
    
    
}
