/*
 * Matching game: a selected pass11line is held in _line, and clicking a pass11bu target writes
 * that line's Id into data._isoverLine at the target's Id. IsGameOver compares data._isoverLine
 * with _curstring position by position. GameOver sets _iscxgameover, calls Openyifu, closes the
 * window and opens _sf with a callback that enters the DZ view; InterfaceGameOnver repeats that
 * sequence without setting the flag, for use when restoring a finished game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class GameControl_Pass11CX : GameControl_
{
    public pass11line _line;
    [Space(20)]
    public List<pass11line> _list_lines;
    public List<pass11bu> _list_bus;
    [Space(20)]
    public List<int> _curstring;
    public Pass11Data_New data;
    protected override void GameInit() {
        data = Pass11Service_New.instance.data;
        _line = null;
        Pass11Service_New.instance._sf.CloseShow();
        for (int i = 0; i < _list_lines.Count; i++) {
            _list_lines[i].Init();
        }
        for (int i = 0; i < _list_bus.Count; i++) {
            _list_bus[i]._sprite.color = Color.white;
            _list_bus[i]._sprite.alpha = 0.2f;
        }
    }
    protected override void DataInit(){
        for (int i = 0; i < _list_bus.Count; i++) {
            // Reapplies each target's saved value, which recolours it and writes the value back
            // into data._isoverLine.
            _list_bus[i].Init(data._isoverLine[i]);
        }
        if (data._iscxgameover) {
            GameOver();
        }
    }
    protected override void GameOver() {
        data._iscxgameover = true;
        Pass11Service_New.instance._NPC_ZYNService.Openyifu();
        Pass11Service_New.instance._Pass11CXService.ButtonClick_Close();
        Pass11Service_New.instance._sf.OpenShow(() => {
            Pass11Service_New.instance.Btn_EnterDZ();
        });
    }
    public void InterfaceGameOnver() {
        Pass11Service_New.instance._NPC_ZYNService.Openyifu();
        Pass11Service_New.instance._Pass11CXService.ButtonClick_Close();
        Pass11Service_New.instance._sf.OpenShow(() => {
            Pass11Service_New.instance.Btn_EnterDZ();
        });
    }
    protected override bool IsGameOver() {
        int num = 0;
        for (int i = 0; i < _list_bus.Count; i++) {
            // num drops to 0 on any mismatch, so it reaches the count only if every position
            // matches; e.g. [0,2,1] against [0,2,1] gives 3, but a mismatch in the last slot gives
            // 0. Both arrays need at least _list_bus.Count entries.
            num = data._isoverLine[i] == _curstring[i] ? num + 1 : 0;
        }
        if (num == _list_bus.Count) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Scale 1 is what pass11line treats as not selected.
    /// </summary>
    public void CloseAllLine() {
        for (int i = 0; i < _list_lines.Count; i++) {
            _list_lines[i].transform.localScale = Vector3.one;
        }
    }
}
