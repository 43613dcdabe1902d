/*
 * Holds level 19's progress, and InitData sets it to the start state. Pass19DataCfg moves the
 * fields to and from the file.
 */
using System.Collections.Generic;

/// <summary>
/// Level 19 progress; Pass19DataCfg saves and loads each field under its own name.
/// </summary>
[System.Serializable]
public class PassTenNineDataInfo
{
    public List<int> propList = new List<int>();
    public bool isGameOver;
    public bool isFirstInPass;
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();
    /// <summary>
    /// These are the inclusive bounds of the ids that InitData adds to propHadPickupDic as not
    /// picked. For example, 1900 and 1905 give six keys, and a begin above the end gives none.
    /// </summary>
    public int propIdBeginValue;
    public int propIdEndValue;

    public int duihuaID;
    public bool isClickOldMan;
    public bool isUseDabaojian;
    //药柜与熬药
    public int yaoCount;
    /// <summary>
    /// Sixteen slots. InitData makes a new array instead of clearing this one.
    /// </summary>
    public bool[] isOpen_ygArrs = new bool[16];
    public bool isOpenLugai;
    public bool isUseFire;
    public bool isGetNewWan;
    public bool isGetWithYaoWan;
    public bool isAoyaoChengGong;
    public List<int> useSuccessYaoList = new List<int>();
    //施法与剑
    public bool isDrinkYao;
    public bool isClickShifaBtn;
    public bool isFinishSwordGame;

    public void InitData()
    {
        propList.Clear();
        isGameOver = false;
        // A fresh record counts as a first visit.
        isFirstInPass = true;
        propHadPickupDic.Clear();
        for (int i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }
        duihuaID = 0;
        isClickOldMan = false;
        isUseDabaojian = false;
        yaoCount = 0;
        isOpen_ygArrs = new bool[16];
        isOpenLugai = false;
        isUseFire = false;
        isGetNewWan = false;
        isGetWithYaoWan = false;
        isAoyaoChengGong = false;
        useSuccessYaoList.Clear();
        isDrinkYao = false;
        isClickShifaBtn = false;
        isFinishSwordGame = false;
    }
}
