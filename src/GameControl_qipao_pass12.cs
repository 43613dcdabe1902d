/*
 * Runs the bubble minigame as up to three rounds, with the current round held in the shared
 * `_qipaoindex`. GameInit hides every round object and initialises the shared show player.
 * DataInit then opens the saved round. Each finished round advances the index and calls JumpGame
 * and then ShowNext. When the index reaches 3 the game counts as over, and a show switches the
 * other NPC to its first state.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameControl_qipao_pass12 : GameControl_
{
    public List<Npc_dxj_paopao_lunshu> _listlanshu;
    ZCService _zc;
    public Pass12_Data_New data;
    protected override void GameInit()
    {
        data =  Pass12Service_New.instance.data;
        _zc = Pass12Service_New.instance._zc;
        for (int i = 0; i < _listlanshu.Count; i++)
        {
            _listlanshu[i].Close();
        }
        _zc.Init();
    }

    protected override void DataInit()
    {
        // Indexes 0–2 select a round. At 3 every round is done, so no round is opened.
        if (data._qipaoindex < 3)
        {
            _listlanshu[data._qipaoindex].Init();
        }
    }

    protected override void GameOver()
    {
        
    }
    protected override bool IsGameOver()
    {
        if (data._qipaoindex == 3)
        {
            return true;
        }
        return false;

    }
    public void ShowNext()
    {
        if(data._qipaoindex < 3)
        {
            _listlanshu[data._qipaoindex].Init();
            IsGameOver();
        }
    }
    public override void JumpGame()
    {
        if (data._qipaoindex == 3)
        {
            // Setting this flag lets Npc_dxj_Service start accepting items, so it is set before
            // the show begins.
            data._is_lfr_show = true;
            _zc.PlayShow(delegate
            {
               Pass12Service_New.instance._Npc_llr_Service.ShowState(0);
            });
        }
       
    }
}
