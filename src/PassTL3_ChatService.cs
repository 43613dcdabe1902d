/*
 * Steps through scripted dialogue in _chat1, one bubble per ShowChat call, with the stage chosen
 * by data_New._chatstate and progress flags. The camera pans between 70 and 260 for alternating
 * speakers. _count tracks progress within a stage, and Init1 resets it to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class PassTL3_ChatService : MonoBehaviour
{
    public PassTL3_Data_New data_New;
    [Space(50)]
    public List<ChatModule_pass11_1> _chat1;
    public int _count;

    public void ShowChat()
    {
        // In state 3 the open bubbles are kept so the thought sprite stays on screen.
        if (data_New._chatstate != 3)
        {
            CloseAllChats();
        }

        if (data_New._chatstate == 0)
        {
            // Stage 0 shows bubbles 0 and 1, then moves to state 1. When the toufa flag is already
            // set, the stage 1 block below runs in the same call.
            if (_count < 2)
            {
                if (_count % 2 == 0)
                {
                    PassTL3_Service_New.instance.MoveCamrea(70);
                }
                else
                {
                    PassTL3_Service_New.instance.MoveCamrea(260);
                }
                _chat1[_count].ShowString_duihua();
                _count++;
            }
            if (_count == 2)
            {
                data_New._chatstate = 1;
                _count = 0;
            }
        }

        if (data_New._chatstate == 1 && data_New._is_toufagameOver)
        {
            if (_count < 2)
            {
                if (_count % 2 == 0)
                {
                    PassTL3_Service_New.instance.MoveCamrea(260);
                }
                else
                {
                    PassTL3_Service_New.instance.MoveCamrea(70);
                }
                _chat1[_count + 2].ShowString_duihua();
                _count++;
            }
            if (_count == 2)
            {
                PassTL3_Service_New.instance._PassTL3_xn_Service.BridShow();
                // Setting 999 keeps stage 1 from running again until Init1 resets _count.
                _count = 999;
            }
        }

        if (data_New._chatstate == 2 && data_New._is_guanjia_haveshi && data_New._is_guanjia_dis)
        {
            if (_count < 4)
            {
                if (_count % 2 == 0)
                {
                    PassTL3_Service_New.instance.MoveCamrea(260);
                }
                else
                {
                    PassTL3_Service_New.instance.MoveCamrea(70);
                }
                _chat1[_count + 4].ShowString_duihua();
                _count++;
                // Returning ends the call after each of bubbles 4 to 7; the call after the fourth
                // moves to state 3 and shows bubble 8.
                return;
            }
            if (_count == 4)
            {
                data_New._chatstate = 3;
                _chat1[8].ShowSprite_xiangfa();
            }
        }

        if (data_New._chatstate == 3 && !data_New._is_thinkgameover)
        {
            _chat1[8].ShowSprite_xiangfa();
        }

        if (data_New._chatstate == 4 && data_New._is_thinkgameover)
        {
            _chat1[9].ShowString_dubai();
        }
    }

    public void Init1()
    {
        _count = 0;
        ShowChat();
    }
    
    public void CloseAllChats()
    {
        for (int i = 0; i < _chat1.Count; i++)
        {
            _chat1[i].CloseChat();
        }
    }
}
