/*
 * Opening starts the DZ controller; closing calls CXgameInit, which may replay the CX completion
 * sequence.
 */
using UnityEngine;

public class Pass11DZService : ViewWindowService
{
    public GameControl_Pa11DZ gameControl_Pa11DZ;
    protected override void OpenInit() {
        gameControl_Pa11DZ.StartGame();
    }
    public override void CloseShow(bool isReturnRoLastView = true){
        base.CloseShow(isReturnRoLastView);
        Pass11Service_New.instance.CXgameInit();
    }
}
