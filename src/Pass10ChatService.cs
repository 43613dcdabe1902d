/*
 * Chooses which chat bubble to show when the player taps each character, driven by flags in the
 * shared level data. Awake stores this as the static instance. Tapping the tour fish toggles an
 * opening monologue until both earlier NPC tasks are done. After that it either enters the
 * close-up or advances that NPC's state and possibly shows the fragment image. Init resets the
 * toggle counter and closes every bubble.
 */
using System.Collections.Generic;

using UnityEngine;

public class Pass10ChatService : MonoBehaviour
{
    public List<ChatModule_pass11_1> _chat1;
    public ChatModule_pass11_1 _chat2;
    public ChatModule_pass11_1 _caht3;
    public ChatModule_pass11_1 _chat4;
    public ChatModule_pass11_1 _chat5;


    [Space(50)]
    public NGUIAtlas _altls;
    public Pass10Data_New data_New;

    public static Pass10ChatService instance;

    private int _count;

    private void Awake()
    {
        instance = this;
    }

    //旅游鱼红UI上
    public void Btn_Chat_LLY()
    {
        // While either NPC task flag is still false, taps alternate. The first tap shows the
        // monologue and sets _count to 1, and the second closes everything through Init.
        if (!data_New._is_lfr_cahan || !data_New._is_yn_shanshan)
        {
            if (_count == 0)
            {
                _chat1[0].ShowString_dubai(true);
                this._count = 1;
            }
            else
            {
                this.Init();
            }
        }else
        {
            // Both tasks are done but one of their animation flags is still false, so control
            // passes to the service's enter routine instead of a chat.
            if(!data_New._is_zyn_shanshan_ani || !data_New._is_lfr_cahan_ani)
            {
                Pass10Service_New.instance.Btn_EnterLLYch();

            }else
            {
                _chat2._Think.closeTishi(false);
                Pass10Service_New.instance._NPC_LLYService_pass10.ShowState2();
                if (data_New._is_getfive_1010)
                {
                    Playchat3();
                }
            }
        }
    }


    public void Btn_Chat_ZYN()
    {

        // Fires only when the butler pastry flag is unset and the two counts are exactly 1 and 2.
        if(!data_New._is_guanjiasb && this.data_New._subingcount_yn == 1 && data_New._subingcount_fr == 2)
        {
            Playchat4();
        }
    }

    public void Btn_Chat_LFR()
    {
        this._chat5._Think.closeTishi(false);
    }
    //旅游鱼说话
    public void Playchat2()
    {
        data_New._is_lly_say = true;
        this._chat2._Think.closeTishi(true);
        _chat2.ShowString_duihua(true);


    }
    //记忆碎片吐的白
    public void Playchat3()
    {
        // After a reset both counts start at -1, so the image shows only while each is below its
        // target of 1 and 2.
        if (this.data_New._subingcount_yn < 1 && this.data_New._subingcount_fr < 2)
        {
            _caht3.ShowSprite_tupian(_altls,false);
        }
    }

    public void Playchat4()
    {
        this._chat4.ShowString_duihua(false);
    }
    public void Playchat5()
    {
        this._chat5.ShowString_duihua(true);
    }

    public void CloseAllChats()
    {
        for (int i = 0; i < this._chat1.Count; i++)
        {
            this._chat1[i].CloseChat(false);
        }
        this._chat2.CloseChat(false);
        this._caht3.CloseChat(false);
        this._chat4.CloseChat(false);
        this._chat5.CloseChat(false);
    }

    public void Init()
    {
        this._count = 0;
        CloseAllChats();
    }

    public void Init1()
    {
        // Resetting first leaves _count at zero, so the following tap takes the monologue branch
        // whenever the NPC flags still send it there.
        this.Init();
        Btn_Chat_LLY();
    }


}
