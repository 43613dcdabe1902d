/*
 * Mini-game that shows one large suipian image. GameInit hides all of them, DataInit shows the one
 * at _openindex, and IsGameOver always returns true.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControl_Pass6suipian : GameControl_ {
    [Space(30)]
    public int _openindex;
    public List<GameObject> _list_suipian_big;
    protected override void GameInit()
    {
        for (int i = 0; i < _list_suipian_big.Count; i++)
        {
            _list_suipian_big[i].SetActive(false);
        }
    }

    protected override void DataInit()
    {
        _list_suipian_big[_openindex].SetActive(true);
        
    }

    protected override void GameOver(){
        
    }

    protected override bool IsGameOver(){
        return true;
    }

    public override void JumpGame()
    {
        // Index 2 opens the suipian view with the Guizi view as its return target and hides
        // Guizi's return button. Any other index opens it with no return target.
        if (_openindex == 2)
        {
            Pass6_NewService.instance._SuipianService.OpenShow(Pass6_NewService.instance._GuiziService,false,true);
            Pass6_NewService.instance._GuiziService.CloseShowReturnBt();
        }
        else
        {
            Pass6_NewService.instance._SuipianService.OpenShow(null,false,true);
        }
    }

    
}
