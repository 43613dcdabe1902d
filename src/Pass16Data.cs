/*
 * Holds the saved progress of one level and moves it to and from an ES3 file at path with
 * settings, which the owning service must set before any save or read. Every field is stored under
 * its own name, so resetData, saveRecordData and readRecordData must list the same fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass16Data : MonoBehaviour
{
    public List<int> propList;
    public bool isGameOver;
    public bool isFirstInPass;
    /// <summary>
    /// resetData fills this with one false entry for each id from propIdBeginValue to
    /// propIdEndValue inclusive, e.g. 1600 to 1605 gives six entries.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();
    public int propIdBeginValue;
    public int propIdEndValue;
    [HideInInspector] public ES3Settings settings;
    [HideInInspector] public string path;
    public int jiaoLV;
    public int shixianCount;
    public int useDouTime;
    public int clickHua;
    public bool use1604;
    public bool isSsh;
    public bool use1603;
    public bool isJiao;
    public bool isShixian;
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
        jiaoLV = 0;
        shixianCount = 0;
        useDouTime = 0;
        clickHua = 0;
        use1604 = false;
        isSsh = false;
        use1603 = false;
        isJiao = false;
        isShixian = false;

        // Saving right away writes a file at path, so a later load finds saved data instead of
        // resetting again.
        saveRecordData();
    }
    /// <summary>
    /// Keys come from nameof, so renaming a field changes its key and an older file would no longer
    /// hold it under the new name.
    /// </summary>
    public void saveRecordData()
    {
        ES3.Save(nameof(propList), propList, path, settings);
        ES3.Save(nameof(isGameOver), isGameOver, path, settings);
        ES3.Save(nameof(isFirstInPass), isFirstInPass, path, settings);
        ES3.Save(nameof(propHadPickupDic), propHadPickupDic, path, settings);
        ES3.Save(nameof(jiaoLV), jiaoLV,path,settings);
        ES3.Save(nameof(shixianCount), shixianCount, path,settings);
        ES3.Save(nameof(useDouTime), useDouTime,path,settings);
        ES3.Save(nameof(clickHua), clickHua, path, settings);
        ES3.Save(nameof(use1604), use1604, path, settings);
        ES3.Save(nameof(isSsh), isSsh, path, settings);
        ES3.Save(nameof(use1603), use1603, path, settings);
        ES3.Save(nameof(isJiao), isJiao, path, settings);
        ES3.Save(nameof(isShixian), isShixian, path, settings);
    }
    /// <summary>
    /// The list and dictionary are replaced by newly loaded objects, so earlier references to them
    /// do not see the loaded contents.
    /// </summary>
    public void readRecordData()
    {
        propList = ES3.Load<List<int>>(nameof(propList), path, settings);
        isGameOver = ES3.Load<bool>(nameof(isGameOver), path, settings);
        isFirstInPass = ES3.Load<bool>(nameof(isFirstInPass), path, settings);
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>(nameof(propHadPickupDic), path, settings);
        jiaoLV = ES3.Load<int>(nameof(jiaoLV), path, settings);
        shixianCount = ES3.Load<int>(nameof(shixianCount), path, settings);
        useDouTime = ES3.Load<int>(nameof(useDouTime), path, settings);
        clickHua = ES3.Load<int>(nameof(clickHua), path, settings);
        use1604 = ES3.Load<bool>(nameof(use1604), path, settings);
        isSsh = ES3.Load<bool>(nameof(isSsh), path, settings);
        use1603 = ES3.Load<bool>(nameof(use1603), path, settings);
        isJiao = ES3.Load<bool>(nameof(isJiao), path, settings);
        isShixian = ES3.Load<bool>(nameof(isShixian), path, settings);
    }
}
