/*
 * Holds one level's saved progress: which props are picked up or carried, puzzle-solved flags,
 * item-use flags and a step counter. It stores them with Easy Save (ES3), using a path and
 * settings that the owning service assigns before any save or load. resetData restores the
 * defaults and writes them at once. saveRecordData and readRecordData move every field to or from
 * the file under a key spelled like the field, so any field added to one of them needs the same
 * key in the other.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Pass9Data : MonoBehaviour
{
    /// <summary>
    /// Maps each prop id from propIdBeginValue to propIdEndValue, inclusive, to whether it has been
    /// picked up. resetData rebuilds it.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();

    public List<int> propList;

    public bool isGameOver;

    public bool isFirstInPass;

    public int propIdBeginValue;

    public int propIdEndValue;

    /// <summary>
    /// Not serialized by the inspector. The owner fills these two in before calling any of the
    /// save, load or reset methods.
    /// </summary>
    [HideInInspector] public ES3Settings settings;

    [HideInInspector] public string path;

    #region 跳关数据

    public bool iszhenfa; //跳关数据

    public bool istaohua; //跳关数据

    public bool isshuye; //跳关数据

    public bool isbagua; //跳关数据

    #endregion

    public bool use903;

    public bool use905;

    public bool use907;

    /// <summary>
    /// resetData gives five slots. After a load, the length is whatever was stored.
    /// </summary>
    public bool[] useArr;

    /// <summary>
    /// A step counter. Pass9caocong moves a button by it and treats 5 or more as finished.
    /// </summary>
    public int caoPos;

    public bool IsStartWind;

    public bool IsHrdTGBT;

    /// <summary>
    /// propList must already exist, because it is cleared rather than recreated. The dictionary has
    /// to be cleared before the loop because Dictionary.Add throws on a key that is already
    /// present. For example, bounds 901 and 905 give the five keys 901 to 905, each set to false.
    /// </summary>
    public void resetData()
    {
        propList.Clear();
        isGameOver = false;
        isFirstInPass = true;
        propHadPickupDic.Clear();
        for (var i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }

        iszhenfa = false; //跳关数据

        istaohua = false; //跳关数据

        isshuye = false; //跳关数据

        isbagua = false; //跳关数据

        use903 = false;
        use905 = false;
        use907 = false;
        useArr = new[] { false, false, false, false, false };
        caoPos = 0;
        IsStartWind = false;
        IsHrdTGBT = false;
        // Writes the fresh defaults immediately, so a file exists the next time this level is
        // entered.
        saveRecordData();
    }

    public void saveRecordData()
    {
        ES3.Save("propList", propList, path, settings);
        ES3.Save("isGameOver", isGameOver, path, settings);
        ES3.Save("isFirstInPass", isFirstInPass, path, settings);
        ES3.Save("propHadPickupDic", propHadPickupDic, path, settings);
        ES3.Save("iszhenfa", iszhenfa, path, settings); //跳关数据
        ES3.Save("istaohua", istaohua, path, settings); //跳关数据
        ES3.Save("isshuye", isshuye, path, settings); //跳关数据
        ES3.Save("isbagua", isbagua, path, settings); //跳关数据
        ES3.Save("use903", use903, path, settings); //跳关数据
        ES3.Save("use905", use905, path, settings);
        ES3.Save("use907", use907, path, settings); //跳关数据
        ES3.Save("useArr", useArr, path, settings); //跳关数据
        ES3.Save("caoPos", caoPos, path, settings); //跳关数据
        ES3.Save("IsStartWind", IsStartWind, path, settings); //跳关数据
        ES3.Save("IsHrdTGBT", IsHrdTGBT, path, settings); //跳关数据
    }

    public void readRecordData()
    {
        // Replaces each field, including the list and dictionary objects themselves, with the
        // value stored under the matching key from saveRecordData.
        propList = ES3.Load<List<int>>("propList", path, settings);
        isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings);
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);
        iszhenfa = ES3.Load<bool>("iszhenfa", path, settings); //跳关数据
        istaohua = ES3.Load<bool>("istaohua", path, settings); //跳关数据
        isshuye = ES3.Load<bool>("isshuye", path, settings); //跳关数据
        isbagua = ES3.Load<bool>("isbagua", path, settings); //跳关数据
        use903 = ES3.Load<bool>("use903", path, settings); //跳关数据
        use905 = ES3.Load<bool>("use905", path, settings); //跳关数据
        use907 = ES3.Load<bool>("use907", path, settings); //跳关数据
        useArr = ES3.Load<bool[]>("useArr", path, settings); //跳关数据
        caoPos = ES3.Load<int>("caoPos", path, settings); //跳关数据
        IsStartWind = ES3.Load<bool>("IsStartWind", path, settings); //跳关数据
        IsHrdTGBT = ES3.Load<bool>("IsHrdTGBT", path, settings); //跳关数据
    }
}
