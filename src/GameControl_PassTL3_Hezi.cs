/*
 * Runs a box-lock puzzle built from RollerLockService rollers. The roller ids are loaded from and
 * saved to the shared PassTL3_Data_New box data. On the first entry, the starting sequence is
 * copied into that data before the rollers are initialised from it. Later entries restore the
 * saved positions. The puzzle is solved when each roller's curId matches the target list, and then
 * the box is marked over and opened.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameControl_PassTL3_Hezi : GameControl_
{
    public List<int> _startString;
    public List<int> _curstring;

    [Space(20)]
    public List<RollerLockService> _list_moulde;

    public PassTL3_Data_New data;

    protected override void GameInit() {
        data = PassTL3_Service_New.instance.data;
        OpenShow();
        ItemsAni.SmallAni_Scale(transform,0.3f);
    }

    protected override void DataInit() {
        if (data._is_first_enterbox)
        {
            data._is_first_enterbox = false;
            // Copies _startString.Count entries, so _box_data must hold at least that many slots.
            for(int i= 0; i < _startString.Count; i++)
            {
                data._box_data[i] = _startString[i];
            }
            RecordMiniGameData();
        }
        else
        {
            RecordMiniGameData();
        }
    }

    protected override void GameOver() {
        CloseShow();
        data._is_boxgameOver = true;
        PassTL3_Service_New.instance._PassTL3_HeziService.OpenBox();
    }

    public void GameOver_Interface(int _index)
    {
        // Writes the current roller ids into the data before OverGame, so the positions survive a
        // reload.
        SaveMiniGameData();
        OverGame();
    }

    protected override bool IsGameOver() {
        // The loop length comes from _curstring while _list_moulde is indexed, so _list_moulde
        // needs at least as many rollers.
        for (int i = 0; i < _curstring.Count; i++)
        {
            if (_list_moulde[i].curId != _curstring[i])
            {
                return false;
            }
        }
        return true;
    }

    public override void SaveMiniGameData()
    {
        for (int i = 0; i < _curstring.Count; i++)
        {
            data._box_data[i] = _list_moulde[i].curId;
        }
    }

    protected override void RecordMiniGameData() {
        for (int i = 0; i < _list_moulde.Count; i++)
        {
            _list_moulde[i].init(data._box_data[i]);
        }
    }
}
