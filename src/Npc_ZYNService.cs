/*
 * Sets up one NPC from saved level data and moves it through its story states. Init resets
 * everything in First_GameInit, then TwoInit replays the saved flags in order, so a later flag's
 * ChoseState wins over an earlier one. The button handlers set flags and _chatStates on the shared
 * Pass11Data_New, switch states, and restart the chat service so it plays the lines for the new
 * chat state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
/// <summary>
/// ZYNService
/// </summary>
public class Npc_ZYNService : MonoBehaviour , IInit
{
    public GameObject _yifuclose;
    public GameObject _yifuopen;
    Pass11Data_New data_New;
    [Space(20)]
    public List<GameObject> _list_states;
    public  NGUIAtlas _altas;

   

    ZCService _zcservice;
    [Space(20)]

    public PropUseButtonService propUseButton;
    public PropButtonService[] propButtons;

    public GameObject _antaibook;
    [Space(20)]
    public GameObject _blackflower;

    public void Init()
    {
        data_New = Pass11Service_New.instance.data;
        _zcservice = Pass11Service_New.instance._zc;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
       
       Closeyifu();
       ChoseState(0);
       // The use button starts in its first state and moves to state 1 only once _is_useitem_1103
       // is set.
       propUseButton.init(0);

        _antaibook.SetActive(false);
        for (int i = 0; i < propButtons.Length; i++)
        {
           // Each prop button's propId must be a key in _propHandPicDic, or the dictionary lookup
           // throws.
           propButtons[i].init(data_New._propHandPicDic[propButtons[i].propId]);
        }



        _blackflower.SetActive(false);

    }

    public void TwoInit()
    {
        if (data_New._iscxgameover)
        {
            Openyifu();
        }
        if (data_New._is_ynshuaidao)
        {
            ChoseState(2);
            Pass11Service_New.instance._Pass11ChatService.CloseAllChates();
            Pass11Service_New.instance._Pass11ChatService.Init1();
        }

        // This is checked after _is_ynshuaidao, so when both are set, state 3 replaces state 2.
        if (data_New._is_yntangxia)
        {
            ChoseState(3);
        }


        if (data_New._is_useitem_1103)
        {
            _antaibook.SetActive(true);
            propUseButton.init(1);
        }
        // Restarts the chat when either prop 1104 or 1105 is still false, but only once
        // _is_yntangxia is set.
        if (!data_New._propHandPicDic[1104]|| !data_New._propHandPicDic[1105])
        {
            if (data_New._is_yntangxia)
            {
                Pass11Service_New. instance._Pass11ChatService.CloseAllChates();
                Pass11Service_New.instance._Pass11ChatService.Init1();
            }
        }
    }
    /// <summary>
    /// 衣服出现
    /// </summary>
    private void Closeyifu()
    {
        _yifuclose.SetActive(true);
        _yifuopen.SetActive(false);

    }
    /// <summary>
    /// 衣服打开
    /// </summary>
    public void Openyifu()
    {
        _yifuclose.SetActive(false);
        _yifuopen.SetActive(true);
    }
    /// <summary>
    /// 被来福摔了一下
    /// </summary>
    public void Shuaidao()
    {

        // State 1 shows for 0.5 s before state 2, and the flags and chat state change only when
        // state 2 appears.
        Sequence _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {
            ChoseState(1);
        });
        _seq.AppendInterval(0.5f);
        _seq.AppendCallback(() =>
        {
            ChoseState(2);
            data_New._is_ynshuaidao = true ;
            data_New._chatStates = 1;
            Pass11Service_New.instance._Pass11ChatService.CloseAllChates();
            Pass11Service_New.instance._Pass11ChatService.Init1();
        });
       
    }

    public void Tangxia()
    {
        data_New._is_yntangxia = true;
        ChoseState(3); 
      
    }

   

    /// <summary>
    /// 开场对白游戏管理器控制
    /// </summary>
    public void Btn_Click_s1()
    {
        // Works only before any later chat state is reached; once _chatStates is above 0, this
        // button does nothing.
        if (data_New._chatStates > 0) return;
        Pass11Service_New.instance._Pass11ChatService.Init1();
    }
    /// <summary>
    /// 升级对白控制
    /// </summary>
    public void Btn_Click_s3()
    {
        data_New._is_yntangxia = true;
        data_New._chatStates = 2;
        // The flags are set before the eye-style transition, so the chat that restarts afterwards
        // finds _chatStates at 2. The NPC swap runs when the closing animation ends, and the chat
        // restarts when the opening animation ends.
        _zcservice.PlayShow(() => { Pass11Service_New.instance._NPC_ZYNService.Btn_ChangeNPC_State(); }, () => { Pass11Service_New.instance._Pass11ChatService.Init1(); }, true);
    }
    /// <summary>
    /// 抱起来福控制
    /// </summary>
    public void Btn_ChangeNPC_State()
    {
        Tangxia();
        Pass11Service_New.instance._NPC_LFRService.ShowState(0);
        Pass11Service_New.instance.MoveCamrea(1400, true);

    }
    /// <summary>
    /// 当点击首饰交给泡芙后，，
    /// </summary>
    public void Btn_Useitem_1103_End()
    {
        data_New._is_useitem_1103 = true;
        _antaibook.SetActive(true);
        propUseButton.init(1);
        data_New._chatStates = 3;
        Pass11Service_New.instance._Pass11ChatService.CloseAllChates();
        Pass11Service_New.instance._Pass11ChatService.Init1();
    }



    /// <summary>
    /// 0表示正常，1表示被摔了一下；2表示摔晕了
    /// </summary>
    /// <param name="_state"></param>
    public void ChoseState(params int[] _state)
    {
      
        for (int i = 0; i < _list_states.Count; i++)
        {
            _list_states[i].SetActive(false);
        }

        for (int a = 0; a < _state.Length; a++)
        {
            // Each listed index must be within _list_states. Several states can show at once, and
            // with no arguments all are hidden.
            _list_states[_state[a]].SetActive(true);
        }
      

    }

   
}
