/*
 * Runs a ring-turning puzzle. Each Pass6huan in _list_huan holds an index, and the game counts as
 * over when every ring's _index equals the matching entry of _list_Curstring. On the first entry,
 * DataInit seeds the shared Pass6_NewData._huandata from _list_falseString; after that, rings are
 * restored from _huandata, and SaveMiniGameData copies the ring values back into it. On game over,
 * the Jinhe1Service held by Pass6_NewService ends its jump animation and opens the box.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControl_Pass6jinhe1 : GameControl_
{
    [Space(20)]
    public List<Pass6huan> _list_huan;

    public List<float> _list_Curstring;
    public List<int> _list_falseString;
    public Pass6_NewData data;
    protected override void GameInit()
    {
        data =Pass6_NewService.instance.data;
        for (int i = 0; i < _list_huan.Count; i++)
        {
            // Each ring starts at the _list_falseString entry with the same position, so that list
            // needs at least as many entries as _list_huan.
            _list_huan[i].HuanInit(_list_falseString[i]);
        }
    }

    protected override void DataInit()
    {
        if (data._is_firstenterjinhe1)
        {

            data._is_firstenterjinhe1 = false;
            // The first-entry flag is cleared before seeding, so later entries skip straight to
            // restoring from _huandata.
            for (int i = 0; i < _list_falseString.Count; i++)
            {
                data._huandata[i] =_list_falseString[i];
            }
            RecordMiniGameData();
            return;
        }
        RecordMiniGameData();
        
    }

    protected override void GameOver()
    {
        Pass6_NewService.instance._Jinhe1Service._jump.OverPlayshow();
        Pass6_NewService.instance._Jinhe1Service.showopen();
    }

    protected override bool IsGameOver()
    {
        for(int i = 0; i < _list_huan.Count; i++)
        {
            // An int index is compared with a float target; for example, target 3.0 matches index
            // 3.
            if (_list_huan[i]._index !=_list_Curstring[i])
            {
                
                return false;
            }
        }
        return true;
    }

    public override void SaveMiniGameData()
    {
        for(int i = 0; i < _list_huan.Count; i++)
        {
            data._huandata[i] = _list_huan[i].GetVlaue();
        }
    }

    protected override   void RecordMiniGameData()
    {
        for(int i = 0; i < _list_huan.Count; i++)
        {
            _list_huan[i].Setvalue(data._huandata[i]);
        }
    }

    public override void JumpGame()
    {
        GameOver();
    }

}
