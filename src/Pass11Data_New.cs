/*
 * Holds this level's progress and stores it with the ES3 library. ResetData puts every field back
 * to its start value and then saves. SaveRecordData writes each field under a key equal to its
 * name, and ReadRecordData loads the same keys back, all from the file at _path with _settings. A
 * new field has to go into all three methods to survive a reload.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// 关卡数据管理
/// </summary>
public class Pass11Data_New : MonoBehaviour
{
    #region 路线数据  

    /// <summary>
    /// Save and load both use _path and _settings, so these have to be set before either is called.
    /// </summary>
    [HideInInspector]
    public ES3Settings _settings;
    [HideInInspector]
    public string _path;

    public List<int> _propList;
    public bool _isGameOver;
    public bool _isFirstInPass;
    public int _propBeginValue;
    public int _propEndValue;
    #region 道具图片显示队列
    /// <summary>
    /// Maps each prop id to whether it has been picked up. Unity does not serialize Dictionary
    /// fields, so this lives only in memory and in the ES3 file.
    /// </summary>
    [Header("道具")]
    [Space(10)]
    public Dictionary<int, bool> _propHandPicDic = new Dictionary<int, bool>();
    #endregion
    #region 穿线游戏


    [Header("穿线游戏")]
    [Space(20)]
    public bool _iscxgameover;
    public bool[] _is_uselines;
    public int[] _isoverLine;
    public bool _is_btnshifa_click;
    #endregion
    #region 凳子游戏
    [Header("凳子游戏")]
    [Space(20)]
    public bool[] _is_sprite_show;
    public bool _is_ynshuaidao;
    public bool _is_yntangxia;


    #endregion

    #region NPC

    [Header("NPC")]
    [Space(20)]
    public int _npc_zyn_state;
    public bool _is_chat1over;

    #endregion

    #region 床上的游戏
    [Header("床上")]
    [Space(20)]
    public bool _is_useitem_1103;
    public int _is_shoulian_fangzhi;
    #endregion

     #region 对话
    [Header("对话")]
    [Space(20)]
    public int _chatStates;
    #endregion
    public void ResetData()
    {
        _propList.Clear();
        _isGameOver = false;
        _isFirstInPass = true;

        // Cleared first because Add throws on a key that is already present.
        _propHandPicDic.Clear();

        // Keys run from _propBeginValue to _propEndValue inclusive, all false; with 5 and 7 that
        // gives keys 5, 6 and 7. If the begin value is larger, the dictionary stays empty and
        // later lookups by prop id throw.
        for (int i = _propBeginValue; i <= _propEndValue; i++)
        {
            _propHandPicDic.Add(i, false);
        }
        _iscxgameover = false;

        // These arrays are replaced rather than cleared, so their lengths are set here: three for
        // _is_uselines and ten each for _isoverLine and _is_sprite_show.
        _is_uselines = new bool[3];

        _isoverLine = new int[10] { 
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1
        };

        _is_btnshifa_click = false;
        _is_sprite_show = new bool[10];

        _is_ynshuaidao = false;
        _is_yntangxia = false;


        _npc_zyn_state = 0;
        _is_chat1over = false;

        _is_useitem_1103 = false;
        _is_shoulian_fangzhi = 0;

        _chatStates = 0;



        // Saving at once makes the file match the reset state, so a following ReadRecordData gets
        // these values.
        SaveRecordData();
    }
    /// <summary>
    /// 存储存储游戏记录
    /// </summary>
    public void SaveRecordData()
    {
        // Order does not matter here, since each value is stored under its own key.
        ES3.Save<List<int>>("_propList", _propList, _path, _settings);
        ES3.Save<bool>("_isGameOver", _isGameOver, _path, _settings);
        ES3.Save<bool>("_isFirstInPass", _isFirstInPass, _path, _settings);
        ES3.Save<Dictionary<int, bool>>("_propHandPicDic", _propHandPicDic, _path, _settings);

        ES3.Save<bool>("_iscxgameover", _iscxgameover, _path, _settings);
        ES3.Save<bool[]>("_is_uselines", _is_uselines, _path, _settings);
        ES3.Save<int[]>("_isoverLine", _isoverLine, _path, _settings);
        ES3.Save<bool>("_is_btnshifa_click", _is_btnshifa_click, _path, _settings);

        ES3.Save<bool[]>("_is_sprite_show", _is_sprite_show, _path, _settings);
        ES3.Save<bool>("_is_ynshuaidao", _is_ynshuaidao, _path, _settings);
        ES3.Save<bool>("_is_yntangxia", _is_yntangxia, _path, _settings);

        ES3.Save<int>("_npc_zyn_state", _npc_zyn_state, _path, _settings);
        ES3.Save<bool>("_is_chat1over", _is_chat1over, _path, _settings);



        ES3.Save<bool>("_is_useitem_1103", _is_useitem_1103, _path, _settings);
        ES3.Save<int>("_is_shoulian_fangzhi", _is_shoulian_fangzhi, _path, _settings);

        ES3.Save<int>("_chatStates", _chatStates, _path, _settings);


    }

    /// <summary>
    /// 读取存储游戏记录
    /// </summary>
    public void ReadRecordData()
    {
        // Replaces the collections with the loaded ones rather than filling the existing
        // instances.
        _propList = ES3.Load<List<int>>("_propList", _path, _settings);
        _isGameOver = ES3.Load<bool>("_isGameOver", _path, _settings);
        _isFirstInPass = ES3.Load<bool>("_isFirstInPass", _path, _settings);
        _propHandPicDic = ES3.Load<Dictionary<int, bool>>("_propHandPicDic", _path, _settings);

        _iscxgameover = ES3.Load<bool>("_iscxgameover", _path, _settings);
        _is_uselines = ES3.Load<bool[]>("_is_uselines", _path, _settings);
        _isoverLine = ES3.Load<int[]>("_isoverLine", _path, _settings);
        _is_btnshifa_click = ES3.Load<bool>("_is_btnshifa_click", _path, _settings);

        _is_sprite_show = ES3.Load<bool[]>("_is_sprite_show", _path, _settings);
        _is_ynshuaidao = ES3.Load<bool>("_is_ynshuaidao", _path, _settings);
        _is_yntangxia = ES3.Load<bool>("_is_yntangxia", _path, _settings);

        _npc_zyn_state = ES3.Load<int>("_npc_zyn_state", _path, _settings);
        _is_chat1over = ES3.Load<bool>("_is_chat1over", _path, _settings);

        _is_useitem_1103 = ES3.Load<bool>("_is_useitem_1103", _path, _settings);
        _is_shoulian_fangzhi = ES3.Load<int>("_is_shoulian_fangzhi", _path, _settings);

        _chatStates = ES3.Load<int>("_chatStates", _path, _settings);

    }



    #endregion
}
