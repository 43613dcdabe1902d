/*
 * Wraps the box puzzle window. On opening, the box is drawn shut and the puzzle hidden, then the
 * box is shown open if it was saved as solved. On closing, when the box is solved but the toufa
 * game is not, the Shifa view opens with a callback that enters the ZC mini-game.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassTL3_hezi1Service : ViewWindowService, IInit
{
    [Space(20)]
    private PassTL3_Data_New data_New;
    public GameControl_PassTL3_Hezi _game;
    public GameObject _open;
    public GameObject _close;

    protected override void OpenInit() {
        data_New = PassTL3_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public override void CloseShow(bool isReturnRoLastView = true) {
        base.CloseShow(isReturnRoLastView);
        // Fetched again because PassTL3_Service_New.init closes this window before OpenInit has
        // ever run.
        data_New = PassTL3_Service_New.instance.data;
        if (data_New._is_boxgameOver && !data_New._is_toufagameOver)
        {
            PassTL3_Service_New.instance._Shifa.OpenShow(delegate
            {
                PassTL3_Service_New.instance.Btn_EnterZC();
            });
        }
        
    }

    /// <summary>
    /// Starts the box puzzle from the window's button.
    /// </summary>
    public void Btn_EnterGame()
    {
        _game.StartGame();
    }

    public void First_GameInit()
    {
        CloseBox();
        _game.CloseShow();
    }

    public void TwoInit()
    {
        if (data_New._is_boxgameOver)
        {
            OpenBox();
        }
    }

    public void OpenBox()
    {
        _open.SetActive(true);
        _close.SetActive(false);
    }

    public void CloseBox()
    {
        _open.SetActive(false);
        _close.SetActive(true);
    }
}
