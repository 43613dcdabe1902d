/*
 * Holds the level's progress flags and counters and persists them with ES3 under one path and
 * settings object. ResetData restores every field to its starting value, rebuilds the prop
 * dictionary over the id range and saves at once. SaveRecordData writes each field under a key
 * equal to its name, and ReadRecordData loads the same keys back. A new field must be added to all
 * three methods with a matching key, or it will not survive a reload.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass10Data_New : MonoBehaviour
{
    /// <summary>
    /// Never assigned in this class. Every ES3 call here passes it together with _path, so both
    /// must be set before any save or load.
    /// </summary>
    [HideInInspector]
    public ES3Settings _settings;
    [HideInInspector]
    public string _path;


    /// <summary>
    /// Ids of props the player holds. The box 2 service checks it with Contains before clicking
    /// prop buttons.
    /// </summary>
    public List<int> _propList;

    public bool _isGameOver;

    public bool _isFirstInPass;

    /// <summary>
    /// Keyed by prop id from _propBeginValue to _propEndValue inclusive. The box services index it
    /// directly by propId, so an id outside that range throws. Unity does not serialize
    /// dictionaries, so it is stored only through the ES3 save.
    /// </summary>
    [Header("道具")]
    [Space(10)]
    public Dictionary<int, bool> _propHandPicDic = new Dictionary<int, bool>();

    /// <summary>
    /// Both bounds are inclusive. If begin is greater than end, the dictionary stays empty.
    /// </summary>
    public int _propBeginValue;

    public int _propEndValue;

    [Header("npc")]
    [Space(20)]
    public bool _is_lfr_cahan;
    public bool _is_yn_shanshan;
    public bool _is_lly_say;
    public bool _is_lly_sya2;

    public bool _is_lfr_cahan_ani;
    public bool _is_zyn_shanshan_ani;

    /// <summary>
    /// Selects the branch in Pass10_ChatService.PlayChat, which handles values 0 to 6. Taking item
    /// 1010 in box 2 sets it to 3.
    /// </summary>
    public int _chatState;


    [Header("盒子1")]
    [Space(20)]
    public bool _is_useitem_1002;


    [Header("盒子2")]
    [Space(20)]
    public bool _is_useitem_1009;
    public bool _is_getfive_1010;


    /// <summary>
    /// The box 2 service removes its mask only when both silk counts equal exactly 3.
    /// </summary>
    [Header("丝绸")]

    public int _sichoucount_yn;
    /// <summary>
    /// Three slots, each set to -1 by ResetData.
    /// </summary>
    public int[] _sichou_data_yn;

    public int _sichoucount_fr;
    public int[] _sichou_data_fr;

    public bool _is_sichou_over;


    /// <summary>
    /// Reset to -1 rather than 0. The chat checks compare these counts against 1 and 2.
    /// </summary>
    [Header("酥饼")]
    public int _subingcount_yn;
    public int _subingcount_fr;
    public bool _is_guanjiasb;
    public bool _is_usehuajiasb;

    [Header("箱子3")]
    [Space(20)]
    public bool _is_xiangzi3_gameover;
    public bool _is_useitem_1016;
    public bool _is_useitem_1017;

    [Header("连线游戏")]
    public bool _is_lxgameover;

    [Header("跳过按钮")]
    public bool[] _IsJump;
    /// <summary>
    /// The final save means a reset cannot be undone by a later ReadRecordData. All fields are
    /// assigned before that call, so the file receives the fresh values.
    /// </summary>
    public void ResetData()
    {
        this._propList.Clear();
        this._isGameOver = false;
        this._isFirstInPass = true;


        this._propHandPicDic.Clear();
        // Example: with begin 1001 and end 1003, the keys 1001, 1002 and 1003 are added, each with
        // the value false. Clear runs first, so keys that already exist do not make Add throw.
        for (int i = this._propBeginValue; i <= this._propEndValue; i++)
        {
            this._propHandPicDic.Add(i, false);
        }

        //NPC

         this._is_lfr_cahan = false;
         this._is_yn_shanshan = false;
         this._is_lly_say = false;
         this._is_lly_sya2 = false;

         this._is_lfr_cahan_ani = false;
         this._is_zyn_shanshan_ani = false;

         this._chatState = 0;

        //盒子1
        this._is_useitem_1002 = false;

        //盒子2
        this._is_useitem_1009 = false;

        this._is_getfive_1010 = false;


        //丝绸
        this._sichoucount_yn = 0;
        this._sichoucount_fr = 0;

        // The arrays are replaced with new ones rather than cleared, so each always has length
        // three after a reset.
        this._sichou_data_yn = new int[]{ -1,-1,-1};
        this._sichou_data_fr = new int[] { -1, -1, -1};
        this._is_sichou_over = false;


        //酥饼
        this._subingcount_yn = -1;
        this._subingcount_fr = -1;
        this._is_guanjiasb = false;
        this._is_usehuajiasb = false;

        //箱子3

        this._is_xiangzi3_gameover = false;
        this._is_useitem_1016 = false;
        this._is_useitem_1017 = false;

        //连线游戏
        this._is_lxgameover =false;

        //按钮
        this._IsJump = new bool[2];
        this.SaveRecordData();
    }


    /// <summary>
    /// Each key must match its ReadRecordData counterpart exactly. A typo in either place makes the
    /// value unreadable.
    /// </summary>
    public void SaveRecordData()
    {

        ES3.Save<List<int>>("_propList", this._propList, this._path, this._settings);

        ES3.Save<bool>("_isGameOver", this._isGameOver, this._path, this._settings);
        ES3.Save<bool>("_isFirstInPass", this._isFirstInPass, this._path, this._settings);
        // Stored as a whole dictionary, replacing whatever was saved under this key before.
        ES3.Save<Dictionary<int, bool>>("_propHandPicDic", this._propHandPicDic, this._path, this._settings);



        ES3.Save<bool>("_is_lfr_cahan", this._is_lfr_cahan, this._path, this._settings);
        ES3.Save<bool>("_is_yn_shanshan", this._is_yn_shanshan, this._path, this._settings);
        ES3.Save<bool>("_is_lly_say", this._is_lly_say, this._path, this._settings);
        ES3.Save<bool>("_is_lly_sya2", this._is_lly_sya2, this._path, this._settings);

        ES3.Save<bool>("_is_lfr_cahan_ani", this._is_lfr_cahan_ani, this._path, this._settings);
        ES3.Save<bool>("_is_zyn_shanshan_ani", this._is_zyn_shanshan_ani, this._path, this._settings);
        ES3.Save<int>("_chatState", this._chatState, this._path, this._settings);

        ES3.Save<bool>("_is_useitem_1002", this._is_useitem_1002, this._path, this._settings);
        ES3.Save<bool>("_is_useitem_1009", this._is_useitem_1009, this._path, this._settings);
        ES3.Save<bool>("_is_getfive_1010", this._is_getfive_1010, this._path, this._settings);


        ES3.Save<int>("_sichoucount_yn", this._sichoucount_yn, this._path, this._settings);
        ES3.Save<int>("_sichoucount_fr", this._sichoucount_fr, this._path, this._settings);
        ES3.Save<int[]>("_sichou_data_yn", this._sichou_data_yn, this._path, this._settings);
        ES3.Save<int[]>("_sichou_data_fr", this._sichou_data_fr, this._path, this._settings);
        ES3.Save<bool>("_is_sichou_over", this._is_sichou_over, this._path, this._settings);


        ES3.Save<int>("_subingcount_yn", this._subingcount_yn, this._path, this._settings);
        ES3.Save<int>("_subingcount_fr", this._subingcount_fr, this._path, this._settings);
        ES3.Save<bool>("_is_guanjiasb", this._is_guanjiasb, this._path, this._settings);
        ES3.Save<bool>("_is_usehuajiasb", this._is_usehuajiasb, this._path, this._settings);

        ES3.Save<bool>("_is_xiangzi3_gameover", this._is_xiangzi3_gameover, this._path, this._settings);
        ES3.Save<bool>("_is_useitem_1016", this._is_useitem_1016, this._path, this._settings);
        ES3.Save<bool>("_is_useitem_1017", this._is_useitem_1017, this._path, this._settings);

        ES3.Save<bool>("_is_lxgameover", this._is_lxgameover, this._path, this._settings);

        ES3.Save<bool[]>("_IsJump", this._IsJump, this._path, this._settings);

    }

    /// <summary>
    /// ES3.Load without a default value throws when a key is absent. Call this only after a save
    /// has written every key, for example after ResetData.
    /// </summary>
    public void ReadRecordData()
    {

        this._propList = ES3.Load<List<int>>("_propList", this._path, this._settings);
        
        this._isGameOver = ES3.Load<bool>("_isGameOver", this._path, this._settings);
        this._isFirstInPass = ES3.Load<bool>("_isFirstInPass", this._path, this._settings);
        this._propHandPicDic = ES3.Load<Dictionary<int, bool>>("_propHandPicDic", this._path, this._settings);


        this._is_lfr_cahan = ES3.Load<bool>("_is_lfr_cahan", this._path, this._settings);
        this._is_yn_shanshan = ES3.Load<bool>("_is_yn_shanshan", this._path, this._settings);
        this._is_lly_say = ES3.Load<bool>("_is_lly_say", this._path, this._settings);
        this._is_lly_sya2 = ES3.Load<bool>("_is_lly_sya2", this._path, this._settings);

        this._is_lfr_cahan_ani = ES3.Load<bool>("_is_lfr_cahan_ani", this._path, this._settings);
        this._is_zyn_shanshan_ani = ES3.Load<bool>("_is_zyn_shanshan_ani", this._path, this._settings);
        this._chatState = ES3.Load<int>("_chatState", this._path, this._settings);

        this._is_useitem_1002 = ES3.Load<bool>("_is_useitem_1002", this._path, this._settings);
        this._is_useitem_1009 = ES3.Load<bool>("_is_useitem_1009", this._path, this._settings);
        this._is_getfive_1010 = ES3.Load<bool>("_is_getfive_1010", this._path, this._settings);


        this._sichoucount_yn = ES3.Load<int>("_sichoucount_yn", this._path, this._settings);
        this._sichoucount_fr = ES3.Load<int>("_sichoucount_fr", this._path, this._settings);
        this._sichou_data_yn = ES3.Load<int[]>("_sichou_data_yn", this._path, this._settings);
        this._sichou_data_fr = ES3.Load<int[]>("_sichou_data_fr", this._path, this._settings);
        this._is_sichou_over = ES3.Load<bool>("_is_sichou_over", this._path, this._settings);


        this._subingcount_yn = ES3.Load<int>("_subingcount_yn", this._path, this._settings);
        this._subingcount_fr = ES3.Load<int>("_subingcount_fr", this._path, this._settings);
        this._is_guanjiasb = ES3.Load<bool>("_is_guanjiasb", this._path, this._settings);
        this._is_usehuajiasb = ES3.Load<bool>("_is_usehuajiasb", this._path, this._settings);

        this._is_xiangzi3_gameover = ES3.Load<bool>("_is_xiangzi3_gameover", this._path, this._settings);
        this._is_useitem_1016 = ES3.Load<bool>("_is_useitem_1016", this._path, this._settings);
        this._is_useitem_1017 = ES3.Load<bool>("_is_useitem_1017", this._path, this._settings);

        this._is_lxgameover = ES3.Load<bool>("_is_lxgameover", this._path, this._settings);
        // The array comes back with whatever length was saved. ResetData writes two entries.
        this._IsJump = ES3.Load<bool[]>("_IsJump", this._path, this._settings);

    }


}
