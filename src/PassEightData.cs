/*
 * Holds one level's progress flags, puzzle arrays and picked-up prop record on a MonoBehaviour,
 * and stores them with Easy Save 3 in the file at path using settings. resetData rebuilds the
 * starting state and writes it at once. saveRecordData writes every field under its own key, and
 * readRecordData loads the same keys back, so the two key lists must stay in step. All three
 * methods use path and settings, so those must be assigned before any of them runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassEightData:MonoBehaviour {

    public List<int> propList;
    public bool isGameOver;
    public bool isFirstInPass;

    public int propIdBeginValue;
    public int propIdEndValue;

    /// <summary>
    /// Hidden from the Inspector because the values are supplied at runtime. Every ES3 call in this
    /// class passes them.
    /// </summary>
    [HideInInspector]
    public ES3Settings settings;
    [HideInInspector]
    public string path;

    /// <summary>
    /// Maps each prop id from propIdBeginValue to propIdEndValue to whether that prop has been
    /// picked up. resetData refills this instance, while readRecordData replaces it with the loaded
    /// dictionary.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();

    //自己设置
    public bool clickJfr;//飞人记
    public bool isDuihua;//亲戚对话

    public bool clickChu;//孔明锁

    public bool use804;//永和宫钥匙
    public bool use805;//屉子钥匙
    public bool use800;
    public bool isYB;//拿玉佩
    public bool isDL;//穿对联
    public bool isDsyLock;//上锁
    public bool isDxjLock;//下锁
    public bool isExjLock;//21锁

    public bool isDLS2;//对联上

    public bool isClickshu;//功德簿
    public bool isHua;//挪花瓶
    public bool useDxj;
    public bool useDsy;
    public bool useExj;

    /// <summary>
    /// resetData gives YBOver, useYao, DLArr and huaRotate fixed lengths of 8, 6, 5 and 2.
    /// readRecordData keeps whatever lengths were saved.
    /// </summary>
    public bool[] YBOver;
    /// <summary>
    /// 柜子上的六个药瓶是否使用
    /// </summary>
    public bool[] useYao;

    /// <summary>
    /// 对联文字的被设置值
    /// </summary>
    public int[] DLArr;

    /// <summary>
    /// 花瓶旋转值
    /// </summary>
    public int[] huaRotate;

    public bool isJumpYB;
    public bool isJumpHua;

    public void resetData()
    {
        propList.Clear();
        isGameOver = false;
        isFirstInPass = true;
        propHadPickupDic.Clear();
        // Both bounds are inclusive. For example, begin 800 and end 805 give six keys, 800 through
        // 805, all false. If begin is greater than end, the dictionary stays empty.
        for (int i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }

        clickJfr = false;
        isDuihua = false;

        // The arrays are reallocated rather than cleared in place, so any reference to an old
        // array stops tracking this data.
        useYao = new bool[6] { false, false, false, false, false, false };
        use804 = false;

        clickChu = false;

        YBOver = new bool[8] { false, false, false, false, false, false, false, false };
        isYB = false;
        use800 = false;
        use805 = false;

        DLArr = new int[] { 0, 0, 0, 0, 0 };
        isDL = false;

        isDsyLock = false;
        isDxjLock = false;
        isExjLock = false;

        isDLS2 = false;

        isClickshu = false;

        isHua = false;

        // huaRotate starts at 240 and 45 rather than zero, and these are the values that get saved
        // as the starting state.
        huaRotate = new int[2];
        huaRotate[0] = 240;
        huaRotate[1] = 45;
        useDxj = false;
        useDsy = false;
        useExj = false;

        isJumpYB = false;
        isJumpHua = false;

        // Saving here means the reset state replaces whatever the file held before, without
        // waiting for a later save.
        saveRecordData();
    }

    public void saveRecordData()
    {
        // Each value goes under its own string key in the same file. Write order does not matter;
        // only the keys have to match the ones readRecordData loads.
        ES3.Save("propList", propList, path, settings);
        ES3.Save("isGameOver", isGameOver, path, settings);
        ES3.Save("isFirstInPass", isFirstInPass, path, settings);
        ES3.Save("propHadPickupDic", propHadPickupDic, path, settings);

        ES3.Save("clickJfr", clickJfr, path, settings);
        ES3.Save("isDuihua", isDuihua, path, settings);

        ES3.Save("clickChu", clickChu, path, settings);

        ES3.Save("use804", use804, path, settings);
        ES3.Save("use805", use805, path, settings);
        ES3.Save("use800", use800, path, settings);
        ES3.Save("isYB", isYB, path, settings);
        ES3.Save("isDL", isDL, path, settings);
        ES3.Save("isDsyLock", isDsyLock, path, settings);
        ES3.Save("isDxjLock", isDxjLock, path, settings);
        ES3.Save("isExjLock", isExjLock, path, settings);

        ES3.Save("isDLS2", isDLS2, path, settings);
        ES3.Save("isClickshu", isClickshu, path, settings);
        ES3.Save("isHua", isHua, path, settings);
        ES3.Save("useDxj", useDxj, path, settings);
        ES3.Save("useDsy", useDsy, path, settings);
        ES3.Save("useExj", useExj, path, settings);

        ES3.Save("YBOver", YBOver, path, settings);
        ES3.Save("useYao", useYao, path, settings);
        ES3.Save("DLArr", DLArr, path, settings);
        ES3.Save("huaRotate", huaRotate, path, settings);

        ES3.Save("isJumpYB", isJumpYB, path, settings);
        // The key here is "isJumpBaihua", not the field name. readRecordData uses the same key, so
        // renaming only one side would break loading.
        ES3.Save("isJumpBaihua", isJumpHua, path, settings);
    }

    public void readRecordData()
    {
        // Each load overwrites the field, collections included, with the stored value. Loading a
        // key that is absent from the file makes ES3 throw, so a newly saved field needs a file
        // written after it was added.
        propList = ES3.Load<List<int>>("propList", path, settings);
        isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings);
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);

        clickJfr = ES3.Load<bool>("clickJfr", path, settings);
        isDuihua = ES3.Load<bool>("isDuihua", path, settings);

        clickChu = ES3.Load<bool>("clickChu", path, settings);

        use804 = ES3.Load<bool>("use804", path, settings);
        use805 = ES3.Load<bool>("use805", path, settings);
        use800 = ES3.Load<bool>("use800", path, settings);
        isYB = ES3.Load<bool>("isYB", path, settings);
        isDL = ES3.Load<bool>("isDL", path, settings);
        isDsyLock = ES3.Load<bool>("isDsyLock", path, settings);
        isDxjLock = ES3.Load<bool>("isDxjLock", path, settings);
        isExjLock = ES3.Load<bool>("isExjLock", path, settings);

        isDLS2 = ES3.Load<bool>("isDLS2", path, settings);
        isClickshu = ES3.Load<bool>("isClickshu", path, settings);
        isHua = ES3.Load<bool>("isHua", path, settings);
        useDxj = ES3.Load<bool>("useDxj", path, settings);
        useDsy = ES3.Load<bool>("useDsy", path, settings);
        useExj = ES3.Load<bool>("useExj", path, settings);

        YBOver = ES3.Load<bool[]>("YBOver", path, settings);
        useYao = ES3.Load<bool[]>("useYao", path, settings);
        DLArr = ES3.Load<int[]>("DLArr", path, settings);
        huaRotate = ES3.Load<int[]>("huaRotate", path, settings);

        isJumpYB = ES3.Load<bool>("isJumpYB", path, settings);
        isJumpHua = ES3.Load<bool>("isJumpBaihua", path, settings);
    }
}
