/*
 * Runs a sequence puzzle: each check pushes the latest input value into a sliding window, and the
 * game ends when that window matches the target sequence. GameInit takes the shared level data,
 * plays the skip-button animation, resets every item and empties the window. GameOver marks box 3
 * as finished, closes the view and tells the box service to refresh its state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameControl_pass10_1 : GameControl_
{
    public GameObject _jump_btn;
    public List<Pass10Hezi3_Item> _list_items;
    public int _Count;

    public List<int> _curstring;

    Queue<int> _zhongzhunaQue;
    List<int> _zhongzhuanlist;
    public int _zhongzhuanint;

    Pass10Data_New data;

    public ItemsAni _jump;
    protected override void GameInit()

    {
        data = Pass10Service_New.instance.data;
        JumpBool();
        for (int i = 0; i < _list_items.Count; i++)
        {
            _list_items[i].Init();
        }
        _Count = 0;
        _zhongzhunaQue = new Queue<int>();
        _zhongzhuanlist = new List<int>();
    }

    protected override void DataInit()
    {

    }

    protected override void GameOver()
    {
        _jump.OverPlayshow();
        data._is_xiangzi3_gameover = true;
        this.CloseShow();
        Pass10Service_New.instance._Pass10Hezi3Service.ChangeHeziState();
    }



    /// <summary>
    /// Holds at most nine values. Below nine it waits, and on a mismatch the oldest value is
    /// dropped so the window slides by one. _curstring must have no more than nine entries, because
    /// the copied list holds nine.
    /// </summary>
    protected override bool IsGameOver()
    {

        _zhongzhunaQue.Enqueue(_zhongzhuanint);
        if (_zhongzhunaQue.Count < 9)
        {
            return false;
        }
        _zhongzhuanlist.Clear();
        foreach (var t in _zhongzhunaQue)
        {
            _zhongzhuanlist.Add(t);
        }
        for (int i = 0; i < _curstring.Count; i++)
        {

            if (_zhongzhuanlist[i] != _curstring[i])
            {
                _zhongzhunaQue.Dequeue();
                return false;

            }
        }

        return true;
    }

    public override void JumpGame()
    {
        _jump.OverPlayshow();
        GameOver();

    }

    public void Show()
    {
    }

    /// <summary>
    /// Only the first time does the skip animation get a callback, which sets _IsJump[0]. Later
    /// entries play the animation without it.
    /// </summary>
    void JumpBool()
    {
        _jump.LivingBreak();
        _jump.Bron();
        if (!data._IsJump[0])
        {
            _jump.PlayShow(() =>
            {
                data._IsJump[0] = true;
            });
        }
        else _jump.PlayShow();
    }
}
