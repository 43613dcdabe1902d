/*
 * Manages one round of bubbles. Init shows the round and resets each bubble. Each popped bubble
 * increments `_index`, and when it equals `_curstring` the round closes, the shared `_qipaoindex`
 * advances, and the game controller either finishes or opens the next round.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Npc_dxj_paopao_lunshu : MonoBehaviour
{
    public int _index;
    public int _curstring;
    public GameControl_qipao_pass12 _game;
    public List<Npc_dxj_paopaop_pass12> _listpaopao;
    public void Init()
    {
        _index = 0;
        gameObject.SetActive(true);
        for (int i = 0; i < _listpaopao.Count; i++)
        {
            _listpaopao[i].Init();
        }
    }
    public void Isover()
    {
        if (_index == _curstring)
        {
            // The index is bumped first so that JumpGame and ShowNext both see the next round. At
            // 3, JumpGame runs the finale and ShowNext does nothing.
            Pass12Service_New.instance.data._qipaoindex++;
            Close();
            _game.JumpGame();
            _game.ShowNext();
        }
    }
    public void Close()
    {
        gameObject.SetActive(false);
        for (int i = 0; i < _listpaopao.Count; i++)
        {
            _listpaopao[i].Killseq();
        }
    }
}
