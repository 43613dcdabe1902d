/*
 * Runs a five-click round over paired items in _list_lws: item k and item k+5 open together for
 * step _curcount. Each item click increments _clickcount, stores itself in _zhongzhuanDZ and calls
 * OverGame. IsGameOver updates the count sprite, and if the stored item has _is_cur set it
 * advances _curcount, opening the next pair and closing the previous one. After five clicks the
 * round succeeds if all five were correct, otherwise GameInit reruns after Delaytime.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControl_Pa11DZ : GameControl_
{
    public int _clickcount;
    public int _curcount;
    public List<pass11_dz_lw> _list_lws;
    public UISprite _lable;
    public List<int> _curstring;
    public pass11_dz_lw _zhongzhuanDZ;
    public Pass11Data_New data;
    protected override void GameInit() {
        _zhongzhuanDZ = null;
        data = Pass11Service_New.instance.data;
        _clickcount = 0;
        _curcount = 0;
        // The sprite name is the number of clicks left, so it starts at "5" and counts down to
        // "0".
        _lable.spriteName = (5-_clickcount).ToString();
        _lable.MakePixelPerfect();
        // ShowNex and CloseLast index up to _curcount+5, so the list needs at least ten items.
        for (int i = 0; i < _list_lws.Count; i++) {
            _list_lws[i].Init();
        }
        ShowNex();
    }
    protected override void DataInit() {
        
    }
    protected override void GameOver() {
        Pass11Service_New.instance._sf.CloseShow();
        Pass11Service_New.instance.data._is_btnshifa_click = true;
        Pass11Service_New.instance._Pass11DZService.ButtonClick_Close();
        Pass11Service_New.instance._NPC_ZYNService.Shuaidao();
    }
    protected override bool IsGameOver() {
        if (_clickcount>0) {
            _lable.spriteName = (5-_clickcount).ToString();
            _lable.MakePixelPerfect();
        }
        // _zhongzhuanDZ is null after GameInit, so this relies on an item click having set it
        // before OverGame runs.
        if (_zhongzhuanDZ._is_cur) {
            _curcount++;
            ShowNex();
            CloseLast();
        }
        // Example: five clicks with five correct plays the sound and returns true; five clicks
        // with three correct schedules GameInit, which zeroes both counts.
        if (_clickcount == 5) { 
            if (_curcount == 5) {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_brokenSword);
                return true;
            }
            else {
                Delaytime(()=> {
                    GameInit();
                });
                return false;
            }
        }
        else {
            return false;
        }
    }
    public void ShowNex() {
        if (_curcount<5) {
            _list_lws[_curcount].Open();
            _list_lws[_curcount+5].Open();
        }
    }
    public void CloseLast() {
        if (_curcount>0) {
            _list_lws[_curcount-1].Close();
            // Index _curcount+4 is (_curcount-1)+5, the partner of the item closed above.
            _list_lws[_curcount+4].Close();
        }
    }

}
