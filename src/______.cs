/*
 * ChatModule_pass11_1 pairs a TishiAnimation_Think bubble with its text and sprite name, and
 * forwards each show or close call to that bubble. ChatServce_pass11_1 walks its _moule list one
 * entry per PlayChat call. Each call closes and hides the previous bubble and marks the first chat
 * as finished once the list is exhausted. It shows the next line only while that chat is
 * unfinished and _is_yntangxia is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;

[Serializable]
public class ChatModule_pass11_1
{
    public TishiAnimation_Think _Think;
    public string _chatcontent;

    public string _spriitename;   
    /// <summary>
    /// 弹出对话
    /// </summary>
    /// <param name="_isnotclose"></param>
    public void ShowString_duihua(bool _isnotclose = false)
    {
        _Think.init(_chatcontent, TishiAnimation_Think.ShowType.Duihua, _isnotclose);
    }
    /// <summary>
    /// 便捷显示
    /// </summary>
    public void ShowString_dh()
    {
        _Think.initDuihua(_chatcontent);
    }
    /// <summary>
    /// 弹出对白
    /// </summary>
    public void ShowString_dubai(bool _isnotclose = false)
    {

        _Think.init(_chatcontent, TishiAnimation_Think.ShowType.Dubai, _isnotclose);
       
    }
    /// <summary>
    /// 弹出图片
    /// </summary>
    /// <param name="_altas"></param>
    /// <param name="_isnotclose"></param>
    public void ShowSprite_tupian(NGUIAtlas _altas ,  bool _isnotclose = false)
    {

        _Think.init(_altas, _spriitename , _isnotclose);


    }
    /// <summary>
    /// 显示象法
    /// </summary>
    /// <param name="_isnotclose"></param>
    public void ShowSprite_xiangfa(bool _isnotclose = false)
    {
        _Think.init( _isnotclose);
    }

    public void CloseChat(bool _iskill = false)
    {
        _Think.closeTishi(_iskill);
    }

    public void CloseChat1()
    {
    }

  
}
public class ChatServce_pass11_1 : MonoBehaviour
{
    /// <summary>
    /// 当前对话索引
    /// </summary>
    private int _chatindex;

    public List<ChatModule_pass11_1> _moule;
    public List<ChatModule_pass11_1> _nullchat;
    [Space(20)]
    Pass11Data_New data_New;

    public void Init()
    {
        data_New = Pass11Service_New.instance.data;
        _chatindex = 0;
        // A chat already finished in saved data is not replayed, and the camera is left where it
        // is.
        if (!data_New._is_chat1over)
        {
            Pass11Service_New.instance.MoveCamrea(1400, true);
            PlayChat();
        }
    }

    public void PlayChat()
    {
        if (_chatindex>0)
        {
            _moule[_chatindex -1]._Think.closeTishi(true);
            _moule[_chatindex - 1]._Think.mainObj.SetActive(false);
        }


        // Example with three entries: the first three calls show entries 0, 1 and 2. The fourth
        // closes entry 2, finds _chatindex equal to 3, sets _is_chat1over and pops the prop
        // button.
        if (_chatindex == _moule.Count)
        {
            data_New._is_chat1over = true;
            Pass11Service_New.instance._NPC_LFRService.ShowProp();
        }

        // Without _is_yntangxia the index does not advance, so the same line is offered again on
        // the next call.
        if (!data_New._is_chat1over && _chatindex < _moule.Count &&data_New._is_yntangxia)
        {

            _moule[_chatindex]._Think.init(_moule[_chatindex]._chatcontent , TishiAnimation_Think.ShowType.Duihua, false);
          
            _chatindex++;
         
        }
    }

    public void Plachat2()
    {

        if (data_New._is_useitem_1103)
        {
            // The hint appears only after item 1103 has been used and while prop 1104 or 1105 is
            // still false.
            if (!data_New._propHandPicDic[1104] || !data_New._propHandPicDic[1105])
            {
                Pass11Service_New.instance._NPC_LFRService._tishi_think.init(  "首饰不利于养胎，你还是把这些收起来吧！" , TishiAnimation_Think.ShowType.Duihua , false);
            }
        }


    }

}
