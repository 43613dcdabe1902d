/*
 * The saved state for pass 17, stored with ES3 at path using settings, both of which must be
 * assigned before any save or load. resetData restores defaults and saves at once; saveRecordData
 * writes each field under a key equal to its name; readRecordData loads the same keys back. A new
 * field needs matching entries in all three methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass17Data : MonoBehaviour
{
    public List<int> propList;

    public bool isGameOver;//是否已经通关 
    public bool isFirstInPass; //是否首次进入 

    public int propIdBeginValue;
    public int propIdEndValue;

    /// <summary>
    /// Keyed from propIdBeginValue to propIdEndValue inclusive; 1700 to 1704 gives five false
    /// entries, and a begin value above the end value leaves it empty.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();//每个道具是否已捡起的bool字典
    [HideInInspector]
    public ES3Settings settings;

    [HideInInspector]
    public string path;

    public int duihuaID;
    public bool isExjDonghua;
    public bool use1700;
    public bool use1701;
    public bool use1702;
    public bool use1703;
    public bool use1704;
    public bool huaL;
    public bool huaR;

    public void resetData()
    {
        //道具
        propList.Clear();
        isGameOver = false;
        isFirstInPass = true;

        // Clearing first keeps Add from throwing on keys left from an earlier reset.
        propHadPickupDic.Clear();
        for (int i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }

        duihuaID = 0;
        isExjDonghua = false;
        use1700 = false;
        use1701 = false;
        use1702 = false;
        use1703 = false;
        use1704 = false;
        huaL = false;
        huaR = false;

        // Saving straight away writes the file, so the next load reads it instead of resetting.
        saveRecordData();
    }

    public void saveRecordData()
    {
//道具
        ES3.Save("propList", propList, path, settings);
        ES3.Save("isGameOver", isGameOver, path, settings);
        ES3.Save("isFirstInPass", isFirstInPass, path, settings);

        ES3.Save("propHadPickupDic", propHadPickupDic, path, settings);
        ES3.Save("duihuaID", duihuaID, path, settings);
        ES3.Save("isExjDonghua", isExjDonghua, path, settings);
        ES3.Save("use1700", use1700, path, settings);
        ES3.Save("use1701", use1701, path, settings);
        ES3.Save("use1702", use1702, path, settings);
        ES3.Save("use1703", use1703, path, settings);
        ES3.Save("use1704", use1704, path, settings);
        ES3.Save("huaL", huaL, path, settings);
        ES3.Save("huaR", huaR, path, settings);
    }

    public void readRecordData()
    {
//道具
        propList = ES3.Load<List<int>>("propList", path, settings);
        isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings);

        // Replaces the dictionary built by resetData with the one stored in the file.
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);
        duihuaID = ES3.Load<int>("duihuaID", path, settings);
        isExjDonghua = ES3.Load<bool>("isExjDonghua", path, settings);
        use1700 = ES3.Load<bool>("use1700", path, settings);
        use1701 = ES3.Load<bool>("use1701", path, settings);
        use1702 = ES3.Load<bool>("use1702", path, settings);
        use1703 = ES3.Load<bool>("use1703", path, settings);
        use1704 = ES3.Load<bool>("use1704", path, settings);
        huaL = ES3.Load<bool>("huaL", path, settings);
        huaR = ES3.Load<bool>("huaR", path, settings);
    }
}
