/*
 * Plays scripted chat bubbles from _chatforbed according to data._ChatState, with _count carrying
 * progress between calls. Init1 must run first, because it fetches the shared data that PlayChat
 * reads.
 */
using Excel;
using System.Collections.Generic;
using UnityEngine;

public class Pass3ChatService : MonoBehaviour {

    public List<ChatModule_pass11_1> _chatforbed;
    public int _count;
    PassThreeData data;

    public void PlayChat()
    {
        if (data._ChatState == 0)
        {
            // In state 0 each call toggles the monologue: one call shows it and the next closes
            // every bubble.
            if (_count == 0)
            {
                _chatforbed[0].ShowString_dubai();
                _count = 1;
            }
            else
            {
                _count = 0;
                CloseAllChats();
            }
        }
        if (data._ChatState == 1)
        {
            _chatforbed[1].ShowSprite_xiangfa();
        }
        if(data._ChatState == 2 && data.isGameOver_sxjm == true)
        {
            // Each call advances one line: _count going 0→1 shows entry 2, then entries 3 and 4
            // follow. The call after entry 4 sets _chat2isover, reveals the key object and resets
            // _count, so the list needs at least five entries.
            if (_count < 3)
            {
                CloseAllChats();
                _count++;
                _chatforbed[1 + _count].ShowString_duihua();
            }
            else if (_count == 3)
            {
                data._chat2isover = true;

                PassThreeService.instance.getBigBedGameService().showKeyObj.SetActive(data._chat2isover);

                CloseAllChats();
                _count = 0;

            }
        }
    }

    public void Init()
    {
        _count = 0;
        PlayChat();
    }

    public void Init1()
    {
        data = PassThreeService.instance.data;
        _count = 0;
        CloseAllChats();
    }

    public void CloseAllChats()
    {
        for (int i = 0; i < _chatforbed.Count; i++)
        {
            _chatforbed[i].CloseChat();
        }
    }
}
