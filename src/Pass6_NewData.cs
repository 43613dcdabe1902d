/*
 * Holds pass 6 progress and persists it through Easy Save (ES3). Each field is written and read
 * under a key equal to its name, in the file at _path with _settings. ResetData writes defaults
 * for every field and saves at once. SaveRecordData and ReadRecordData must list the same keys and
 * types, so a new field needs adding to all three. Pass6_NewService.setData sets _path and
 * _settings before any of these run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Pass6_NewData : MonoBehaviour {
    [Header("道具")]
    [Space(10)]
    public Dictionary<int, bool> _propHandPicDic = new Dictionary<int, bool>();

    [HideInInspector]
    public ES3Settings _settings;
    [HideInInspector]
    public string _path;
    /// <summary>
    /// Ids currently in the inventory column; they are handed to InventoryManager when the pass
    /// initialises.
    /// </summary>
    public List<int> _propList;
    /// <summary>
    /// Once true, openPass opens the Tongjing and Shujia views instead of playing the stored chat.
    /// </summary>
    public bool _isGameOver;
    public bool _isFirstInPass;
    /// <summary>
    /// Inclusive range of prop ids seeded into _propHandPicDic; every prop button id must fall
    /// inside it.
    /// </summary>
    public int _propBeginValue;
    public int _propEndValue;
    [Header("铜镜")]
    [Space(20)]
    public bool _is_tongjingjiemiOver;
    public bool _is_useitem600;
    public bool _is_useitem603;
    /// <summary>
    /// Twelve entries, keys 0 to 11, all 0 after reset.
    /// </summary>
    public Dictionary<int,int> _fuwenindex = new Dictionary<int, int>();
    public bool _is_firstenterTongjingGame;
    public bool[] _fuzhoustate;
    public bool _is_useitem610;
    public bool _is_useitem611;
    public bool _is_XJS_moveover;
    [Header("接水")]
    [Space(20)]
    public bool _is_useitem601or602;

    [Header("蜘蛛")]
    [Space(20)]
    public bool _is_mayi_out;
    public bool _is_useitem_605;
    [Header("锦盒1")]
    [Space(20)]
    public bool _is_jinhe1Over;
    /// <summary>
    /// Three entries, keys 0 to 2, all 0 after reset.
    /// </summary>
    public Dictionary<int, int> _huandata = new Dictionary<int, int>();
    public bool _is_firstenterjinhe1;
    [Header("鸡血石")]
    [Space(20)]
    public bool[] _jixueshiState;
    [Header("镜子")]
    [Space(20)]
    public bool _is_jingziMoveOver;
    [Header("锦盒2")]
    [Space(20)]
    public bool _is_jinhe2over;
    public int[,] _huan2string;
    public bool _is_firstenterjinhe2;
    public bool[] _is_huan2over;
    [Header("蜡烛")]
    [Space(20)]
    public int _zhezhaomovedCount;
    public bool[] _is_useFire;

    [Space(20)]
    [Header("对话")]
    public int _chatstate;
    /// <summary>
    /// Index 0 is set when Book1 is opened from ShuJiaService.
    /// </summary>
    public bool[] _islookbooks;
    public bool[] _is_FirstChat;
    [Space(20)]
    [Header("跳过")]
    public bool[] _IsJump;

    public void ResetData()
    {
        // Empties the inventory and marks the pass as unfinished and not yet entered.
        _propList.Clear();
        _isGameOver = false;
        _isFirstInPass = true;

        _propHandPicDic.Clear();
        // Clear comes first because Add throws on an existing key. Example: begin 600 and end 611
        // gives 12 entries, all false.
        for (int i = _propBeginValue; i <= _propEndValue; i++)
        {
            _propHandPicDic.Add(i,false);
        }
        _is_tongjingjiemiOver = false;
        _is_useitem600 = false;
        _is_useitem603 = false;
        _fuwenindex.Clear();
        for (int i = 0; i < 12; i++)
        {
            _fuwenindex.Add(i, 0);
        }
        _is_firstenterTongjingGame = true;
        // Arrays are recreated at fixed sizes, and indexes used elsewhere must stay inside them.
        // For example, _is_FirstChat is read at 1 and 2 of its 4 slots.
        _fuzhoustate = new bool[3];
        _is_useitem610 = false;
        _is_useitem611 = false;
        _is_XJS_moveover = false;
        _is_useitem601or602 = false;

        _is_mayi_out = false;
        _is_useitem_605 = false;
        _is_jinhe1Over = false;
        _huandata.Clear();
        for (int i = 0; i < 3; i++)
        {
            _huandata.Add(i,0);
        }
        _is_firstenterjinhe1 = true;
        _jixueshiState = new bool[4];
        _is_jingziMoveOver = false;
        _is_jinhe2over = false;
        _huan2string = new int[4,2];
        _is_firstenterjinhe2 = true;
        _is_huan2over = new bool[4];
        _zhezhaomovedCount = 0;
        _is_useFire = new bool[3];
        _chatstate = 0;
        _islookbooks = new bool[2];
        _is_FirstChat = new bool[4];
        _IsJump = new bool[1];
        // Saving right away gives a reset pass a file, so the next setData takes the read path.
        SaveRecordData();
    }

    public void SaveRecordData()
    {
        // Key strings must match those in ReadRecordData exactly, or the value cannot be found on
        // load.
        ES3.Save("_propList", _propList, _path, _settings);
        ES3.Save("_isGameOver", _isGameOver, _path, _settings);
        ES3.Save("_isFirstInPass", _isFirstInPass, _path, _settings);
        ES3.Save("_propHandPicDic", _propHandPicDic, _path, _settings);
        ES3.Save("_is_tongjingjiemiOver", _is_tongjingjiemiOver, _path, _settings);
        ES3.Save("_is_useitem600", _is_useitem600, _path, _settings);
        ES3.Save("_is_useitem603", _is_useitem603, _path, _settings);
        ES3.Save("_fuwenindex", _fuwenindex, _path, _settings);
        ES3.Save("_is_firstenterTongjingGame", _is_firstenterTongjingGame, _path, _settings);
        ES3.Save("_fuzhoustate", _fuzhoustate, _path, _settings);
        ES3.Save("_is_useitem610", _is_useitem610, _path, _settings);
        ES3.Save("_is_useitem611", _is_useitem611, _path, _settings);
        ES3.Save("_is_XJS_moveover", _is_XJS_moveover, _path, _settings);
        ES3.Save("_is_useitem601or602", _is_useitem601or602, _path, _settings);
        ES3.Save("_is_mayi_out", _is_mayi_out, _path, _settings);
        ES3.Save("_is_useitem_605", _is_useitem_605, _path, _settings);
        ES3.Save("_is_jinhe1Over", _is_jinhe1Over, _path, _settings);
        ES3.Save("_huandata", _huandata, _path, _settings);
        ES3.Save("_is_firstenterjinhe1", _is_firstenterjinhe1, _path, _settings);
        ES3.Save("_jixueshiState", _jixueshiState, _path, _settings);
        ES3.Save("_is_jingziMoveOver", _is_jingziMoveOver, _path, _settings);
        ES3.Save("_is_jinhe2over", _is_jinhe2over, _path, _settings);
        ES3.Save("_huan2string", _huan2string, _path, _settings);
        ES3.Save("_is_firstenterjinhe2", _is_firstenterjinhe2, _path, _settings);
        ES3.Save("_is_huan2over", _is_huan2over, _path, _settings);
        ES3.Save("_zhezhaomovedCount", _zhezhaomovedCount, _path, _settings);
        ES3.Save("_is_useFire", _is_useFire, _path, _settings);
        ES3.Save("_chatstate", _chatstate, _path, _settings);
        ES3.Save("_islookbooks", _islookbooks, _path, _settings);
        ES3.Save("_is_FirstChat", _is_FirstChat, _path, _settings);
        ES3.Save("_IsJump", _IsJump, _path, _settings);
    }

    public void ReadRecordData()
    {
        // Every field, arrays included, is replaced by the loaded value, so array lengths come
        // from the file and not from ResetData.
        _propList = ES3.Load<List<int>>("_propList", _path, _settings);
        _isGameOver = ES3.Load<bool>("_isGameOver", _path, _settings);
        _isFirstInPass = ES3.Load<bool>("_isFirstInPass", _path, _settings);
        _propHandPicDic = ES3.Load<Dictionary<int,bool>>("_propHandPicDic", _path, _settings);
        _is_tongjingjiemiOver = ES3.Load<bool>("_is_tongjingjiemiOver", _path, _settings);
        _is_useitem600 = ES3.Load<bool>("_is_useitem600", _path, _settings);
        _is_useitem603 = ES3.Load<bool>("_is_useitem603", _path, _settings);
        _fuwenindex = ES3.Load<Dictionary<int,int>>("_fuwenindex", _path, _settings);
        _is_firstenterTongjingGame = ES3.Load<bool>("_is_firstenterTongjingGame", _path, _settings);
        _fuzhoustate = ES3.Load<bool[]>("_fuzhoustate", _path, _settings);
        _is_useitem610 = ES3.Load<bool>("_is_useitem610", _path, _settings);
        _is_useitem611 = ES3.Load<bool>("_is_useitem611", _path, _settings);
        _is_XJS_moveover = ES3.Load<bool>("_is_XJS_moveover", _path, _settings);
        _is_useitem601or602 = ES3.Load<bool>("_is_useitem601or602", _path, _settings);
        _is_mayi_out = ES3.Load<bool>("_is_mayi_out", _path, _settings);
        _is_useitem_605 = ES3.Load<bool>("_is_useitem_605", _path, _settings);
        _is_jinhe1Over = ES3.Load<bool>("_is_jinhe1Over", _path, _settings);
        _huandata = ES3.Load<Dictionary<int,int>>("_huandata", _path, _settings);
        _is_firstenterjinhe1 = ES3.Load<bool>("_is_firstenterjinhe1", _path, _settings);
        _jixueshiState = ES3.Load<bool[]>("_jixueshiState", _path, _settings);
        _is_jingziMoveOver = ES3.Load<bool>("_is_jingziMoveOver", _path, _settings);
        _is_jinhe2over = ES3.Load<bool>("_is_jinhe2over", _path, _settings);
        _huan2string = ES3.Load<int[,]>("_huan2string", _path, _settings);
        _is_firstenterjinhe2 = ES3.Load<bool>("_is_firstenterjinhe2", _path, _settings);
        _is_huan2over = ES3.Load<bool[]>("_is_huan2over", _path, _settings);
        _zhezhaomovedCount = ES3.Load<int>("_zhezhaomovedCount", _path, _settings);
        _is_useFire = ES3.Load<bool[]>("_is_useFire", _path, _settings);
        _chatstate = ES3.Load<int>("_chatstate", _path, _settings);
        _islookbooks = ES3.Load<bool[]>("_islookbooks", _path, _settings);
        _is_FirstChat = ES3.Load<bool[]>("_is_FirstChat", _path, _settings);
        _IsJump = ES3.Load<bool[]>("_IsJump", _path, _settings);
    }


    
}
