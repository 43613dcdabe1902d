/*
 * Window hosting the CX game. Opening starts the controller, resets every prop-use button to 0,
 * then restores buttons and line visibility from data._is_uselines. Each Useitem End handler
 * reveals one line and marks its button used; the Fail handlers do nothing.
 */
using DG.Tweening;
using UnityEngine;

public class Pass11CxService : ViewWindowService,IInit
{
    public PropUseButtonService[] propusebuttons;
    public GameControl_Pass11CX gameControl_Pass11CX;
    private Pass11Data_New data_New;
    public void First_GameInit() {
        for (int i = 0; i < propusebuttons.Length; i++)
        {
            propusebuttons[i].init(0);
        }
    }
    public void TwoInit() {
        // Uses data_New from OpenInit; propusebuttons and _list_lines must be at least as long as
        // _is_uselines.
        for (int i = 0; i < data_New._is_uselines.Length; i++)
        {
            propusebuttons[i].init(data_New._is_uselines[i] ? 1 : 0);
            gameControl_Pass11CX._list_lines[i].gameObject.SetActive(data_New._is_uselines[i]);
        }
    }
    protected override void OpenInit() {
        data_New = Pass11Service_New.instance.data;
    }
    public override void ChangeView_open() {
        base.ChangeView_open();
        // TwoInit runs after the controller's own setup so the saved line visibility is applied
        // last.
        gameControl_Pass11CX.StartGame();
        First_GameInit();
        TwoInit();
    }
    public void Btn_Useitem1100_Fail() {
        
    }
    public void Btn_Useitem1100_End() {
        gameControl_Pass11CX._list_lines[0].Show();
        propusebuttons[0].init(1);
    }
    public void Btn_Useitem1101_Fail() {
        
    }
    public void Btn_Useitem1101_End() {
        // Item 1101 maps to index 2 and item 1102 to index 1, so item order differs from index
        // order.
        gameControl_Pass11CX._list_lines[2].Show();
        propusebuttons[2].init(1);
    }
    public void Btn_Useitem1102_Fail() {
        
    }
    public void Btn_Useitem1102_End() {
        gameControl_Pass11CX._list_lines[1].Show();
        propusebuttons[1].init(1);
    }
}
