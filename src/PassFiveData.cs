/*
 * Holds the mutable state of this pass as public fields that other services read and write
 * directly, and persists it with the ES3 save API. resetData returns the fields to their start
 * values and saves at once. saveRecordData writes each field under a key equal to its name, and
 * readRecordData loads those same keys back. path and settings locate the save and are not
 * themselves saved, so they must be assigned before any save or load.
 */
using System.Collections.Generic;
using UnityEngine;


public class PassFiveData : MonoBehaviour
{
    public List<int> propList;
    public bool isGameOver;
    public bool isFirstInPass;
    /// <summary>
    /// Maps each prop id from propIdBeginValue to propIdEndValue inclusive to whether that prop has
    /// been picked up.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();
    public int propIdBeginValue;
    public int propIdEndValue;

    public bool isGameOver_bookcaseLock;
    public bool isOpenBookcase;
    public int[] bookcaseLockValues;
    public List<int> useSuccessYaoList;

    /// <summary>
    /// Slider ratio written by BighuaService_Bigboy, where 0 puts the model at the left marker and
    /// 1 at the right.
    /// </summary>
    public float hkPosBi;
    public bool isOpenWindow;

    public bool isOpenDoor;

    public bool isGameOver_hrd;
    public bool isResetGame_hrd;
    public int[] qiPosIds_hrd;
    public bool isXiufuTizi;
    public bool[] isOpen_ygArrs;
    public int tizhiPosId;

    public bool isGameOver_stoneLock;
    public int[] stoneLockValues;
    public int yaoCount = 0;
    public bool isuse500 = false;
    public bool isuse521 = false;
    public bool isuse522 = false;
    public int zadiCount = 0;
    public bool isuse501 = false;
    public bool isuse520 = false;
    public bool isuse523 = false;
    public int[] yaoid = new int[4];
    public bool IsHrdTGBT = false;
    public bool IsMmsTGBT = false;
    public bool IsSheTGBT = false;
    public List<int> shetouID = new List<int>();



    #region 存档

    [HideInInspector]
    public ES3Settings settings;
    [HideInInspector]
    public string path;


    /// <summary>
    /// propList and useSuccessYaoList are cleared rather than recreated, so they must already
    /// exist. The other collections and arrays are either cleared or replaced with fresh ones.
    /// </summary>
    public void resetData()
    {
        propList.Clear();
        isGameOver = false;
        isFirstInPass = true;
        propHadPickupDic.Clear();
        // Example: a begin of 500 and an end of 510 add 11 entries, all false, while a begin
        // greater than the end leaves the dictionary empty. Clearing first keeps Add from meeting
        // a duplicate key.
        for (int i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }

        isGameOver_bookcaseLock = false;
        isOpenBookcase = false;
        bookcaseLockValues = new int[4];
        useSuccessYaoList.Clear();

        // A value of 0 places the slider model at the left marker the next time its view opens.
        hkPosBi = 0;
        isOpenWindow = false;
        isOpenDoor = false;

        isGameOver_hrd = false;
        // Starts true, unlike the other flags, while the ten saved positions start at zero.
        isResetGame_hrd = true;
        qiPosIds_hrd = new int[10];
        isXiufuTizi = false;
        isOpen_ygArrs = new bool[16];
        shetouID.Clear();

        for (int i = 0; i < isOpen_ygArrs.Length; i++)
        {
            isOpen_ygArrs[i] = false;
        }
        tizhiPosId = 0;

        isGameOver_stoneLock = false;
        stoneLockValues = new int[4];
        // Zeroes both four-slot lock arrays in one loop, so both must have length 4, as allocated
        // above.
        for (int i = 0; i < 4; i++)
        {
            stoneLockValues[i] = 0;
            bookcaseLockValues[i] = 0;
        }
        yaoCount = 0;
        isuse500 = false;
        isuse521 = false;
        isuse522 = false;
        zadiCount = 0;
        isuse501 = false;
        isuse520 = false;
        isuse523 = false;
        yaoid = new int[] { 0, 0, 0, 0 };
        IsHrdTGBT = false;
        IsMmsTGBT = false;
        IsSheTGBT = false;
        // Saving here makes a fresh start overwrite any earlier save at the same path.
        saveRecordData();
    }

