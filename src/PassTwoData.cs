/*
 * Holds the saved flags, counters, id arrays and lists for this level as public fields that other
 * code reads and changes. resetData sets them to starting values, some fixed and some random, and
 * then saves. saveRecordData writes each field with ES3 under a string key into the file at path
 * using settings, and readRecordData reads each key back into its field. A load depends on each
 * key having been written before, which a resetData run provides.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;

public class PassTwoData : MonoBehaviour {
   
    public List<int> propList;

    public bool isGameOver;
    public bool isFirstInPass;

    /// <summary>
    /// resetData fills this with one false entry per prop id from propIdBeginValue to
    /// propIdEndValue.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();
    /// <summary>
    /// Both bounds are inclusive: 200 and 214 give 15 ids, and a begin above the end leaves the
    /// dictionary empty.
    /// </summary>
    public int propIdBeginValue;
    public int propIdEndValue;


    [Header("床")]
    //3个盒子锁 对应的状态values
    public bool[] isShowHzKeys;
    //盒子打开没有
    public bool isOpenHezi;
    //垫针和压力大小判断
    public int[] zhentouPosIds;
     //抽屉柜和窗户
    [Header("抽屉柜和窗户")]
    //抽屉有没有打开
    public bool isOpenDrawer;
    //对应抽屉用钥匙去开没有
    public bool isUseDrawerKey;
    //窗户开没开
    public bool isOpenWindow;
    //逃生门开没
    public bool isOpenDoor;
    //逃生门能打开
    public bool isCanOpenDoor;
    public int openDoorCount;

    [Header("琴画")]
     //挂画的id
    public int guahuaShowId;

    //碎片id排序游戏完成与否
    public bool isGameOver_suipian;
     //碎片id排序游戏开始与否
    public bool isNewGame_suipian;
    //碎片元素值
    public int[] suipianPosIDValues;
    //已经使用的碎片id列表
    public List<int> useSuipianList;

    public bool isOpenAnge;
     //弹琴游戏完成与否
    public bool isGameOver_tanqin;
    //已经使用琴弦的个数
    public int useQinxianCount;
    //挂画和琴是否需要回去
    public bool isHideZcAndQs;



     [Header("书柜")]
    //3个角柜的打开状态
    public bool[] isOpenGuiziArr;
    //用书柜钥匙开锁没有
    public bool isUseBookcaseKey;
    //琴锁完成与否
    public bool isGameOver_qinLock;
    //琴锁的状态
    public int[] qinLockValues;


    [Header("大小姐")]
    //珍珠夹子完成与否
    public bool isGameOver_pearlHairpin;
    //有没有使用铸钎
    public bool isUseZhuchai;
    //每一个上下滚动的id
    public int[] pearlHairpinValues;
    //大小姐id
    public int girlShowId;

    [Header("张姨娘")]

    //张姨娘有没有品论 
    public bool isShowZyn;
//大桌子的id
    public int curShowId_bigDesk;

    //玩偶的组合
    public string dollValueStr;
    //大桌子磨矿选完了
    public bool isShowDoll;
    //玩偶新开游戏
    public bool isNewGame_doll;
    //大小姐哪个姿势完成
    public List<int> finishPostureList;

    //可以使用磨块
    public bool isUseMokuai;
    //已经写了字没有
    public bool isHadWriteZi;
    //张姨娘会心一笑的状态
    public int huixinZiState;

  
	//卡牌
	public bool isGameOver_kapai;
	//卡牌新开游戏
	public bool isNewGame_kapai;
	//小孩已经出的牌
	public List<int> chupaiList;
	//电脑已经出得牌
	public List<int> girlPaiList;

    //跳过碎片游戏没有
    public bool isJumpSuipian;
    //跳过弹琴游戏没有
    public bool isJumpTanqin;



    /// <summary>
    /// settings and path are passed to every ES3 call, so both need values before resetData,
    /// saveRecordData or readRecordData runs.
    /// </summary>
    [HideInInspector]
    public ES3Settings settings;
    [HideInInspector]
    public string path;



    //重置数据
    //清空玩家游戏数据
    public void resetData() {

        // The lists are cleared in place rather than replaced, so they must be non-null here.
        propList.Clear();
        isGameOver = false;
        isFirstInPass = true;
        // Clear comes first because Dictionary.Add throws on a key that is already present.
        propHadPickupDic.Clear();
        for (int i = propIdBeginValue; i <= propIdEndValue; i++) {
            propHadPickupDic.Add(i, false);
        }

		// isShowHzKeys keeps the length it already has and is only set to false. The other arrays
		// here are recreated at fixed sizes: 2, 9, 3, 4 and 3.
		for (int i = 0; i < isShowHzKeys.Length; i++) {
            isShowHzKeys[i] = false;
        }
        zhentouPosIds = new int[2];
        for (int i = 0; i < zhentouPosIds.Length; i++) {
            zhentouPosIds[i] = 0;
        }
        isOpenHezi = false;
        isOpenDrawer = false;
        isUseDrawerKey = false;
        isOpenWindow = false;

        isOpenDoor = false;
        isCanOpenDoor = false;
        openDoorCount = 0;

        guahuaShowId = 0;

        isGameOver_suipian = false;
        isNewGame_suipian = true;
        suipianPosIDValues = new int[9];
        useSuipianList.Clear();

        isOpenAnge = false;

        isGameOver_tanqin = false;
        isHideZcAndQs = false;

        useQinxianCount = 0;

        isOpenGuiziArr = new bool[3];
        for (int i = 0; i < isOpenGuiziArr.Length; i++) {
            isOpenGuiziArr[i] = false;
        }
        isGameOver_qinLock = false;
        isUseBookcaseKey = false;
        qinLockValues = new int[4];
        for (int i = 0; i < qinLockValues.Length; i++) {
            qinLockValues[i] = 0;
        }
        isGameOver_pearlHairpin = false;
        isUseZhuchai = false;
        pearlHairpinValues = new int[3];
        for (int i = 0; i < pearlHairpinValues.Length; i++) {
            // Random.Range with int bounds excludes the upper bound, so each of the three values
            // is 0, 1 or 2, and every reset gives a new start.
            pearlHairpinValues[i] = UnityEngine.Random.Range(0, 3);
        }
        girlShowId = 0;

        isShowZyn = false;
        // Unlike the other ids, this one resets to -1.
        curShowId_bigDesk = -1;

        // Five comma-separated zeros.
        dollValueStr = "0,0,0,0,0";
        isShowDoll = false;
        isNewGame_doll = true;

        finishPostureList.Clear();

        isUseMokuai = false;
        isHadWriteZi = false;
        // Resolves to 0 in PassTwoDictoryTable.
        huixinZiState = PassTwoDictoryTable.BigGirlState_Normal;

		isGameOver_kapai=false;
		isNewGame_kapai=true;

		chupaiList.Clear();
		girlPaiList.Clear();
        isJumpSuipian = false;
        isJumpTanqin = false;
        // Saving at the end writes every key, so a later readRecordData finds all of them.
        saveRecordData();
    }

    //保存玩家数据
    public void saveRecordData() {
        // Each field is stored under a fixed string key, and readRecordData must use the same key
        // and type for each one.
        ES3.Save<List<int>>("propList", propList, path, settings);
        ES3.Save<bool>("isGameOver", isGameOver, path, settings);
        ES3.Save<bool>("isFirstInPass", isFirstInPass, path, settings);

        ES3.Save<Dictionary<int, bool>>("propHadPickupDic", propHadPickupDic, path, settings);

        ES3.Save<bool[]>("isShowHzKeys", isShowHzKeys, path, settings);
        ES3.Save<bool>("isOpenHezi", isOpenHezi, path, settings);
        ES3.Save<int[]>("zhentouPosIds", zhentouPosIds, path, settings);
        ES3.Save<bool>("isOpenDrawer", isOpenDrawer, path, settings);
        ES3.Save<bool>("isUseDrawerKey", isUseDrawerKey, path, settings);
        ES3.Save<bool>("isOpenWindow", isOpenWindow, path, settings);

        ES3.Save<bool>("isOpenDoor", isOpenDoor, path, settings);
        ES3.Save<bool>("isCanOpenDoor", isCanOpenDoor, path, settings);
        ES3.Save<int>("openDoorCount", openDoorCount, path, settings);

        ES3.Save<int>("guahuaShowId", guahuaShowId, path, settings);

        ES3.Save<bool>("isGameOver_suipian",isGameOver_suipian, path, settings);
        ES3.Save<bool>("isNewGame_suipian", isNewGame_suipian, path, settings);
        ES3.Save<int[]>("suipianPosIDValues", suipianPosIDValues, path, settings);
        ES3.Save<List<int>>("useSuipianList",useSuipianList, path, settings);

        ES3.Save<bool>("isOpenAnge", isOpenAnge, path, settings);

        ES3.Save<bool>("isGameOver_tanqin", isGameOver_tanqin, path, settings);
        ES3.Save<int>("useQinxianCount", useQinxianCount, path, settings);
        ES3.Save<bool[]>("isOpenGuiziArr", isOpenGuiziArr, path, settings);
        // The key is "isHideZhuchai" although the field is isHideZcAndQs. readRecordData reads the
        // same key, so renaming one side alone loses the saved value.
        ES3.Save<bool>("isHideZhuchai", isHideZcAndQs, path, settings);

        ES3.Save<bool>("isGameOver_pearlHairpin", isGameOver_pearlHairpin, path, settings);

        // The qin lock fields are stored under the keys "isGameOver_bookcaseLock" and
        // "bookcaseLockValues".
        ES3.Save<bool>("isGameOver_bookcaseLock", isGameOver_qinLock, path, settings);
        ES3.Save<bool>("isUseBookcaseKey", isUseBookcaseKey, path, settings);
        ES3.Save<int[]>("bookcaseLockValues", qinLockValues, path, settings);
        ES3.Save<bool>("isUseZhuchai", isUseZhuchai, path, settings);
        ES3.Save<int[]>("pearlHairpinValues", pearlHairpinValues, path, settings);
        ES3.Save<int>("girlShowId",girlShowId, path, settings);


        ES3.Save<bool>("isShowZyn", isShowZyn, path, settings);
        ES3.Save<int>("curShowId_bigDesk", curShowId_bigDesk, path, settings);
        ES3.Save<bool>("isShowDoll", isShowDoll, path, settings);
        ES3.Save<string>("dollValueStr", dollValueStr, path, settings);
        ES3.Save<bool>("isNewGame_doll", isNewGame_doll, path, settings);
        ES3.Save<List<int>>("finishPostureList", finishPostureList, path, settings);

        ES3.Save<bool>("isUseMokuai", isUseMokuai, path, settings);
        ES3.Save<bool>("isHadWriteZi", isHadWriteZi, path, settings);
        ES3.Save<int>("huixinZiState", huixinZiState, path, settings);

        ES3.Save<bool>("isGameOver_kapai", isGameOver_kapai, path, settings);
		ES3.Save<bool>("isNewGame_kapai", isNewGame_kapai, path, settings);

        ES3.Save<List<int>>("chupaiList", chupaiList, path, settings);
		ES3.Save<List<int>>("girlPaiList", girlPaiList, path, settings);
        ES3.Save<bool>("isJumpSuipian", isJumpSuipian, path, settings);
        ES3.Save<bool>("isJumpTanqin", isJumpTanqin, path, settings);
    }

    //读取玩家数据
    public void readRecordData() {
        // Each load assigns a new object to its field. Arrays and lists come back at their saved
        // lengths, and any outside reference to an earlier list still points at the old one.
        propList = ES3.Load<List<int>>("propList", path, settings);
        isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings);

        // The dictionary is replaced whole, so its keys are the saved ones, not the current
        // propIdBeginValue to propIdEndValue range.
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);

        isShowHzKeys = ES3.Load<bool[]>("isShowHzKeys", path, settings);
        isOpenHezi = ES3.Load<bool>("isOpenHezi", path, settings);
        zhentouPosIds = ES3.Load<int[]>("zhentouPosIds", path, settings);
        isOpenDrawer = ES3.Load<bool>("isOpenDrawer", path, settings);
        isUseDrawerKey = ES3.Load<bool>("isUseDrawerKey", path, settings);
        isOpenWindow = ES3.Load<bool>("isOpenWindow", path, settings);

        isOpenDoor = ES3.Load<bool>("isOpenDoor", path, settings);
        isCanOpenDoor = ES3.Load<bool>("isCanOpenDoor", path, settings);
        openDoorCount = ES3.Load<int>("openDoorCount", path, settings);

        guahuaShowId = ES3.Load<int>("guahuaShowId", path, settings);

        isGameOver_suipian = ES3.Load<bool>("isGameOver_suipian", path, settings);
        isNewGame_suipian =ES3.Load<bool>("isNewGame_suipian", path, settings);
       suipianPosIDValues = ES3.Load<int[]>("suipianPosIDValues", path, settings);
        useSuipianList = ES3.Load<List<int>>("useSuipianList", path, settings);

        // The load order differs from the save order; only the keys link the two methods.
        isHideZcAndQs = ES3.Load<bool>("isHideZhuchai", path, settings);

        isOpenAnge = ES3.Load<bool>("isOpenAnge", path, settings);
        isGameOver_tanqin = ES3.Load<bool>("isGameOver_tanqin", path, settings);
        useQinxianCount = ES3.Load<int>("useQinxianCount", path, settings);
        isOpenGuiziArr = ES3.Load<bool[]>("isOpenGuiziArr", path, settings);

        qinLockValues = ES3.Load<int[]>("bookcaseLockValues", path, settings);
        isGameOver_qinLock = ES3.Load<bool>("isGameOver_bookcaseLock", path, settings);
        isUseBookcaseKey = ES3.Load<bool>("isUseBookcaseKey", path, settings);

        isGameOver_pearlHairpin = ES3.Load<bool>("isGameOver_pearlHairpin", path, settings);
        isUseZhuchai = ES3.Load<bool>("isUseZhuchai", path, settings);
        pearlHairpinValues = ES3.Load<int[]>("pearlHairpinValues", path, settings);

        girlShowId = ES3.Load<int>("girlShowId", path, settings);

        isShowZyn = ES3.Load<bool>("isShowZyn", path, settings);
        curShowId_bigDesk = ES3.Load<int>("curShowId_bigDesk", path, settings);
        isShowDoll = ES3.Load<bool>("isShowDoll", path, settings);
        dollValueStr = ES3.Load<string>("dollValueStr", path, settings);
        isNewGame_doll = ES3.Load<bool>("isNewGame_doll", path, settings);
        finishPostureList = ES3.Load<List<int>>("finishPostureList", path, settings);

        isUseMokuai = ES3.Load<bool>("isUseMokuai", path, settings);
        isHadWriteZi = ES3.Load<bool>("isHadWriteZi", path, settings);
        huixinZiState = ES3.Load<int>("huixinZiState", path, settings);

        isGameOver_kapai = ES3.Load<bool>("isGameOver_kapai", path, settings);
		isNewGame_kapai= ES3.Load<bool>("isNewGame_kapai", path, settings);

		chupaiList=ES3.Load<List<int>>("chupaiList",path,settings);
		girlPaiList=ES3.Load<List<int>>("girlPaiList",path,settings);
        isJumpSuipian = ES3.Load<bool>("isJumpSuipian", path, settings);
        isJumpTanqin = ES3.Load<bool>("isJumpTanqin", path, settings);
    }


}
