/*
 * Shujia view. Opening a book or the Tongjing view records progress in the pass data, and SetPress
 * plays each follow-up chat only once, guarded by _is_FirstChat flags.
 */
using UnityEngine;

public class ShuJiaService : ViewWindowService {
    [Space(30)]
    public BookService _jinjizhenfa;



    protected override void OpenInit(){
        
    }


    //jinjizhenfa
    public void Btn_Enter_Book1(){
        _jinjizhenfa.OpenBook();
        Pass6_NewService.instance.data._islookbooks[0] = true;
    }
    
    //tongj
    public void Btn_Enter_TongJing(){
        
        Pass6_NewService.instance._TongjingService.OpenShow(this,false,true);
        // The Tongjing view gets this view as its return target, and this view's own return button
        // is hidden.
        CloseShowReturnBt();
    }

    protected override void SetPress()
    {
        base.SetPress();
        
        
        // Chat 1 plays once after Book1 has been opened. Chat 2 plays once after the Tongjing
        // puzzle is solved, together with ChooseState on _Pass_dsyService.
        if (Pass6_NewService.instance.data._islookbooks[0] == true && Pass6_NewService.instance.data._is_FirstChat[1] == false)
        {
            Pass6_NewService.instance._Pass6_chatService.PlayChat(1);
            Pass6_NewService.instance.data._is_FirstChat[1] = true;
        }

        if (Pass6_NewService.instance.data._is_tongjingjiemiOver == true && Pass6_NewService.instance.data._is_FirstChat[2] == false)
        {
            Pass6_NewService.instance._Pass_dsyService.ChooseState(new int[]{1});
            Pass6_NewService.instance._Pass6_chatService.PlayChat(2);
            Pass6_NewService.instance.data._is_FirstChat[2] = true;
        }
        
    }



}
