/*
 * Holds the progress state for one scene and saves it with ES3, one key per field, using path and
 * settings. resetData returns everything to a fresh start, rebuilds the picked-up table for every
 * id from propIdBeginValue to propIdEndValue inclusive, and saves at once. readRecordData loads
 * the same keys back. The use flags record which props were applied, and the is- flags record
 * puzzle and dialogue steps read by the bed, box and drawer windows. PassSevenDictoryTable gathers
 * the constant ids and state values these windows use.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using DG.Tweening;

public class PassSevenData : MonoBehaviour
{
    /// <summary>
    /// Saved and loaded as a whole list.
    /// </summary>
    public List<int> propList;

    /// <summary>
    /// 该玩法是否已结束
    /// </summary>
    public bool isGameOver;

    /// <summary>
    /// 是否首次进入此场景
    /// </summary>
    public bool isFirstInPass;

    /// <summary>
    /// 道具已被拾取
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();

    /// <summary>
    /// 道具Id起始范围
    /// </summary>
    public int propIdBeginValue;
    /// <summary>
    /// 道具Id结束范围
    /// </summary>
    public int propIdEndValue;

    /// <summary>
    /// Every save and load passes path and settings, so both must be set before either call.
    /// </summary>
    [HideInInspector]
    public ES3Settings settings;

    [HideInInspector]
    public string path;

    /// <summary>
    /// There is no use705 flag; each flag is saved and loaded under its own field name.
    /// </summary>
    public bool use700;
    public bool use701;
    public bool use702;
    public bool use703;
    public bool use704;
    public bool use706;
    public bool use707;
    public bool use708;
    public bool use709;
    public bool use710;
    public bool use711;

    public bool isOpenWin;

    public bool isClickGuhe;
    public bool isDuihua;
    public bool isNPCJieMi;

    public bool isBed;

    /// <summary>
    /// Holds the two pillow indices for the bed window. Reset to zeros, though clicks keep them
    /// within 1 to 4.
    /// </summary>
    public int[] ztIndex;

    /// <summary>
    /// 重置数据
    /// </summary>
    public void resetData()
    {
        propList.Clear();
        isGameOver = false;
        isFirstInPass = true;

        propHadPickupDic.Clear();
        // The range is inclusive; for example, begin 700 and end 711 gives 12 entries. Clearing
        // first keeps Add from throwing on an existing key.
        for (int i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }

        use700 = false;
        use701 = false;
        use702 = false;
        use703 = false;
        use704 = false;
        use706 = false;
        use707 = false;
        use708 = false;
        use709 = false;
        use710 = false;
        use711 = false;

        isClickGuhe = false;

        isBed = false;

        isOpenWin = false;
        isDuihua = false;
        isNPCJieMi = false;

        ztIndex = new int[2];

        // Saves immediately, so a reload after a reset sees the fresh state.
        saveRecordData();
    }

    /// <summary>
    /// 保存记录信息
    /// </summary>
    public void saveRecordData()
    {
        // Each key written here must match the one read in readRecordData; a field missing from
        // either side is not persisted.
        ES3.Save<List<int>>("propList", propList, path, settings);
        ES3.Save<bool>("isGameOver", isGameOver, path, settings);
        ES3.Save<bool>("isFirstInPass", isFirstInPass, path, settings);
        ES3.Save<Dictionary<int, bool>>("propHadPickupDic", propHadPickupDic, path, settings);

        ES3.Save<bool>("use700", use700, path, settings);
        ES3.Save<bool>("use701", use701, path, settings);
        ES3.Save<bool>("use702", use702, path, settings);
        ES3.Save<bool>("use703", use703, path, settings);
        ES3.Save<bool>("use704", use704, path, settings);
        ES3.Save<bool>("use706", use706, path, settings);
        ES3.Save<bool>("use707", use707, path, settings);
        ES3.Save<bool>("use708", use708, path, settings);
        ES3.Save<bool>("use709", use709, path, settings);
        ES3.Save<bool>("use710", use710, path, settings);
        ES3.Save<bool>("use711", use711, path, settings);

        ES3.Save<bool>("isClickGuhe", isClickGuhe, path, settings);
        ES3.Save<bool>("isBed", isBed, path, settings);

        ES3.Save<bool>("isOpenWin", isOpenWin, path, settings);
        ES3.Save<bool>("isDuihua", isDuihua, path, settings);
        ES3.Save<bool>("isNPCJieMi", isNPCJieMi, path, settings);

        ES3.Save<int[]>("ztIndex", ztIndex, path, settings);
    }

    /// <summary>
    /// 读取记录信息
    /// </summary>
    public void readRecordData()
    {
        // Loads every key without a default, so the file must already hold them, for example as
        // written by resetData.
        propList = ES3.Load<List<int>>("propList", path, settings);
        isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings);
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);

        use700 = ES3.Load<bool>("use700", path, settings);
        use701 = ES3.Load<bool>("use701", path, settings);
        use702 = ES3.Load<bool>("use702", path, settings);
        use703 = ES3.Load<bool>("use703", path, settings);
        use704 = ES3.Load<bool>("use704", path, settings);
        use706 = ES3.Load<bool>("use706", path, settings);
        use707 = ES3.Load<bool>("use707", path, settings);
        use708 = ES3.Load<bool>("use708", path, settings);
        use709 = ES3.Load<bool>("use709", path, settings);
        use710 = ES3.Load<bool>("use710", path, settings);
        use711 = ES3.Load<bool>("use711", path, settings);

        isClickGuhe = ES3.Load<bool>("isClickGuhe", path, settings);
        isBed = ES3.Load<bool>("isBed", path, settings);

        isOpenWin = ES3.Load<bool>("isOpenWin", path, settings);
        isDuihua = ES3.Load<bool>("isDuihua", path, settings);
        isNPCJieMi = ES3.Load<bool>("isNPCJieMi", path, settings);

        ztIndex = ES3.Load<int[]>("ztIndex", path, settings);
    }

}

/// <summary>
/// Constants shared by the scene's windows; the handkerchief ids match the cases in the big
/// window's prop handling.
/// </summary>
public class PassSevenDictoryTable
{
    //物品ID
    public const int Prop_redHandkerchief = 700;//红手绢
    public const int Prop_purpleHandkerchief = 701;//紫手绢
    public const int Prop_pinkHandkerchief = 703;//粉色手绢

    //Zyn状态值
    public const int ZynState_zuo = 0;
    public const int ZynState_died = 1;
    public const int ZynState_shishui = 2;

    //老年状态
    public const int OldState_zuo = 0;
    public const int OldState_die = 1;

    //点击对话Id
    public const int clickDialogueEndId = 8;
}
