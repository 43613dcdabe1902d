/*
 * Writes level 19's progress to the file at path using settings, one Easy Save key per field of
 * dataInfo, and reads it back into that object. path and settings are hidden from the Inspector,
 * so they must be set before either method runs. The key names in the two methods must match pair
 * by pair, or a saved field would not load.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saves and loads level 19's dataInfo with Easy Save 3, one key per field.
/// </summary>
public class Pass19DataCfg : MonoBehaviour
{
    [HideInInspector] public ES3Settings settings;
    [HideInInspector] public string path;
    /// <summary>
    /// Created here so that it exists before any load; ReadRecordData fills this same object
    /// instead of replacing it.
    /// </summary>
    public PassTenNineDataInfo dataInfo = new PassTenNineDataInfo();

    public void SaveRecordData()
    {
        // propIdBeginValue and propIdEndValue are not saved; they keep whatever the object already
        // held.
        PassTenNineDataInfo d = dataInfo;
        ES3.Save("propList", d.propList, path, settings);
        ES3.Save("isGameOver", d.isGameOver, path, settings);
        ES3.Save("isFirstInPass", d.isFirstInPass, path, settings);
        ES3.Save("propHadPickupDic", d.propHadPickupDic, path, settings);
        ES3.Save("duihuaID", d.duihuaID, path, settings);
        ES3.Save("isClickOldMan", d.isClickOldMan, path, settings);
        ES3.Save("isUseDabaojian", d.isUseDabaojian, path, settings);
        ES3.Save("yaoCount", d.yaoCount, path, settings);
        ES3.Save("isOpen_ygArrs", d.isOpen_ygArrs, path, settings);
        ES3.Save("isOpenLugai", d.isOpenLugai, path, settings);
        ES3.Save("isUseFire", d.isUseFire, path, settings);
        ES3.Save("isGetNewWan", d.isGetNewWan, path, settings);
        ES3.Save("isGetWithYaoWan", d.isGetWithYaoWan, path, settings);
        ES3.Save("isAoyaoChengGong", d.isAoyaoChengGong, path, settings);
        ES3.Save("useSuccessYaoList", d.useSuccessYaoList, path, settings);
        ES3.Save("isDrinkYao", d.isDrinkYao, path, settings);
        ES3.Save("isClickShifaBtn", d.isClickShifaBtn, path, settings);
        ES3.Save("isFinishSwordGame", d.isFinishSwordGame, path, settings);
    }

    /// <summary>
    /// Loads into the same dataInfo object, so windows holding it see the loaded values.
    /// </summary>
    public void ReadRecordData()
    {
        PassTenNineDataInfo d = dataInfo;
        // No Load passes a default value, so Easy Save throws if a key is missing from the file.
        // All eighteen keys must be present.
        d.propList = ES3.Load<List<int>>("propList", path, settings);
        d.isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        d.isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings);
        d.propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);
        d.duihuaID = ES3.Load<int>("duihuaID", path, settings);
        d.isClickOldMan = ES3.Load<bool>("isClickOldMan", path, settings);
        d.isUseDabaojian = ES3.Load<bool>("isUseDabaojian", path, settings);
        d.yaoCount = ES3.Load<int>("yaoCount", path, settings);
        // The loaded array replaces the old one, so its length is whatever was saved, not
        // necessarily the 16 that InitData makes.
        d.isOpen_ygArrs = ES3.Load<bool[]>("isOpen_ygArrs", path, settings);
        d.isOpenLugai = ES3.Load<bool>("isOpenLugai", path, settings);
        d.isUseFire = ES3.Load<bool>("isUseFire", path, settings);
        d.isGetNewWan = ES3.Load<bool>("isGetNewWan", path, settings);
        d.isGetWithYaoWan = ES3.Load<bool>("isGetWithYaoWan", path, settings);
        d.isAoyaoChengGong = ES3.Load<bool>("isAoyaoChengGong", path, settings);
        // propList and useSuccessYaoList become new list objects, so anything holding the old
        // lists does not see the loaded values.
        d.useSuccessYaoList = ES3.Load<List<int>>("useSuccessYaoList", path, settings);
        d.isDrinkYao = ES3.Load<bool>("isDrinkYao", path, settings);
        d.isClickShifaBtn = ES3.Load<bool>("isClickShifaBtn", path, settings);
        d.isFinishSwordGame = ES3.Load<bool>("isFinishSwordGame", path, settings);
    }
}
