/*
 * Window service that loads the shared level data and starts its game each time it opens.
 */
using UnityEngine;

public class PassTL3_ZhuChaiService : ViewWindowService, IInit
{
    [Space(20)]
    private PassTL3_Data_New data_New;
    [Space(20)]
    public GameControl_PassTL3_zhuchai _game;
    protected override void OpenInit()
    {
        data_New = PassTL3_Service_New.instance.data;
        First_GameInit();
        TwoInit();
        _game.StartGame();
    }
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        data_New = PassTL3_Service_New.instance.data;
        // GameOver sets _is_toufagameOver before closing, so a win does not land here. Closing
        // after the box game but before that flag is set reopens the Shifa window, whose callback
        // calls Btn_EnterZC.
        if (data_New._is_boxgameOver && !data_New._is_toufagameOver)
        {
            PassTL3_Service_New.instance._Shifa.OpenShow(() => {
                PassTL3_Service_New.instance.Btn_EnterZC();
            });
        }
    }

    public void First_GameInit()
    {

    }
    public void TwoInit()
    {

    }
}
