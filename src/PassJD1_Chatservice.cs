/*
 * Chooses which dialog of _chat1 to show from the saved _ChatStates and the item 1401 flag. Some
 * dialogs toggle between shown and closed on alternate calls.
 */
using UnityEngine;

public class PassJD1_Chatservice : MonoBehaviour  {
    public PassJD1_Data_New data_New;
    [Space(30)]
    public System.Collections.Generic.List<ChatModule_pass11_1> _chat1;
    private int _count;
    private int _countjfr;

    public NGUIAtlas _altas;
    /// <summary>
    /// 一、初始通关的对话
    /// </summary>
    public void PlayChat()
    {
        #region 1.通关的对话
        // States 0 and 3 share _count: the first call shows the dialog and the next call closes
        // all of them.
        if (data_New._ChatStates == 0)
        {
            if (_count == 0)
            {
                _chat1[0].ShowString_duihua();
                _count += 1;
            }
            else
            {
                CloseAllChats();
                _count = 0;
            }
        }
        #endregion

        #region 2.卷面出现的对话
        // State 1 shows its dialog once and advances to 2. The else keeps that same call from also
        // running state 2, which closes all dialogs and shows chat 2's picture on every later
        // call.
        if (data_New._ChatStates == 1)
        {
            _chat1[1].ShowString_duihua();
            data_New._ChatStates = 2;
        }
        else if(data_New._ChatStates == 2)
        {
            CloseAllChats();
            _chat1[2].ShowSprite_xiangfa();
        }
        #endregion

        #region 3.系统间谍提示对话
        if (data_New._ChatStates == 3)
        {
            if (_count == 0)
            {
                _chat1[3].ShowString_duihua();
                _count = 1;
            }
            else
            {
                CloseAllChats();
                _count = 0;
            }
        }
        #endregion
    }
    /// <summary>
    /// 二、卷面对话
    /// </summary>
    public void PlayChatForJFR()
    {
        #region 卷面人空洞状态
        // Before item 1401 is used, chat 4 shows a picture; after that, calls alternate between
        // showing chat 5 and closing everything.
        if (!data_New._is_useitem1401)
        {
            _chat1[4].ShowSprite_tupian(_altas,false);
        }
        else
        {
            if (_countjfr == 0)
            {
                _chat1[5].ShowString_duihua();
                _countjfr = 1;
            }
            else
            {
                InitJFR();
            }
        }
        #endregion
    }

    /// <summary>
    /// Resets the toggle and plays at once, so in state 0 the first dialog appears; Init1 resets
    /// the toggle without showing anything.
    /// </summary>
    public void Init()
    {
        _count = 0;
        PlayChat();
    }
    public void InitJFR()
    {
        _countjfr = 0;
        CloseAllChats();
    }
    public void Init1()
    {
        CloseAllChats();
        _count = 0;
    }

    public void CloseAllChats()
    {
        for (int i = 0; i < _chat1.Count; i++)
        {
            _chat1[i].CloseChat(false);
        }
    }

}
