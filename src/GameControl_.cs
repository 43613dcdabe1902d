/*
 * Base class for mini-games. StartGame runs the subclass's GameInit and then its DataInit.
 * OverGame does nothing until IsGameOver reports true; then it plays the shared transition, a
 * success sound and, half a second later, the subclass's GameOver. OpenShow and CloseShow switch
 * the game's object on and off, with a short scale pop on opening. MoshiPiPei and CheckQue match a
 * rolling window of recent inputs against an expected sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 游戏控制基类
/// </summary>
public abstract class GameControl_ : MonoBehaviour
{
    /// <summary>
    /// 游戏初始化
    /// </summary>
    protected abstract void GameInit();
    protected abstract void GameOver();
    /// <summary>
    /// 判断游戏是否结束
    /// </summary>
    protected abstract bool IsGameOver();

    /// <summary>
    /// 子对象激活时调用
    /// </summary>
    private void OnEnable()
    {
        StopCoroutine(DelayTimes());
    }

    private void OnDisable()
    {
        StopCoroutine(DelayTimes());
    }


    /// <summary>
    /// 开始游戏 
    /// </summary>
    public void StartGame()
    {
        GameInit();
        // DataInit runs second, so an override can restore saved state on top of what GameInit has
        // just set up.
        DataInit();
    }

    /// <summary>
    /// 游戏结束调用
    /// </summary>
    public void OverGame()
    {
        // Only a finished game gets the transition; when IsGameOver is false, the call does
        // nothing.
        if (IsGameOver())
        {
            PassManageService.instance_base._zc.PlayShow(() =>
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
                Delaytime(() =>
                {
                    GameOver();
                });
               
            }, null, false);
        }
    }

    /// <summary>
    /// 存档初始化
    /// </summary>
    protected virtual void DataInit()
    {

    }

    /// <summary>
    /// 保存小游戏记录
    /// </summary>
    public virtual void SaveMiniGameData()
    {

    }
    /// <summary>
    /// 保存小游戏数据
    /// </summary>
    protected virtual void RecordMiniGameData()
    {

    }

    /// <summary>
    /// 消失
    /// </summary>
    public virtual void CloseShow()   //消失    
    {
        // This is Unity's overloaded null check, so a call on a destroyed component does nothing
        // instead of throwing.
        if (this != null)
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    public virtual void OpenShow()  //出现
    {
        if (this != null)
        {
            this.gameObject.SetActive(true);
            ItemsAni.SmallAni_Scale(transform, 0.3f);
        }
    }

    public virtual void JumpGame()
    {
    }

    /// <summary>
    /// 动态密码复用
    /// </summary>
    /// <param name="_Length"></param>
    /// <param name="_curIndex"></param>
    /// <param name="_compreaInt"></param>
    public bool MoshiPiPei(int _Length, List<int> _curIndex, int _compreaInt, ref Queue<int> _creatque)
    {
        // The window is passed by ref, so a queue created here is handed back and reused on later
        // calls.
        if (_creatque == null)
        {
            _creatque = new Queue<int>();
        }

        // Until the window holds _Length inputs, each input is only stored; the first check runs
        // on the call that fills it.
        if (_creatque.Count < _Length)
        {
            _creatque.Enqueue(_compreaInt);
            if (_creatque.Count == _Length)
            {
                return CheckQue(_creatque, _curIndex);
            }
        }
        else
        {
            // Once the window is full, the oldest input drops out, so it always holds the latest
            // _Length values. Example with _Length 3 and expected {1,2,3}: inputs 5, 1, 2 fill it
            // and fail; input 3 slides it to 1, 2, 3 and returns true.
            _creatque.Dequeue();
            _creatque.Enqueue(_compreaInt);
            return CheckQue(_creatque, _curIndex);
        }

        return false;
    }
    /// <summary>
    /// 通用判断
    /// </summary>
    /// <param name="_que2"></param>
    /// <param name="_list"></param>
    private bool CheckQue(Queue<int> _que2, List<int> _list)
    {
        int _count = 0;
        Queue<int> _queTemp = new Queue<int>();

        // Walks the expected list and the queue together, moving each queued value into _queTemp.
        // The queue must hold at least _list.Count values, or Peek throws.
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == _que2.Peek())
            {
                _count++;
            }

            _queTemp.Enqueue(_que2.Dequeue());
        }

        // On a full match the queue is left empty, so matching starts over from the next input.
        if (_count == _list.Count)
        {
            return true;
        }
        else
        {
            // On a mismatch the values are put back in their original order, so the window keeps
            // sliding.
            _que2.Clear();
            for (int i = 0; i < _list.Count; i++)
            {
                _que2.Enqueue(_queTemp.Dequeue());
            }

            return false;
        }
    }

    /// <summary>
    /// 延迟执行
    /// </summary>
    /// <param name="_action"></param>
    /// <param name="_times"></param>
    /// <returns></returns>
    protected IEnumerator DelayTimes(UnityAction _action = null, float _times = 0.5f)
    {
        yield return new WaitForSeconds(_times);
        if (_action != null)
        {
            _action();
        }
    }

    protected virtual void Delaytime(UnityAction _action = null)
    {
        StartCoroutine(DelayTimes(_action , 0.5f));
    }
}
