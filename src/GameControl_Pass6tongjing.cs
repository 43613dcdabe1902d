/*
 * Symbol-wheel puzzle: each entry of _list_fuwens is compared with the solution _curString, and
 * the wheel indices persist in data._fuwenindex. On first entry the wheels start from
 * _FlaseString; later entries restore the saved indices. Solving it plays a sound, closes the skip
 * control, sets _is_tongjingjiemiOver and lets TongjingService start the transition.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControl_Pass6tongjing : GameControl_
{
    //结局正确答案
    [Space(20)]
    public List<Fuwne> _list_fuwens;
    public List<int> _curString;
    public List<int> _FlaseString;


    public Pass6_NewData data;
    protected override void GameInit()
    {
        data = Pass6_NewService.instance.data;

    }

    protected override void GameOver()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_didongshanyao);
        Pass6_NewService.instance._TongjingService._jump.OverPlayshow();
        // Set before Isend2, which only proceeds when this flag is true.
        data._is_tongjingjiemiOver = true;
        Pass6_NewService.instance.ShowFireTool();
        Pass6_NewService.instance._TongjingService.Isend2();
    }

    protected override void DataInit()
    {
        //游戏开始，字符棍子翻滚
        if (data._is_firstenterTongjingGame)
        {
            // Clearing the flag makes later entries restore the saved indices instead of reseeding
            // them.
            data._is_firstenterTongjingGame = false;
            for (int i = 0; i < _FlaseString.Count; i++)
            {
                data._fuwenindex[i] = _FlaseString[i];
            }
            RecordMiniGameData();
        }
        else
        {
            RecordMiniGameData();

        }
    }
    protected override bool IsGameOver()
    {
        // Counts the matching prefix and stops at the first mismatch. For example, solution
        // [2,0,3] with wheels at [2,1,3] gives a=1, so the result is false; an empty solution
        // gives true.
        int a = 0;
        for (int i = 0; i < _curString.Count; i++)
        {
            if (_list_fuwens[i].GetCurIndex == _curString[i])
            {
                a++;
            }
            else
            {
                break;
            }
        }
        if (a == _curString.Count)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void JumpGame()
    {
        for (int i = 0; i < _list_fuwens.Count; i++)
        {
            _list_fuwens[i].FuwneInit(_curString[i]);
            SaveMiniGameData();
            OverGame();
        }
    }

    public override void SaveMiniGameData()
    {
        for (int i = 0; i < _list_fuwens.Count; i++)
        {
            data._fuwenindex[i] = _list_fuwens[i].GetCurIndex;
        }
    }
    protected override void RecordMiniGameData()
    {
        for (int i = 0; i < _list_fuwens.Count; i++)
        {
            _list_fuwens[i].FuwneInit(data._fuwenindex[i]);
        }
    }
}
