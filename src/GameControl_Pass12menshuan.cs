/*
 * Holds two lists of slot services, _l1 and _l2, each slot with an _isnull flag, and the game is
 * won when every slot in both lists is null. Btn_addnull nulls the last non-null slot of _l1.
 * Changenull swaps the flags of the first slot in each list. Backnull shifts _l2 flags one place
 * toward the end and sets the first to not null. Only Btn_addnull and Backnull call OverGame after
 * their change.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControl_Pass12menshuan : GameControl_
{
    public List<pass12_mushuan_service> _l1;
    public List<pass12_mushuan_service> _l2;
    [Space(20)]
    public ChuanghuSer _chaunghu;
    public Pass12_Data_New data;
    protected override void GameInit() {
        data = Pass12Service_New.instance.data;
        for (int i = 0; i < _l1.Count; i++) {
            _l1[i].Init();
        }
        for (int i = 0; i < _l2.Count; i++) {
            _l2[i].Init();
        }
    }
    protected override void DataInit() {
        
    }
    protected override void GameOver() {
        // The guard keeps a repeat win from resetting _thinkindex to 5.
        if (!data._is_jiemi2_gameover) {
            data._is_jiemi2_gameover = true;
            data._thinkindex = 5;
        }
        
        Pass12Service_New.instance._Pass12MenshuanService.ButtonClick_Close();
        _chaunghu.Btn_open();
        Pass12Service_New.instance._Npc_zyn_Service.ShowState(1);
        Pass12Service_New.instance._chatservice.Btn_Click_LFR();
    }
    protected override bool IsGameOver() {
        for (int i = 0; i < _l1.Count; i++)
        {
            if (!_l1[i]._isnull) {
                return false;
            }
        }
        for (int i = 0; i < _l2.Count; i++)
        {
            if (!_l2[i]._isnull) {
                return false;
            }
        }
        return true;
    }
    public void Btn_addnull() {
        // Searches from the end, so flags [null, set, set] become [null, set, null]; if all are
        // null nothing changes.
        for (int i = _l1.Count-1; i >= 0; i--) {
            if (!_l1[i]._isnull) {
                _l1[i].ChageState(true);
                break;
            }
        }
        OverGame();
    }
    public void Changenull() {
        bool firstIsNull = false;
        // _l2[0] is read first because it is overwritten before _l1[0] takes its old value.
        firstIsNull = _l2[0]._isnull;
        _l2[0].ChageState(_l1[0]._isnull);
        _l1[0].ChageState(firstIsNull);
    }
    public void Backnull() {
        // Running from the end reads each flag before it is overwritten; e.g. [a,b,c] becomes
        // [false,a,b].
        for (int i = _l2.Count-1; i >0 ; i--) {
            _l2[i].ChageState(_l2[i-1]._isnull);
        }
        _l2[0].ChageState(false);
        OverGame();
    }
}
