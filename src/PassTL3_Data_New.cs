/*
 * Keeps one scene's progress as public fields that other scripts read and write directly, for
 * example through PassTL3_Service_New.instance.data or PassTL3_propadd.data_New. ResetData puts
 * the fields it handles back to starting values and saves at once. SaveRecordData writes each
 * persisted field under a key spelled like the field, and ReadRecordData loads the same nineteen
 * keys back. All three go through _path and _settings, so those must be assigned first.
 */
using System.Collections.Generic;
using UnityEngine;


public class PassTL3_Data_New : MonoBehaviour
{
    /// <summary>
    /// Hidden from the Inspector; every ES3 call below passes this pair, so it decides which file
    /// and settings the progress uses.
    /// </summary>
    [HideInInspector] public ES3Settings _settings;
    [HideInInspector] public string _path;

    /// <summary>
    /// 获得的道具
    /// </summary>
    public List<int> _propList;
    /// <summary>
    /// Unity does not serialize Dictionary fields, so this map is filled only by ResetData or
    /// ReadRecordData, one entry per prop id in the inclusive range _propBeginValue to
    /// _propEndValue.
    /// </summary>
    [Header("道具")]
    [Space(10f)]
    public Dictionary<int, bool> _propHandPicDic = new Dictionary<int, bool>();
    public bool _isGameOver;                        //通关Pass 2
    public bool _isFirstInPass;                     //是否第一次 开始pass2
    /// <summary>
    /// These two bounds are neither saved nor loaded; they only shape the dictionary that ResetData
    /// builds.
    /// </summary>
    public int _propBeginValue;                     //第一个道具
    public int _propEndValue;                       //最后一个道具



    [Header("对话")]
    [Space(10f)]
    /// <summary>
    /// 对话状态
    /// </summary>
    public int _chatstate;



    [Header("盒子")]
    [Space(10f)]
    /// <summary>
    /// 盒子的数据
    /// </summary>
    public int[] _box_data;
    /// <summary>
    /// 是否第一次进入
    /// </summary>
    public bool _is_first_enterbox;
    /// <summary>
    /// 盒子是否成功
    /// </summary>
    public bool _is_boxgameOver;




    [Header("头发")]
    [Space(10f)]
    /// <summary>
    /// 头发是否gameover
    /// </summary>
    public bool _is_toufagameOver;




    [Header("小鸟")]
    [Space(10f)]
    /// <summary>
    /// 是否可以出现小鸟
    /// </summary>
    public bool _is_can_show;
    /// <summary>
    /// 小鸟蛋的数量
    /// </summary>
    public int _chongzicount;
    /// <summary>
    /// 小鸟蛋的点击状态
    /// </summary>
    public bool[] _chongziState;
    /// <summary>
    /// 想念给小鸟的哪个状态
    /// </summary>
    public int _xnState;





    [Header("管家")]
    [Space(10f)]
    /// <summary>
    /// 开场获得管家私藏书籍并且与管家对话过后
    /// </summary>
    public bool _is_guanjia_haveshi;

    /// <summary>
    /// 获得了分配账单
    /// </summary>
    public bool _is_guanjia_dis;



    /// <summary>
    /// Not touched by ResetData, SaveRecordData or ReadRecordData, so it keeps whatever the
    /// Inspector or other code gives it.
    /// </summary>
    public Vector3 _shiPos;




    [Header("想法解密")]
    [Space(10f)]
    /// <summary>
    /// 游戏是否结束
    /// </summary>
    public bool _is_thinkgameover;
    /// <summary>
    /// 记录点击记录
    /// </summary>
    public List<int> _pointscokiiesY;
    /// <summary>
    /// 记录点击记录
    /// </summary>
    public List<int> _pointscokiiesB;
    /// <summary>
    /// 记录点击记录
    /// </summary>
    public List<int> _pointscokiiesG;
    /// <summary>
    /// Builds a fresh start state and then saves it; the three click lists and _propList are
    /// cleared in place rather than replaced.
    /// </summary>
    public void ResetData()
    {
        _propList.Clear();
        _isGameOver = false;
        _isFirstInPass = true;
        // Cleared first because Dictionary.Add throws when a key already exists.
        _propHandPicDic.Clear();
        // Inclusive loop: with bounds 3 and 5 the map becomes 3, 4 and 5 all false; if the end is
        // below the start it stays empty.
        for (int i = _propBeginValue; i <= _propEndValue; i++)
        {
            _propHandPicDic.Add(i, false);
        }
        _chatstate = 0;
        _box_data = new int[] { 0, 0, 0 };
        _is_first_enterbox = true;
        _is_boxgameOver = false;
        _is_toufagameOver = false;
        _is_can_show = false;
        _chongzicount = 0;
        // Five click slots, matching the cap of five that PassTL3_propadd.AddProp checks against
        // _chongzicount.
        _chongziState = new bool[5] { false, false, false, false, false };
        _xnState = 0;
        _is_guanjia_haveshi = false;
        _is_guanjia_dis = false;
        _is_thinkgameover = false;
        _pointscokiiesY.Clear();
        _pointscokiiesB.Clear();
        _pointscokiiesG.Clear();
        SaveRecordData();
    }

