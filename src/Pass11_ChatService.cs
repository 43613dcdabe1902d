/*
 * Plays the lines that match the saved _chatStates. State 0 shows a picture bubble, 1 shows a
 * single line, 2 steps through four lines and then shows the other NPC's prop, and 3 toggles one
 * line on and off. Init closes every bubble before playing; Init1 only resets the step counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
/// <summary>
/// 对话管理
/// </summary>
public class Pass11_ChatService : MonoBehaviour
{
    public List<ChatModule_pass11_1> _chat1;
    int _count = 0;
    public  NGUIAtlas _altas;
    public Pass11Data_New data_New;
    public void PlayChat()
    {
       // Values other than 0 to 3 play nothing.
       if (data_New._chatStates==0)
       {
            Play0();
       }

       if (data_New._chatStates==1)
       {
            Play1();
       }
       if (data_New._chatStates==2)
       {
            Play2();
       }
       if (data_New._chatStates==3)
       {
            Play3();
       }
      
    }
    /// <summary>
    /// 开场时播放
    /// </summary>
    public void Init()
    {
        CloseAllChates();
        _count = 0;

        PlayChat();
    }

    /// <summary>
    /// 重新播放
    /// </summary>
    public void Init1()
    {

        _count =0;

        PlayChat();
    }

    private void Play0()
    {
        _chat1[0].ShowSprite_tupian(_altas , false);
    }
    private void Play1()
    {
        _chat1[1].ShowString_duihua(true);

    }
    private void Play2()
    {
        Pass11Service_New.instance.MoveCamrea(1400, true);

        // _count steps through _chat1[2] to _chat1[5]. On the fifth call, with _count at 4, it
        // resets, closes the bubbles and pops the prop button. States 2 and 3 need at least seven
        // entries in _chat1.
        if (_count < 4)
        {
            CloseAllChates();
            _chat1[2 + _count].ShowString_duihua(true);
            _count ++;
        }
        else
        {
            _count = 0;
            Pass11Service_New.instance._NPC_LFRService.ShowProp();
            CloseAllChates();
        }

    }
    private void Play3()
    {
        Pass11Service_New.instance.MoveCamrea(1400, true);

        if (_count == 0)
        {            
            _chat1[6].ShowString_duihua(true);
            _count = 1;
        }
        else
        {
            CloseAllChates();
            _count = 0;
        }

    }

    public void CloseAllChates()
    {
        for (int i = 0; i < _chat1.Count; i++)
        {
            _chat1[i].CloseChat();
        }
    }

   
}
