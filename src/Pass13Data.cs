/*
 * Keeps one level's save state: collected props, pickup flags for a range of prop ids, completion
 * and first-entry flags, item-use flags and a dialogue flag. It writes and reads them with Easy
 * Save under fixed keys at `path` with `settings`. resetData restores the defaults and saves them
 * immediately. readRecordData replaces every field from the stored values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass13Data : MonoBehaviour
{
    public List<int> propList;

    /// <summary>
    /// After resetData, this holds one entry per prop id from `propIdBeginValue` to
    /// `propIdEndValue` inclusive, all false.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();
    public bool isGameOver;
    public bool isFirstInPass;

    public int propIdBeginValue;
    public int propIdEndValue;
    [HideInInspector]public ES3Settings settings;
    [HideInInspector]public string path;

  
   
    public bool useLZL;
    public bool useLZR;
    public bool use1302;
    public bool use1303;
    public bool use1304;

    public bool duihuaOver;
    public void resetData()
    {
        propList.Clear();
        isGameOver = false;
        isFirstInPass = true;
        propHadPickupDic.Clear();
        // The range is inclusive. For example, begin 1300 and end 1304 give five keys, 1300 to
        // 1304. If end is below begin, the dictionary stays empty.
        for (int i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }
        useLZL = false;
        useLZR = false;
        use1302 = false;
        use1303 = false;
        use1304 = false;
       
        duihuaOver = false;
        saveRecordData();
    }

    public void saveRecordData()
    {
        // Each key written here must match the key readRecordData loads, or that field will not
        // round-trip.
        ES3.Save<List<int>>("propList", propList,path,settings);
        ES3.Save<bool>("isGameOver", isGameOver,path,settings);
        ES3.Save<bool>("isFirstInPass", isFirstInPass,path,settings);
        ES3.Save<Dictionary<int, bool>>("propHadPickupDic", propHadPickupDic,path,settings);
       
        ES3.Save<bool>("useLZL", useLZL,path,settings);
        ES3.Save<bool>("useLZR", useLZR,path,settings);
        ES3.Save<bool>("use1302", use1302,path,settings);
        ES3.Save<bool>("use1303", use1303,path,settings);
        ES3.Save<bool>("use1304", use1304,path,settings);
      
        ES3.Save<bool>("duihuaOver", duihuaOver,path,settings);
    }

    public void readRecordData()
    {
        // Each field is replaced by the value stored under the key saveRecordData wrote, so the
        // in-memory list and dictionary become the loaded instances.
        propList = ES3.Load<List<int>>("propList",path,settings);
        isGameOver = ES3.Load<bool>("isGameOver",path,settings);
        isFirstInPass = ES3.Load<bool>("isFirstInPass",path,settings);
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic",path,settings);
        
        useLZL = ES3.Load<bool>("useLZL",path,settings);
        useLZR = ES3.Load<bool>("useLZR",path,settings);
        use1302 = ES3.Load<bool>("use1302",path,settings);
        use1303 = ES3.Load<bool>("use1303",path,settings);
        use1304 = ES3.Load<bool>("use1304",path,settings);
        
        duihuaOver = ES3.Load<bool>("duihuaOver",path,settings);
    }
}