    /// <summary>
    /// Keys are string literals, so renaming a field leaves its key as is, while editing a key
    /// string means ReadRecordData looks under a key that older saves never wrote.
    /// </summary>
    public void SaveRecordData()
    {
        ES3.Save("_propList", _propList, _path, _settings);
        ES3.Save("_isGameOver", _isGameOver, _path, _settings);
        ES3.Save("_isFirstInPass", _isFirstInPass, _path, _settings);
        ES3.Save("_propHandPicDic", _propHandPicDic, _path, _settings);

        ES3.Save("_chatstate", _chatstate, _path, _settings);
        ES3.Save("_box_data", _box_data, _path, _settings);
        ES3.Save("_is_first_enterbox", _is_first_enterbox, _path, _settings);
        ES3.Save("_is_boxgameOver", _is_boxgameOver, _path, _settings);
        ES3.Save("_is_toufagameOver", _is_toufagameOver, _path, _settings);
        ES3.Save("_is_can_show", _is_can_show, _path, _settings);
        ES3.Save("_chongzicount", _chongzicount, _path, _settings);
        ES3.Save("_chongziState", _chongziState, _path, _settings);
        ES3.Save("_xnState", _xnState, _path, _settings);
        ES3.Save("_is_guanjia_haveshi", _is_guanjia_haveshi, _path, _settings);
        ES3.Save("_is_guanjia_dis", _is_guanjia_dis, _path, _settings);
        ES3.Save("_is_thinkgameover", _is_thinkgameover, _path, _settings);
        ES3.Save("_pointscokiiesY", _pointscokiiesY, _path, _settings);
        ES3.Save("_pointscokiiesB", _pointscokiiesB, _path, _settings);
        ES3.Save("_pointscokiiesG", _pointscokiiesG, _path, _settings);
    }

    /// <summary>
    /// Uses the Load calls without a default value, so it relies on all of these keys having been
    /// written, for example by ResetData; each key is independent, so the order of reads does not
    /// matter.
    /// </summary>
    public void ReadRecordData()
    {
        _propList = ES3.Load<List<int>>("_propList", _path, _settings);
        _isGameOver = ES3.Load<bool>("_isGameOver", _path, _settings);
        _isFirstInPass = ES3.Load<bool>("_isFirstInPass", _path, _settings);
        _propHandPicDic = ES3.Load<Dictionary<int, bool>>("_propHandPicDic", _path, _settings);

        _chatstate = ES3.Load<int>("_chatstate", _path, _settings);
        _box_data = ES3.Load<int[]>("_box_data", _path, _settings);
        _is_first_enterbox = ES3.Load<bool>("_is_first_enterbox", _path, _settings);
        _is_boxgameOver = ES3.Load<bool>("_is_boxgameOver", _path, _settings);
        _is_toufagameOver = ES3.Load<bool>("_is_toufagameOver", _path, _settings);
        _is_can_show = ES3.Load<bool>("_is_can_show", _path, _settings);
        _chongzicount = ES3.Load<int>("_chongzicount", _path, _settings);
        _chongziState = ES3.Load<bool[]>("_chongziState", _path, _settings);
        _xnState = ES3.Load<int>("_xnState", _path, _settings);
        _is_guanjia_haveshi = ES3.Load<bool>("_is_guanjia_haveshi", _path, _settings);
        _is_guanjia_dis = ES3.Load<bool>("_is_guanjia_dis", _path, _settings);
        _is_thinkgameover = ES3.Load<bool>("_is_thinkgameover", _path, _settings);

        _pointscokiiesG = ES3.Load<List<int>>("_pointscokiiesG", _path, _settings);
        _pointscokiiesB = ES3.Load<List<int>>("_pointscokiiesB", _path, _settings);
        _pointscokiiesY = ES3.Load<List<int>>("_pointscokiiesY", _path, _settings);
    }


}