    public void saveRecordData()
    {
        // Key strings must match those in readRecordData. A new field needs a save line here, a
        // load line there and a reset value in resetData.
        ES3.Save("propList", propList, path, settings);
        ES3.Save("isGameOver", isGameOver, path, settings);
        ES3.Save("isFirstInPass", isFirstInPass, path, settings);
        ES3.Save("propHadPickupDic", propHadPickupDic, path, settings);

        ES3.Save("isGameOver_bookcaseLock", isGameOver_bookcaseLock, path, settings);
        ES3.Save("isOpenBookcase", isOpenBookcase, path, settings);
        ES3.Save("bookcaseLockValues", bookcaseLockValues, path, settings);
        ES3.Save("useSuccessYaoList", useSuccessYaoList, path, settings);

        ES3.Save("hkPosBi", hkPosBi, path, settings);
        ES3.Save("isOpenWindow", isOpenWindow, path, settings);
        ES3.Save("isOpenDoor", isOpenDoor, path, settings);

        ES3.Save("isGameOver_hrd", isGameOver_hrd, path, settings);
        ES3.Save("isResetGame_hrd", isResetGame_hrd, path, settings);
        ES3.Save("qiPosIds_hrd", qiPosIds_hrd, path, settings);
        ES3.Save("isXiufuTizi", isXiufuTizi, path, settings);
        ES3.Save("isOpen_ygArrs", isOpen_ygArrs, path, settings);
        ES3.Save("tizhiPosId", tizhiPosId, path, settings);

        ES3.Save("isGameOver_stoneLock", isGameOver_stoneLock, path, settings);
        ES3.Save("stoneLockValues", stoneLockValues, path, settings);
        ES3.Save("yaoCount", yaoCount, path, settings);
        ES3.Save("isuse500", isuse500, path, settings);
        ES3.Save("isuse521", isuse521, path, settings);
        ES3.Save("isuse522", isuse522, path, settings);
        ES3.Save("isuse501", isuse501, path, settings);
        ES3.Save("isuse520", isuse520, path, settings);
        ES3.Save("isuse523", isuse523, path, settings);
        ES3.Save("zadiCount", zadiCount, path, settings);
        ES3.Save("yaoid", yaoid, path, settings);
        ES3.Save("IsHrdTGBT", IsHrdTGBT, path, settings);
        ES3.Save("IsMmsTGBT", IsMmsTGBT, path, settings);
        ES3.Save("IsSheTGBT", IsSheTGBT, path, settings);
        ES3.Save("shetouID", shetouID, path, settings);


    }

    public void readRecordData()
    {
        // Load order differs from save order, which is harmless because values are found by key.
        // Each call relies on its key having been written earlier, for example by resetData.
        propList = ES3.Load<List<int>>("propList", path, settings);
        isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings);
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);
        bookcaseLockValues = ES3.Load<int[]>("bookcaseLockValues", path, settings);
        useSuccessYaoList = ES3.Load<List<int>>("useSuccessYaoList", path, settings);

        isGameOver_bookcaseLock = ES3.Load<bool>("isGameOver_bookcaseLock", path, settings);
        isOpenBookcase = ES3.Load<bool>("isOpenBookcase", path, settings);
        hkPosBi = ES3.Load<float>("hkPosBi", path, settings);
        isOpenWindow = ES3.Load<bool>("isOpenWindow", path, settings);
        isOpenDoor = ES3.Load<bool>("isOpenDoor", path, settings);

        isGameOver_hrd = ES3.Load<bool>("isGameOver_hrd", path, settings);
        isResetGame_hrd = ES3.Load<bool>("isResetGame_hrd", path, settings);
        qiPosIds_hrd = ES3.Load<int[]>("qiPosIds_hrd", path, settings);
        isXiufuTizi = ES3.Load<bool>("isXiufuTizi", path, settings);
        isOpen_ygArrs = ES3.Load<bool[]>("isOpen_ygArrs", path, settings);
        tizhiPosId = ES3.Load<int>("tizhiPosId", path, settings);

        isGameOver_stoneLock = ES3.Load<bool>("isGameOver_stoneLock", path, settings);
        stoneLockValues = ES3.Load<int[]>("stoneLockValues", path, settings);
        yaoCount = ES3.Load<int>("yaoCount", path, settings);
        isuse500 = ES3.Load<bool>("isuse500", path, settings);
        isuse521 = ES3.Load<bool>("isuse521", path, settings);
        isuse522 = ES3.Load<bool>("isuse522", path, settings);
        isuse501 = ES3.Load<bool>("isuse501", path, settings);
        isuse520 = ES3.Load<bool>("isuse520", path, settings);
        isuse523 = ES3.Load<bool>("isuse523", path, settings);
        zadiCount = ES3.Load<int>("zadiCount", path, settings);
        yaoid = ES3.Load<int[]>("yaoid", path, settings);
        IsHrdTGBT = ES3.Load<bool>("IsHrdTGBT", path, settings);
        IsMmsTGBT = ES3.Load<bool>("IsMmsTGBT", path, settings);
        IsSheTGBT = ES3.Load<bool>("IsSheTGBT", path, settings);
        shetouID = ES3.Load<List<int>>("shetouID", path, settings);

    }
    #endregion
}
