/*
 * Think2 puzzle window. Each open hides the minigame, starts gameControl and shows the open state
 * if the puzzle is already solved. Entering the minigame replays the _jump animation. Closing the
 * window after the puzzle is solved sets _chatstate to 2 and plays _zc, whose callback starts the
 * curtain game and moves DSY, JFR and the chat to their post-puzzle state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Think2Service : ViewWindowService
{
    [Space(20)]
    public GameControl_Think2Service gameControl;
    public GameObject _minigame;
    [Space(20)]

  private  ZCService _zc;
    public ItemsAni _jump;
    private Pass4Data data;
    protected override void OpenInit()
    {
        data = Pass4Service.instance.data;
        _zc = Pass4Service.instance._zc;
        _minigame.SetActive(false);
        gameControl.StartGame();

        if (data._is_think2over)
        {
            gameControl._open.SetActive(true);
            gameControl._close.SetActive(false);
        }
    }

    void Jumpbool()
    {
        _jump.Bron();
        _jump.LivingBreak();
        // Slot 6 of _IsJump records that the animation has played once; after that it replays only
        // while the puzzle is unsolved.
        if (data._IsJump[6] == false)
        {
            _jump.PlayShow(() =>
            {
                data._IsJump[6] = true;
            });
        }
        else
        {
            if (data._is_think2over==false)
            {
                _jump.PlayShow();
            }
        }
    }

    public override void ChangeView_close()
    {
        // Fetched again here so the close path works even if OpenInit has not cached them.
        data = Pass4Service.instance.data;
        _zc = Pass4Service.instance._zc;
        base.ChangeView_close();
       if(Pass4Service.instance.data._is_think2over)
       {
            Pass4Service.instance.data._chatstate = 2;
            _zc.PlayShow(() =>
            {
                Pass4Service.instance._gamecontrol_lianzi.StartGame();
                Pass4Service.instance._Pass2_dsyService.choosestates(0);
                Pass4Service.instance._Pass2_jfrService.choosestates(0);
                Pass4Service.instance._Pass2_chatService.init();
            },()=>
            {
            },true);
       }
    }

    public void Btn_EnterMinigame()
    {
        _minigame.SetActive(true);
        Jumpbool();
    }
    public void JumpGame()
    {
        gameControl.JumpGame();
        _jump.OverPlayshow();
    }
}
