/*
 * Steps the scene dialogue one call at a time, choosing lines by data._chatstate and, within a
 * state, by the counter _count. State 2 shows three entries in turn, each with a camera move, and
 * closes them on the fourth call. State 4 shows one entry, then closes it and moves the camera to
 * the eldest daughter. init resets the counter and plays the first step; init1 only resets and
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass2ChatService : MonoBehaviour
{
    public List<ChatModule_pass11_1> _chat1;
    private int _count = 0;

    public NGUIAtlas _altas;
    public Pass4Data data;
    public void PlayChat()
    {
        if(data._chatstate==0)
        {
            _chat1[0].ShowSprite_tupian(_altas, false);
        }

        if(data._chatstate==1)
        {
            CloseAllChats();
            _chat1[1].ShowSprite_xiangfa(true);
        }

        if(data._chatstate==2)
        {
            // _count 0, 1 and 2 show entries 2, 3 and 4 with camera targets -917, -160 and -600.
            // At 3, the chats close and the counter resets.
            if(_count<3)
            {
            CloseAllChats();
                if(_count==0)
                {
                    Pass4Service.instance.MoveCamrea(-917,true);

                }
                if(_count==1)
                {
                    Pass4Service.instance.MoveCamrea(-160,true);

                }
                if(_count==2)
                {
                    Pass4Service.instance.MoveCamrea(-600,true);

                }
                _chat1[_count+2].ShowString_duihua(true);
                _count++;
            }
            else if(_count==3)
            {
                init1();
                
            }
        }

        if(data._chatstate==3)
        {
            init1();
            Pass4Service.instance.MoveCamrea(-160,true);
            _chat1[5].ShowSprite_xiangfa(true);
        }

        if(data._chatstate==4)
        {
            // Shares _count with state 2; calling init first zeroes it, so the first call shows
            // entry 6.
            if(_count==0)
            {
                Pass4Service.instance.MoveCamrea(-160,true);
                _chat1[6].ShowString_duihua(true);
                _count=1;
            }
            else
            {
                init1();
                Pass4Service.instance.MoveCameraToEldestDaughter();
            }
        }
    }

    public void CloseAllChats()
    {
        for (int i = 0; i < _chat1.Count; i++)
        {
            _chat1[i].CloseChat(false);
        }
    }

    public void init()
    {
        CloseAllChats();
        _count = 0;
        PlayChat();
    }

    public void init1()
    {
        _count = 0;
        CloseAllChats();
    }
}
