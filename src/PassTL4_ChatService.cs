/*
 * Singleton that drives the level's dialogue as a state machine over data_New._npcchagestate and a
 * local step counter _count. Each PlayChat call checks the state and does one of three things:
 * shows the next line in _chat1, pans the camera, or starts a _zc.PlayShow transition that changes
 * the visible NPCs and advances the state. Init clears the chats, resets _count and plays. Init1
 * only clears and resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassTL4_ChatService : MonoBehaviour
{
    public static PassTL4_ChatService instance;

    public PassTL4_Data_New data_New;

    /// <summary>
    /// Counts dialogue steps within the current state, and both Init and Init1 reset it to 0.
    /// </summary>
    public int _count;
    public GameObject _Btn_llr;
    void Awake()
    {
        instance = this;
    }

    public List<ChatModule_pass11_1> _chat1;
    public void PlayChat()
    {
        FlashBtn_llr();
        if (data_New._npcchagestate==0&& !data_New._zc1isover&&_count==0)
        {
            _count++;
            _chat1[0].ShowString_duihua(false);
            _chat1[0]._Think.overEvent.AddListener(() => { 
                data_New._npcchagestate = 1;
                data_New._zc1isover = true;
                PassTL4_Service_New.instance._zc.PlayShow(()=> { 
                    PassTL4_Service_New.instance._PassTL4_NpcControl.ChooseNpc(2);
                },()=> {
                    PlayChat(); 
                });
            });
        }

        if (data_New._npcchagestate == 1 && !data_New._zc2isover && data_New._dxjHideState!=3)
        {
            _chat1[1].ShowString_duihua(true);
        }

        if (data_New._npcchagestate==2&& !data_New._zc3isover)
        {
            if (_count<4)
            {
                HideAllChat();
                if (_count % 2 == 0)
                {
                    PassTL4_Service_New.instance.MoveCamrea(480, false);
                }
                else
                {
                    PassTL4_Service_New.instance.MoveCamrea(230, false);
                }
                _chat1[(_count + 2)].ShowString_duihua(true);
                _count++;
            }
            else if (_count == 4)
            {
                // The stage is marked over before the transition. On completion NPCs 3 and 0 are
                // shown, the state becomes 3 and Init resets _count, so state 3 starts at once.
                data_New._zc3isover = true;
                PassTL4_Service_New.instance._zc.PlayShow(()=> {
                    PassTL4_Service_New.instance._PassTL4_NpcControl.ChooseNpc(3, 0);
                    data_New._npcchagestate = 3;
                    Init();
                },()=> { 
                
                });
            }
        }
        if (data_New._npcchagestate == 3 && !data_New._zc4isover)
        {
            if (_count < 4)
            {
                HideAllChat();
                if (_count % 2 == 0)
                {
                    PassTL4_Service_New.instance.MoveCamrea(-40, false);
                }
                else
                {
                    PassTL4_Service_New.instance.MoveCamrea(480, false);
                }
                _chat1[(_count + 6)].ShowString_duihua(true);
                
                _count++;
            }
            else if (_count == 4)
            {
                // Ends with state 4 and hidden chats, and nothing further plays; _zc4isover is not
                // set here.
                data_New._npcchagestate = 4;
                Init1();
            }
        }
    }

    private void FlashBtn_llr()
    {
        // The llr button is hidden only while the state is 1.
        _Btn_llr.SetActive(data_New._npcchagestate != 1);
    }

    public void Init()
    {
        HideAllChat();
        _count = 0;
        PlayChat();
    }

    public void Init1()
    {
        _count = 0;
        HideAllChat();
    }

    public void HideAllChat()
    {
        for (int i = 0; i < _chat1.Count; i++)
        {
            _chat1[i].CloseChat(false);
        }
    }
}
