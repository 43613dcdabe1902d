/*
 * Runs the Think2 click puzzle. Each Pass4Think2Click holds a position index, a click on item Id
 * steps items 0 through Id one position, and the puzzle is solved once every item reports Isover.
 * _curString is the starting layout: it is copied into Pass4Data on first entry, and after that
 * the saved _clicksstate is replayed. SaveMiniGameData writes the current indexes back after each
 * click. Finishing, by play or by JumpGame, sets _is_think2over and swaps the closed object for
 * the open one.
 */
using DG.Tweening;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameControl_Think2Service : GameControl_
{
    [Space(32)]
    public List<Pass4Think2Click> _list_Clicks;
    public List<int> _curString;
    [Space(20)]
    public ZCService _zc;
    [Space(10)]
    public GameObject _open;
    public GameObject _close;
    public Pass4Data data;
    protected override void GameInit()
    {
        data = Pass4Service.instance.data;
        for (int i = 0; i < _list_Clicks.Count; i++)
        {
           // Lays out the default layout, which DataInit then overrides with saved state.
           // _curString needs at least as many entries as _list_Clicks.
           _list_Clicks[i].Init(_curString[i]);
        }
        _close.SetActive(true);
        _open.SetActive(false);
    }



    protected override void DataInit()
    {
        // Both branches end in RecordMiniGameData. On first entry the save is seeded from
        // _curString first, so both paths give the same layout.
        if (data._is_firstenter_think2)
        {
            data._is_firstenter_think2 = false;
            for (int i = 0; i < _curString.Count; i++)
            {
                data._clicksstate[i] = _curString[i];
            }
            RecordMiniGameData();
        }
        else
        {
            RecordMiniGameData();
        }
    }

    protected override void GameOver()
    {
        Pass4Service.instance._Think2Service._jump.OverPlayshow();
        CloseShow();
        data._is_think2over = true;
        _close.SetActive(false);
        _open.SetActive(true);
    }

    protected override bool IsGameOver()
    {
        {

            var countright = 0;
            for (int i = 0; i < _list_Clicks.Count; i++)
            {
                if (_list_Clicks[i].Isover)
                {
                    countright++;

                }
            }
            // An empty list also counts as solved, since 0 equals 0.
            if (countright == _list_Clicks.Count)
            {
                return true;
            }
            else
                return false;



        }
    }

    public override void SaveMiniGameData()
    {
        for (int i = 0; i < _list_Clicks.Count; i++)
        {
            data._clicksstate[i] = _list_Clicks[i].Index;
        }
    }

    protected override void RecordMiniGameData()
    {
        for (int i = 0; i < _list_Clicks.Count; i++)
        {
            _list_Clicks[i].Init(data._clicksstate[i]);
        }
        
    }
    public void ClicksClick(int _id)
    {
        // Inclusive bound: clicking item 2 steps items 0, 1 and 2, so earlier items move with
        // every click.
        for (int i = 0; i <= _id; i++)
        {
            _list_Clicks[i].Clicktheitem();
        }
    }

    public override void JumpGame()
    {
        for (int i = 0; i < _list_Clicks.Count; i++)
        {
            // Forces every item to index 0 and marks it solved, so IsGameOver passes inside
            // OverGame.
            _list_Clicks[i].Move(0);
            _list_Clicks[i].Isover = true;
        }

        OverGame();
        Pass4Service.instance._Think2Service._jump.OverPlayshow();
    }
}
