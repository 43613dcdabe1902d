/*
 * Runs a left/right arrow puzzle over a row of small flowers. GameInit shows every flower and
 * fills two queues in step: one holds the expected direction for each flower, taken from
 * _curstrngs, and the other holds the flower objects. Each arrow button sets the direction and
 * calls FlowersHideBool, which takes the next expected direction. A match hides the next flower
 * and calls OverGame; a miss restarts the puzzle through GameInit. IsGameOver turns true once no
 * flower is active, and GameOver marks the data and chains the service calls for the next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// PassJD1_Data_New data_New;
/// 解密一控制脚本
/// </summary>
public class GameControl_JD1_Fneg : GameControl_
{
    public List<GameObject> _list_smallFlowers;       //小红花集合
    PassJD1_Data_New data_New;          //引用数据库

    /// <summary>
    /// Read by index in step with _list_smallFlowers, so it needs at least as many entries;
    /// Btn_Left sends 0 and Btn_Right sends 1.
    /// </summary>
    public List<int> _curstrngs;        //正确的小红花集合
    public int _curDirction;       //当前朝向

    Queue<int> _OprationStack;                   //解谜操作栈
    Queue<GameObject> _OprationObjStack;         //解密操作对象栈

    [Space(10)]
    public List<Transform> _Btns;           //箭头按钮集合

    /// <summary>
    /// 解密开启预加载
    /// </summary>
    protected override void GameInit()
    {
        data_New = PassJD1_Service_New.instance.data;
        _curDirction = -1;
        _OprationStack = new Queue<int>();
        _OprationObjStack = new Queue<GameObject>();
        // Example: directions {0,1,1} expect Left, Right, Right. Pressing Left hides the first
        // flower, then pressing Left again is a miss, which shows all three flowers and refills
        // both queues from the start.
        for (int i = 0; i < _list_smallFlowers.Count; i++)
        {
            ItemsAni.SmallAni_Scale(_list_smallFlowers[i].transform);
            _list_smallFlowers[i].SetActive(true);
            _OprationStack.Enqueue(_curstrngs[i]);
            _OprationObjStack.Enqueue(_list_smallFlowers[i]);
        }
    }

    /// <summary>
    /// 解密成果预加载
    /// </summary>
    protected override void GameOver()
    {
        data_New._is_JM1_Over = true;
        PassJD1_Service_New.instance._JD1_fengService.ButtonClick_Close();
        PassJD1_Service_New.instance.closeDrag();
        PassJD1_Service_New.instance._zc.PlayShow(() =>
        {
            PassJD1_Service_New.instance._JD1_dsyService.YishuFlyAni();
        },()=> {
            PassJD1_Service_New.instance._JD1_chatService.Init();
            PassJD1_Service_New.instance.openDrag();
        }
        );

    }

    protected override bool IsGameOver()
    {
        for (int i = 0; i < _list_smallFlowers.Count; i++)
        {
            if (_list_smallFlowers[i].activeSelf)
            {
                return false;
            }
        }
        return true;
    }

    public void Btn_Left()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
        ItemsAni.SmallAni_Scale1(_Btns[0],.3f);
        _curDirction = 0;
        FlowersHideBool(_curDirction);
    }

    public void Btn_Right()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
        ItemsAni.SmallAni_Scale1(_Btns[1],.3f);
        _curDirction = 1;
        FlowersHideBool(_curDirction);
    }


    // 箭头点击操作
    void FlowersHideBool(int _Direction)
    {
        // Both queues are dequeued together only on a match; a miss replaces them through
        // GameInit, so they never drift apart.
        if (_OprationStack.Dequeue() == _Direction)
        {
            //小红花的依次隐藏
            _OprationObjStack.Dequeue().SetActive(false);
            _curDirction = -1;
            OverGame();
        }
        else
        {
            GameInit();
        }
    }

    /// <summary>
    /// 跳过游戏方法
    /// </summary>
    public override void JumpGame()
    {
        for (int i = 0; i < _list_smallFlowers.Count; i++)
        {
            _list_smallFlowers[i].SetActive(false);
        }
        GameOver();
    }
}
