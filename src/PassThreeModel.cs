/*
 * Holds the saved state of one level in a single component. resetData sets the fields it covers to
 * start values, including random puzzle values, and saves at once. saveRecordData writes each
 * listed field through Easy Save (ES3) under a key equal to its name, and readRecordData loads
 * them back under the same keys. path and settings must be assigned before any of these run.
 * GetRandomSequence is a static helper that draws distinct values without repeats.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PassThreeData : MonoBehaviour
{
    #region 数据内容
    public List<int> propList;
    /// <summary>
    /// One key per prop id, saying whether that prop has been picked up. resetData fills it for
    /// every id from propIdBeginValue to propIdEndValue, and readers index it directly.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();
    public bool isGameOver;
    public bool isFirstInPass;



    /// <summary>
    /// Inclusive range: with 305 and 308, resetData adds keys 305, 306, 307 and 308, all false. An
    /// end below the begin adds none.
    /// </summary>
    public int propIdBeginValue;
    public int propIdEndValue;

    /// <summary>
    /// Both are sized in the inspector and never reallocated by resetData, which walks them with
    /// isOpen_yigui.Length, so isGameOver_Yigijiemis must be at least as long.
    /// </summary>
    public bool[] isOpen_yigui;
    public bool[] isGameOver_Yigijiemis;



    public int[] findHoleValues;

    public string suanpanStr;
    public bool[] isOpen_windows;

    public Dictionary<int, int> useTmqQzDic = new Dictionary<int, int>();

    public bool isGameOver_xiangzi;
    public bool isOpen_xiangzi;
    public bool isGameOver_sxjm;
    public bool isUseSaozhou;
    public bool isUseZitiao;
    public bool isUsedHzz;
    public bool isUseYishu;
    public bool isUseCabin;

    public int[] sixuDataValues;

    public int dsyShowId;
    #endregion
    #region 数字游戏符件

    public bool _is_UseApple;

    public bool[] _is_sixujmOver;


    public Dictionary<int, ZitieziType> zitieTypeDic = new Dictionary<int, ZitieziType>();


    //抽屉符件
    public bool[] isOpen_drawers;

    //挂画子的锁
    public bool[] isLockGuahuaZi;

    /// <summary>
    /// Every ES3 call in this class passes these two, so they must hold the intended save location
    /// before any save or load.
    /// </summary>
    [HideInInspector]
    public ES3Settings settings;
    [HideInInspector]
    public string path;

    #endregion



    #region 对话
    [Header("对话")]
    [Space(20)]
    public int _ChatState;

    public bool[] _dsy_SX_State;
    public bool[] _JumpBtnIsShow;
    public bool _chat2isover;

    public bool _JumpBtn_DXZ;
    public bool _JumpBtn_TMQ;
    public bool _JumpBtn_ZQQ;
    public bool _JumpBtn_HD;
    public bool _JumpBtn_SP;
    public bool _JumpBtn_ZT;
    public bool _is_pick_zitiao;
    public bool[] _is_PickAppleandCabing;
    #endregion


    #region 方法
    /// <summary>
    /// Returns the level to its first-visit state and persists it. Many arrays are recreated here,
    /// so their lengths (2, 16 and 4) come from this method rather than from the inspector.
    /// </summary>
    public void resetData()
    {
        propList.Clear();
        isGameOver = false;
        isFirstInPass = true;



        propHadPickupDic.Clear();
        for (int i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }



        for (int i = 0; i < isOpen_yigui.Length; i++)
        {
            isOpen_yigui[i] = false;
            isGameOver_Yigijiemis[i] = false;
        }


        useTmqQzDic.Clear();


        findHoleValues = new int[2];
        // Random.Range with ints excludes the max, so the first value is 1 to 5 and the second 0
        // to 5.
        findHoleValues[0] = UnityEngine.Random.Range(1, 6);
        findHoleValues[1] = UnityEngine.Random.Range(0, 6);


        suanpanStr = "";
        isOpen_windows = new bool[2];
        for (int i = 0; i < isOpen_windows.Length; i++)
        {
            isOpen_windows[i] = false;
        }



        isGameOver_xiangzi = false;
        isOpen_xiangzi = false;
        isGameOver_sxjm = false;

        isUsedHzz = false;
        isUseSaozhou = false;
        isUseZitiao = false;
        isUseYishu = false;
        isUseCabin = false;


        dsyShowId = 0;
        sixuDataValues = new int[16];
        for (int i = 0; i < sixuDataValues.Length; i++)
        {
            // Sixteen values, each 0 to 3.
            sixuDataValues[i] = UnityEngine.Random.Range(0, 4);
        }
        zitieTypeDic.Clear();



        isOpen_drawers = new bool[2];
        for (int i = 0; i < isOpen_drawers.Length; i++)
        {
            isOpen_drawers[i] = false;
        }


        isLockGuahuaZi = new bool[4];
        for (int i = 0; i < isLockGuahuaZi.Length; i++)
        {
            // All four pictures start locked; GuahuaModel reads this array by its index.
            isLockGuahuaZi[i] = true;
        }

        _ChatState = 0;
        _dsy_SX_State = new bool[2];
        _JumpBtnIsShow = new bool[2];
        _chat2isover = false;
        _JumpBtn_DXZ = false;
        _JumpBtn_TMQ = false;
        _JumpBtn_ZQQ = false;
        _JumpBtn_HD = false;
        _JumpBtn_SP = false;
        _JumpBtn_ZT = false;

        _is_pick_zitiao = false;
        _is_UseApple = false;
        _is_sixujmOver = new bool[2];
        _is_PickAppleandCabing = new bool[2];

        // Saving at once keeps storage in step with the reset, so a later readRecordData finds
        // every key it loads.
        saveRecordData();
    }

    /// <summary>
    /// Each key string must match the one used in readRecordData; renaming it on only one side
    /// breaks loading that field.
    /// </summary>
    public void saveRecordData()
    {
        ES3.Save<List<int>>("propList", propList, path, settings);

        ES3.Save<bool>("isGameOver", isGameOver, path, settings);
        ES3.Save<bool>("isFirstInPass", isFirstInPass, path, settings);
        ES3.Save<Dictionary<int, bool>>("propHadPickupDic", propHadPickupDic, path, settings);
        ES3.Save<bool[]>("isOpen_yigui", isOpen_yigui, path, settings);
        ES3.Save<bool[]>("isGameOver_Yigijiemis", isGameOver_Yigijiemis, path, settings);
        ES3.Save<int[]>("findHoleValues", findHoleValues, path, settings);
        ES3.Save<string>("suanpanStr", suanpanStr, path, settings);
        ES3.Save<bool[]>("isOpen_windows", isOpen_windows, path, settings);
        ES3.Save<Dictionary<int, int>>("useTmqQzDic", useTmqQzDic, path, settings);
        ES3.Save<bool>("isGameOver_xiangzi", isGameOver_xiangzi, path, settings);
        ES3.Save<bool>("isOpen_xiangzi", isOpen_xiangzi, path, settings);
        ES3.Save<bool>("isGameOver_sxjm", isGameOver_sxjm, path, settings);
        ES3.Save<bool>("isUsedHzz", isUsedHzz, path, settings);
        ES3.Save<bool>("isUseSaozhou", isUseSaozhou, path, settings);
        ES3.Save<bool>("isUseZitiao", isUseZitiao, path, settings);
        ES3.Save<bool>("isUseYishu", isUseYishu, path, settings);
        ES3.Save<bool>("isUseCabin", isUseCabin, path, settings);
        ES3.Save<int>("dsyShowId", dsyShowId, path, settings);
        ES3.Save<int[]>("sixuDataValues", sixuDataValues, path, settings);
        ES3.Save<Dictionary<int, ZitieziType>>("zitieTypeDic", zitieTypeDic, path, settings);
        ES3.Save<bool[]>("isOpen_drawers", isOpen_drawers, path, settings);
        ES3.Save<bool[]>("isLockGuahuaZi", isLockGuahuaZi, path, settings);
        ES3.Save<int>("_ChatState", _ChatState, path, settings);
        ES3.Save<bool[]>("_dsy_SX_State", _dsy_SX_State, path, settings);
        ES3.Save<bool[]>("_JumpBtnIsShow", _JumpBtnIsShow, path, settings);
        ES3.Save<bool>("_chat2isover", _chat2isover, path, settings);
        ES3.Save<bool>("_JumpBtn_DXZ", _JumpBtn_DXZ, path, settings);
        ES3.Save<bool>("_JumpBtn_TMQ", _JumpBtn_TMQ, path, settings);
        ES3.Save<bool>("_JumpBtn_ZQQ", _JumpBtn_ZQQ, path, settings);
        ES3.Save<bool>("_JumpBtn_HD", _JumpBtn_HD, path, settings);
        ES3.Save<bool>("_JumpBtn_SP", _JumpBtn_SP, path, settings);
        ES3.Save<bool>("_JumpBtn_ZT", _JumpBtn_ZT, path, settings);
        ES3.Save<bool>("_is_pick_zitiao", _is_pick_zitiao, path, settings);
        ES3.Save<bool>("_is_UseApple", _is_UseApple, path, settings);
        ES3.Save<bool[]>("_is_sixujmOver", _is_sixujmOver, path, settings);
        ES3.Save<bool[]>("_is_PickAppleandCabing", _is_PickAppleandCabing, path, settings);
    }

    /// <summary>
    /// Loads pass no default value, so every key must already be stored at path. Collections and
    /// arrays are replaced by the loaded instances rather than refilled.
    /// </summary>
    public void readRecordData()
    {
        propList = ES3.Load<List<int>>("propList", path, settings);

        isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings);
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);
        isOpen_yigui = ES3.Load<bool[]>("isOpen_yigui", path, settings);
        isGameOver_Yigijiemis = ES3.Load<bool[]>("isGameOver_Yigijiemis", path, settings);
        findHoleValues = ES3.Load<int[]>("findHoleValues", path, settings);
        suanpanStr = ES3.Load<string>("suanpanStr", path, settings);
        isOpen_windows = ES3.Load<bool[]>("isOpen_windows", path, settings);
        useTmqQzDic = ES3.Load<Dictionary<int, int>>("useTmqQzDic", path, settings);
        isGameOver_xiangzi = ES3.Load<bool>("isGameOver_xiangzi", path, settings);
        isOpen_xiangzi = ES3.Load<bool>("isOpen_xiangzi", path, settings);
        isGameOver_sxjm = ES3.Load<bool>("isGameOver_sxjm", path, settings);
        isUsedHzz = ES3.Load<bool>("isUsedHzz", path, settings);
        isUseSaozhou = ES3.Load<bool>("isUseSaozhou", path, settings);
        isUseZitiao = ES3.Load<bool>("isUseZitiao", path, settings);
        isUseYishu = ES3.Load<bool>("isUseYishu", path, settings);
        isUseCabin = ES3.Load<bool>("isUseCabin", path, settings);
        dsyShowId = ES3.Load<int>("dsyShowId", path, settings);
        sixuDataValues = ES3.Load<int[]>("sixuDataValues", path, settings);
        zitieTypeDic = ES3.Load<Dictionary<int, ZitieziType>>("zitieTypeDic", path, settings);
        isOpen_drawers = ES3.Load<bool[]>("isOpen_drawers", path, settings);
        isLockGuahuaZi = ES3.Load<bool[]>("isLockGuahuaZi", path, settings);
        _ChatState = ES3.Load<int>("_ChatState", path, settings);
        _dsy_SX_State = ES3.Load<bool[]>("_dsy_SX_State", path, settings);
        _JumpBtnIsShow = ES3.Load<bool[]>("_JumpBtnIsShow", path, settings);
        _chat2isover = ES3.Load<bool>("_chat2isover", path, settings);
        _JumpBtn_DXZ = ES3.Load<bool>("_JumpBtn_DXZ", path, settings);
        _JumpBtn_TMQ = ES3.Load<bool>("_JumpBtn_TMQ", path, settings);
        _JumpBtn_ZQQ = ES3.Load<bool>("_JumpBtn_ZQQ", path, settings);
        _JumpBtn_HD = ES3.Load<bool>("_JumpBtn_HD", path, settings);
        _JumpBtn_SP = ES3.Load<bool>("_JumpBtn_SP", path, settings);
        _JumpBtn_ZT = ES3.Load<bool>("_JumpBtn_ZT", path, settings);
        _is_pick_zitiao = ES3.Load<bool>("_is_pick_zitiao", path, settings);
        _is_UseApple = ES3.Load<bool>("_is_UseApple", path, settings);
        _is_sixujmOver = ES3.Load<bool[]>("_is_sixujmOver", path, settings);
        _is_PickAppleandCabing = ES3.Load<bool[]>("_is_PickAppleandCabing", path, settings);
    }

    /// <summary>
    /// Partial Fisher–Yates shuffle: it picks n distinct values from 0..total-1, or from 1..total
    /// when startZero is false. Each pick moves the last unused value into the picked slot and
    /// shrinks the range by one. Example: total 5 and n 2, with picks at index 1 then 1, give [1,
    /// 4]. n must not exceed total, or the pick after the pool empties indexes -1 and throws.
    /// </summary>
    public static int[] GetRandomSequence(int total, int n, bool startZero = true)
    {
        int[] AllArray = new int[total];
        int[] ReturnArray = new int[n];
        if (startZero)
        {
            for (int i = 0; i < total; i++)
            {
                AllArray[i] = i;
            }
        }
        else
        {
            for (int j = 1; j <= total; j++)
            {
                AllArray[j - 1] = j;
            }
        }

        int lastIndex = total - 1;
        for (int m = 0; m < n; m++)
        {
            int rindex = UnityEngine.Random.Range(0, lastIndex + 1);
            ReturnArray[m] = AllArray[rindex];
            AllArray[rindex] = AllArray[lastIndex];
            lastIndex--;
        }
        return ReturnArray;
    }
    #endregion
}
/// <summary>
/// Named integer ids; a Prop_ id can be looked up in propHadPickupDic only if it lies between
/// propIdBeginValue and propIdEndValue.
/// </summary>
public class PassThreeDictoryTable : object
{
    public const int Prop_xizi = 305;
    public const int Prop_shizi = 306;
    public const int Prop_ningzi = 307;
    public const int Prop_renzi = 308;

    public const int Dsy_quantou = 0;
    public const int Dsy_naApple = 1;
    public const int Dsy_standup = 2;
}
