/*
 * Holds pass 12 progress and persists it with ES3 to _path using _settings, both set by
 * Pass12Service_New.setData before any save or load. ResetData restores defaults and saves at
 * once. SaveRecordData writes each field under a key equal to its name, and ReadRecordData loads
 * the same keys back. A field added here needs the same key in all three methods, since ES3.Load
 * without a default throws when the key is absent from the file.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass12_Data_New : MonoBehaviour
{
    [HideInInspector]
    public ES3Settings _settings;
    [HideInInspector]
    public string _path;
    public List<int> _propList;
    public bool _isGameOver;
    public bool _isFirstInPass;
    public int _propBeginValue;
    public int _propEndValue;
    [Header("道具")]
    [Space(10)]
    public Dictionary<int, bool> _propHandPicDic = new Dictionary<int, bool>();
    [Header("气泡解密")]
    [Space(10)]
    public int _qipaoindex;
    [Header("李夫人想法")]
    [Space(10)]
    public int _thinkindex;
    public bool _is_lfr_show;
    [Header("大小姐使用")]
    [Space(10)]
    public bool[] _is_use_state;
    public bool _is_use_xmq;
    [Header("书架")]
    [Space(10)]
    public bool[] _box_state;
    public int[] _box2_data;
    public bool _is_box2_gameover;
    public bool _is_first_enterbox2;
    [Header("解密2")]
    [Space(10)]
    public bool _is_jiemi2_gameover;
    [Header("使用符")]
    public bool _is_use1204;
    public void ResetData(){
        _propList.Clear();
        _isGameOver = false;
        _isFirstInPass = true;
        _propHandPicDic.Clear();
        // Inclusive range: begin 10 and end 14 give five keys. Clearing first keeps Add from
        // throwing on duplicate keys.
        for (int i = _propBeginValue; i <= _propEndValue; i++) {
            _propHandPicDic.Add(i, false);
        }
        _qipaoindex = 0;
        _thinkindex = 0;
        _is_lfr_show = false;
        // Fresh arrays fix the sizes at four use flags, two box states and three box2 values,
        // which any code indexing them depends on.
        _is_use_state = new bool[4];
        _is_use_xmq = false;
        _box_state = new bool[2];
        _box2_data = new int[3];
        _is_box2_gameover = false;
        _is_first_enterbox2 = true;
        _is_jiemi2_gameover = false;
        _is_use1204 = false;
        // Saving here makes the defaults the stored record, so the next read returns them.
        SaveRecordData();
    }
    public void SaveRecordData(){
        // Needs _path and _settings set; each key string must match the one in ReadRecordData.
        ES3.Save<List<int>>("_propList", _propList, _path, _settings);
        ES3.Save<bool>("_isGameOver", _isGameOver, _path, _settings);
        ES3.Save<bool>("_isFirstInPass", _isFirstInPass, _path, _settings);
        ES3.Save<Dictionary<int, bool>>("_propHandPicDic", _propHandPicDic, _path, _settings);
        ES3.Save<int>("_qipaoindex", _qipaoindex, _path, _settings);
        ES3.Save<int>("_thinkindex", _thinkindex, _path, _settings);
        ES3.Save<bool>("_is_lfr_show", _is_lfr_show, _path, _settings);
        ES3.Save<bool[]>("_is_use_state", _is_use_state, _path, _settings);
        ES3.Save<bool>("_is_use_xmq", _is_use_xmq, _path, _settings);
        ES3.Save<bool[]>("_box_state", _box_state, _path, _settings);
        ES3.Save<int[]>("_box2_data", _box2_data, _path, _settings);
        ES3.Save<bool>("_is_box2_gameover", _is_box2_gameover, _path, _settings);
        ES3.Save<bool>("_is_first_enterbox2", _is_first_enterbox2, _path, _settings);
        ES3.Save<bool>("_is_jiemi2_gameover", _is_jiemi2_gameover, _path, _settings);
        ES3.Save<bool>("_is_use1204", _is_use1204, _path, _settings);
    }
    public void ReadRecordData() {
        // Reads every key written by SaveRecordData; no default is passed, so a missing key makes
        // ES3.Load throw.
        _propList = ES3.Load<List<int>>("_propList", _path, _settings);
        _isGameOver = ES3.Load<bool>("_isGameOver", _path, _settings);
        _isFirstInPass = ES3.Load<bool>("_isFirstInPass", _path, _settings);
        _propHandPicDic = ES3.Load<Dictionary<int , bool>>("_propHandPicDic", _path, _settings);
        _qipaoindex = ES3.Load<int>("_qipaoindex", _path, _settings);
        _thinkindex = ES3.Load<int>("_thinkindex", _path, _settings);
        _is_lfr_show = ES3.Load<bool>("_is_lfr_show", _path, _settings);
        _is_use_state = ES3.Load<bool[]>("_is_use_state", _path, _settings);
        _is_use_xmq = ES3.Load<bool>("_is_use_xmq", _path, _settings);
        _box_state = ES3.Load<bool[]>("_box_state", _path, _settings);
        _box2_data = ES3.Load<int[]>("_box2_data", _path, _settings);
        _is_box2_gameover = ES3.Load<bool>("_is_box2_gameover", _path, _settings);
        _is_first_enterbox2 = ES3.Load<bool>("_is_first_enterbox2", _path, _settings);
        _is_jiemi2_gameover = ES3.Load<bool>("_is_jiemi2_gameover", _path, _settings);
        _is_use1204 = ES3.Load<bool>("_is_use1204", _path, _settings);
    }
}
