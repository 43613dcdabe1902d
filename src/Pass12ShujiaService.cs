/*
 * Runs a window with two boxes. On opening it resets the props, closes both boxes and hides the
 * combination game. It then reopens each box whose `_box_state` flag is saved, and closes the game
 * if it has been solved. Opening a box plays a sound, records its flag and swaps the closed object
 * for the open one. Enter_Box2Game starts the combination game, whose GameOver opens box 2.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Pass12ShujiaService : ViewWindowService, IInit
{
    Pass12_Data_New data_New;
    [Space(30)]
    public GameObject _open1;
    public GameObject _close1;
    public GameObject _open2;
    public GameObject _close2;
    [Space(20)]
    public PropButtonService[] propButtons;
    [Space(10)]
    public GameControl_Pass12_Shujia _game;

    protected override void OpenInit()
    {
        data_New = Pass12Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        for (int i = 0; i < propButtons.Length; i++)
        {
            // Every button's `propId` must be a key in `_propHandPicDic`.
            propButtons[i].init(data_New._propHandPicDic[propButtons[i].propId]);
        }
        _close1.SetActive(true);
        _close2.SetActive(true);
        _open1.SetActive(false);
        _open2.SetActive(false);
        _game.gameObject.SetActive(false);
    }
    public void TwoInit()
    {
        // Restoring reuses OpenBox1 and OpenBox2, so the open sound plays again for each saved
        // open box.
        if (data_New._box_state[0])
        {
            OpenBox1();
        }
        if(data_New._box_state[1])
        {
            OpenBox2();
        }
        if(data_New._is_box2_gameover)
        {
            _game.CloseShow();
        }
    }


    public void OpenBox1()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_openxiangzi,
                        false);
        data_New._box_state[0] = true;
        _close1.SetActive(false);
        _open1.SetActive(true);
    }
    public void OpenBox2()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_openxiangzi,
                        false);
        data_New._box_state[1] = true;
        _close2.SetActive(false);
        _open2.SetActive(true);
    }
    void CLoseBox2()
    {
        _close2.SetActive(true);
        _open2.SetActive(false);
    }

    public void Enter_Box2Game()
    {
        _game.StartGame();
    }
}
