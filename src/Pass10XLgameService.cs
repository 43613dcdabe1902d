/*
 * Opens the XL mini-game by starting its game control. On close, it has the level service re-check
 * whether the entry button should show.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class Pass10XLgameService : ViewWindowService,IInit
{
    private Pass10Data_New data_New;
    public GameControl_pass10xlgame _gamecontrol;

    protected override void OpenInit()
    {
        data_New = Pass10Service_New.instance.data;
        _gamecontrol.StartGame();
        First_GameInit();
        TwoInit();
    }

    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        Pass10Service_New.instance.ShifaInit();
    }
    public void First_GameInit()
    {

    }
    public void TwoInit()
    {

    }
   
}
