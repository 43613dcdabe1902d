/*
 * Holds the save state for the JD1 level and moves it to and from an ES3 file at _path using
 * _settings, which must be set before any call. SaveRecordData writes each field under a key equal
 * to its name, and ReadRecordData loads the same keys back, so both key lists must change
 * together. ResetData restores the defaults and saves at once, so a file exists afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassJD1_Data_New : MonoBehaviour
{
    [HideInInspector]
    public ES3Settings _settings;
    [HideInInspector]
    public string _path;

    /// <summary>
    /// Ids of held props; HB1 removes each id when that prop is used.
    /// </summary>
    public List<int> _propList;
    public bool _isGameOver;

    public bool _isFirstInPass;

    public int _propBeginValue;
    public int _propEndValue;

    #region 道具
    [Header("道具")]
    [Space(10)]
    public Dictionary<int, bool> _propHandPicDic = new Dictionary<int, bool>();
    #endregion 道具

    #region 桃树下玩耍
    [Header("桃树下玩耍")]
    [Space(10)]
    public bool _is_PlayOver;
    #endregion

    #region 对话
    [Header("对话")]
    [Space(10)]
    public int _ChatStates;
    #endregion

    #region 解密1
    [Header("解密1")]
    [Space(10)]
    public bool _is_JM1_Over;

    public bool _is_yishu_fly;
    #endregion

    #region 解密2
    [Header("解密2")]
    [Space(10)]
    public bool _is_JM2_Over;
    #endregion

    #region 湖边2，1
    [Header("湖边2,1")]
    [Space(10)]
    public bool _is_useItem1400;
    /// <summary>
    /// Set once prop 1401 is used in HB1; HB1 accepts prop 1404 only after this.
    /// </summary>
    public bool _is_useitem1401;
    public bool _is_useitem1402;
    public bool _is_useitem1403;
    public bool _is_useitem1404;
    #endregion

    #region 跳过
    [Header("跳过按钮")]
    public bool _is_JumpJM1;
    public bool _is_JumpJM2;
    #endregion


    public void ResetData()
    {
        _propList.Clear();
        _isGameOver = false;

        _isFirstInPass = true;

        // Clears first because Dictionary.Add throws on a duplicate key. It then adds one false
        // entry for each id from begin to end inclusive: 1400 to 1404 gives five entries, and a
        // begin above the end leaves the map empty.
        _propHandPicDic.Clear();
        for (int i = _propBeginValue; i <= _propEndValue; i++)
        {
            _propHandPicDic.Add(i, false);
        }

        _is_PlayOver = false;

        _ChatStates = 0;

        _is_JM1_Over = false;
        _is_yishu_fly = false;

        _is_JM2_Over = false;

        _is_useItem1400 = false;
        _is_useitem1401 = false;
        _is_useitem1402 = false;
        _is_useitem1403 = false;
        _is_useitem1404 = false;

        _is_JumpJM1 = false;
        _is_JumpJM2 = false;

        // Saving right away writes the file, so later loads find the defaults.
        SaveRecordData();
    }


    public void SaveRecordData()
    {
        ES3.Save<List<int>>("_propList", _propList, _path, _settings);
        ES3.Save<bool>("_isGameOver", _isGameOver, _path, _settings);

        ES3.Save<bool>("_isFirstInPass", _isFirstInPass, _path, _settings);

        ES3.Save<Dictionary<int, bool>>("_propHandPicDic", _propHandPicDic, _path, _settings);

        ES3.Save<bool>("_is_PlayOver", _is_PlayOver, _path, _settings);

        ES3.Save<int>("_ChatStates", _ChatStates, _path, _settings);

        ES3.Save<bool>("_is_JM1_Over", _is_JM1_Over, _path, _settings);
        ES3.Save<bool>("_is_yishu_fly", _is_yishu_fly, _path, _settings);

        ES3.Save<bool>("_is_JM2_Over", _is_JM2_Over, _path, _settings);

        ES3.Save<bool>("_is_useItem1400", _is_useItem1400, _path, _settings);
        ES3.Save<bool>("_is_useitem1401", _is_useitem1401, _path, _settings);
        ES3.Save<bool>("_is_useitem1402", _is_useitem1402, _path, _settings);
        ES3.Save<bool>("_is_useitem1403", _is_useitem1403, _path, _settings);
        ES3.Save<bool>("_is_useitem1404", _is_useitem1404, _path, _settings);

        ES3.Save<bool>("_is_JumpJM1", _is_JumpJM1, _path, _settings);
        ES3.Save<bool>("_is_JumpJM2", _is_JumpJM2, _path, _settings);
    }

    public void ReadRecordData()
    {
        // Loading replaces the list and dictionary objects outright rather than filling the
        // existing ones.
        _propList = ES3.Load<List<int>>("_propList", _path, _settings);
        _isGameOver = ES3.Load<bool>("_isGameOver", _path, _settings);

        _isFirstInPass = ES3.Load<bool>("_isFirstInPass", _path, _settings);

        _propHandPicDic = ES3.Load<Dictionary<int, bool>>("_propHandPicDic", _path, _settings);

        _is_PlayOver = ES3.Load<bool>("_is_PlayOver", _path, _settings);

        _ChatStates = ES3.Load<int>("_ChatStates", _path, _settings);

        _is_JM1_Over = ES3.Load<bool>("_is_JM1_Over", _path, _settings);
        _is_yishu_fly = ES3.Load<bool>("_is_yishu_fly", _path, _settings);

        _is_JM2_Over = ES3.Load<bool>("_is_JM2_Over", _path, _settings);

        _is_useItem1400 = ES3.Load<bool>("_is_useItem1400", _path, _settings);
        _is_useitem1401 = ES3.Load<bool>("_is_useitem1401", _path, _settings);
        _is_useitem1402 = ES3.Load<bool>("_is_useitem1402", _path, _settings);
        _is_useitem1403 = ES3.Load<bool>("_is_useitem1403", _path, _settings);
        _is_useitem1404 = ES3.Load<bool>("_is_useitem1404", _path, _settings);

        _is_JumpJM1 = ES3.Load<bool>("_is_JumpJM1", _path, _settings);
        _is_JumpJM2 = ES3.Load<bool>("_is_JumpJM2", _path, _settings);
    }

}
