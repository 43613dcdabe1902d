/*
 * Holds the level's saveable progress and persists it with Easy Save 3 to the file at _path using
 * _settings, both assigned by the level service before use. ResetData restores defaults and saves
 * at once. SaveRecordData and ReadRecordData write and read every field under a fixed key, mostly
 * its field name, so the two key lists must stay matched. A renamed field no longer matches keys
 * already saved. The fields cover collected props, the NPC switching stages and the puzzle state
 * of the later scenes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassTL4_Data_New : MonoBehaviour
{
    [HideInInspector]
    public ES3Settings _settings;
    [HideInInspector]
    public string _path;

    public List<int> _propList;
    public bool _isGameOver;
    public bool _isFirstInPass;
    [Header("道具")]
    [Space(10)]
    public Dictionary<int, bool> _propHandPicDic = new Dictionary<int, bool>();
    public int _propBeginValue;
    public int _propEndValue;

    [Header("人物切换状态")]
    [Space(10)]
    public int _npcchagestate;
    public bool _zc1isover;
    public bool _zc2isover;
    public bool _zc3isover;
    public bool _zc4isover;

    /// <summary>
    /// A value of 3 suppresses the state-1 dialogue line.
    /// </summary>
    public int _dxjHideState;
    public bool _is_findgameover;

    [Header("竹子")]
    [Space(10)]
    public bool _is_sue_dao;

    [Header("铲子")]
    [Space(10)]
    public bool _is_useitem_2101;

    [Header("桌子")]
    public bool _is_choose_OneRongqi;
    public bool[] _is_fanzhi_rongqi;
    public Vector3[] _rongqiPos;
    public bool _is_ChangeOver;
    /// <summary>
    /// -1 means no container has been chosen; otherwise this holds the sibling index of the clicked
    /// container.
    /// </summary>
    public int _clickindex;

    public void ResetData()
    {
        _propList.Clear();
        _isGameOver = false;
        // Starts true so the first openPass shows the intro and then clears the flag.
        _isFirstInPass = true;

        _propHandPicDic.Clear();
        // Dictionary.Add throws on a duplicate key, which is why the dictionary is cleared first.
        for (int i = _propBeginValue; i <= _propEndValue; i++)
        {
            _propHandPicDic.Add(i, false);
        }

        _npcchagestate = 0;
        _zc1isover = false;
        _zc2isover = false;
        _zc3isover = false;
        _zc4isover = false;

        _dxjHideState = 0;
        _is_findgameover = false;

        _is_sue_dao = false;

        _is_useitem_2101 = false;

        _is_choose_OneRongqi = false;
        // After a reset there are four flags and three positions, all false or zero.
        _is_fanzhi_rongqi = new bool[4];
        _rongqiPos = new Vector3[3] { Vector3.zero, Vector3.zero, Vector3.zero };
        _is_ChangeOver = false;
        _clickindex = -1;
        // Saving right away creates the file, so the next setData reads it instead of resetting
        // again.
        SaveRecordData();
    }

    public void SaveRecordData()
    {
        ES3.Save<List<int>>("_propList", _propList, _path, _settings);
        ES3.Save<bool>("_isGameOver", _isGameOver, _path, _settings);
        ES3.Save<bool>("_isFirstInPass", _isFirstInPass, _path, _settings);
        ES3.Save<Dictionary<int, bool>>("_propHandPicDic", _propHandPicDic, _path, _settings);

        ES3.Save<int>(nameof(_npcchagestate), _npcchagestate, _path, _settings);
        ES3.Save<bool>(nameof(_zc1isover), _zc1isover, _path, _settings);
        ES3.Save<bool>(nameof(_zc2isover), _zc2isover, _path, _settings);
        ES3.Save<bool>(nameof(_zc3isover), _zc3isover, _path, _settings);
        ES3.Save<bool>(nameof(_zc4isover), _zc4isover, _path, _settings);
        ES3.Save<int>(nameof(_dxjHideState), _dxjHideState, _path, _settings);

        ES3.Save<bool>(nameof(_is_findgameover), _is_findgameover, _path, _settings);

        ES3.Save<bool>(nameof(_is_sue_dao), _is_sue_dao, _path, _settings);

        ES3.Save<bool>(nameof(_is_useitem_2101), _is_useitem_2101, _path, _settings);

        ES3.Save<bool>(nameof(_is_choose_OneRongqi), _is_choose_OneRongqi, _path, _settings);
        ES3.Save<bool[]>(nameof(_is_fanzhi_rongqi), _is_fanzhi_rongqi, _path, _settings);
        ES3.Save<Vector3[]>(nameof(_rongqiPos), _rongqiPos, _path, _settings);
        ES3.Save<bool>(nameof(_is_ChangeOver), _is_ChangeOver, _path, _settings);
        ES3.Save<int>(nameof(_clickindex), _clickindex, _path, _settings);
    }

    public void ReadRecordData()
    {
        _propList = ES3.Load<List<int>>("_propList", _path, _settings);
        _isGameOver = ES3.Load<bool>("_isGameOver", _path, _settings);
        _isFirstInPass = ES3.Load<bool>("_isFirstInPass", _path, _settings);
        _propHandPicDic = ES3.Load<Dictionary<int, bool>>("_propHandPicDic", _path, _settings);

        _npcchagestate = ES3.Load<int>(nameof(_npcchagestate), _path, _settings);
        _zc1isover = ES3.Load<bool>(nameof(_zc1isover), _path, _settings);
        _zc2isover = ES3.Load<bool>(nameof(_zc2isover), _path, _settings);
        _zc3isover = ES3.Load<bool>(nameof(_zc3isover), _path, _settings);
        _zc4isover = ES3.Load<bool>(nameof(_zc4isover), _path, _settings);
        _dxjHideState = ES3.Load<int>(nameof(_dxjHideState), _path, _settings);

        _is_findgameover = ES3.Load<bool>(nameof(_is_findgameover), _path, _settings);

        _is_sue_dao = ES3.Load<bool>(nameof(_is_sue_dao), _path, _settings);

        _is_useitem_2101 = ES3.Load<bool>(nameof(_is_useitem_2101), _path, _settings);

        _is_choose_OneRongqi = ES3.Load<bool>(nameof(_is_choose_OneRongqi), _path, _settings);
        _is_fanzhi_rongqi = ES3.Load<bool[]>(nameof(_is_fanzhi_rongqi), _path, _settings);
        _rongqiPos = ES3.Load<Vector3[]>(nameof(_rongqiPos), _path, _settings);
        _is_ChangeOver = ES3.Load<bool>(nameof(_is_ChangeOver), _path, _settings);
        _clickindex = ES3.Load<int>(nameof(_clickindex), _path, _settings);
    }

}
