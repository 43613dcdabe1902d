/*
 * Picks a chat bubble from _chatState in the shared data and toggles it on repeated taps through
 * _count. PlayChat dispatches to one state handler. Most handlers show a dialogue on the first tap
 * and close every bubble on the second, while states 3 and 6 show a picture or a monologue each
 * time. Init resets the toggle and plays the current state, and Init1 only resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass10_ChatService : MonoBehaviour
{
    public List<ChatModule_pass11_1> _chat1;
    public int _count;

    public NGUIAtlas _altas;

    public Pass10Data_New data_New;

    /// <summary>
    /// The checks are separate ifs, so a handler that changed _chatState would also trigger the
    /// next check; none of the shown handlers change it. A state outside 0 to 6 shows nothing.
    /// </summary>
    public void PlayChat(int index = -1)
    {
        if (data_New._chatState == 0)
        {
           State1(index);
        }


        if (data_New._chatState == 1)
        {
            State2();
        }
        if (data_New._chatState == 2)
        {
            State2_5();
        }

        if (data_New._chatState == 3)
        {
            State3();
        }

        if (data_New._chatState == 4)
        {
            State4();
        }

        if (data_New._chatState == 5)
        {
            State5();
        }

        if (data_New._chatState == 6)
        {
            State6();
        }



    }

    public void CloseAllChats()
    {
        for (int i = 0; i < this._chat1.Count; i++)
        {
            this._chat1[i].CloseChat(false);
        }
    }

    public void Init()
    {
        this._count = 0;
        CloseAllChats();
        // Called with the default index -1, which matches no case in State1, so nothing shows
        // while the state is 0.
        PlayChat();
    }

    public void Init1()
    {
        this._count = 0;
        CloseAllChats();

    }

    public void init2()
    {

    }

    /// <summary>
    /// Index 0 toggles the first dialogue through _count. The second tap closes only that bubble's
    /// hint, not every chat.
    /// </summary>
    void State1(int _index)
    {
        switch (_index)
        {
            case 0:
                if (_count == 0)
                {
                    _chat1[0].ShowString_duihua(true);
                    _count = 1;

                }
                else
                {
                    _count = 0;
                    _chat1[0]._Think.closeTishi(false);
                }
                break;

            // Cases 1 and 2 show their pictures only until the matching NPC task flag becomes
            // true.
            case 1:
                if (!data_New._is_yn_shanshan)
                    _chat1[1].ShowSprite_tupian(_altas,false);
                break;
            case 2:
                if (!data_New._is_lfr_cahan)
                    _chat1[2].ShowSprite_tupian(_altas, false);
                break;
        }
    }

    void State2()
    {
        if (_count == 0)
        {
            _count = 1;
            _chat1[3].ShowString_duihua(true);
            // This class never saves, so the flag reaches disk only when SaveRecordData is called
            // elsewhere.
            data_New._is_lly_say = true;
        }
        else
        {

            this._count = 0;
            CloseAllChats();
          
        }
    }

    /// <summary>
    /// Has no toggle, so every tap in state 3 shows the picture again.
    /// </summary>
    void State3()
    {
        _chat1[5].ShowSprite_tupian(_altas,false);
    }
    void State4()
    {
        if (_count == 0)
        {
            _count = 1;
            _chat1[6].ShowString_duihua(true);
        }
        else
        {

            this._count = 0;
            CloseAllChats();

        }
    }

    void State5()
    {
        if (_count == 0)
        {
            _count = 1;
            _chat1[7].ShowString_duihua(true);
        }
        else
        {
            _count = 0;
            CloseAllChats();
        }
    }

    /// <summary>
    /// Also has no toggle, so every tap in state 6 replays the monologue.
    /// </summary>
    void State6()
    {
        _chat1[8].ShowString_dubai(false);
    }


    void State2_5()
    {
        if (_count == 0)
        {
            _count = 1;
            _chat1[4].ShowString_duihua(true);
            data_New._is_lly_sya2 = true;

        }
        else
        {

            this._count = 0;
            CloseAllChats();

        }
    }
}
