/*
 * Holds the save state of one level and moves it to and from Easy Save 3, storing each field under
 * a key equal to its name in the file at path with settings. Both path and settings must be
 * assigned before any of the three methods run. resetData builds the default values and writes
 * them at once, so a fresh save exists right after a reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass15Data : MonoBehaviour
{
	#region Pass类管理的通用数据
	public List<int> propList; //道具盒里的道具
	public bool isGameOver; //是否通关
	public bool isFirstInPass; //是否首次进入

	/// <summary>
	/// These are inclusive bounds for the prop ids tracked in propHadPickupDic; with 10 and 12, a
	/// reset creates keys 10, 11 and 12, all false.
	/// </summary>
	public int propIdBeginValue; //道具列表的起始值
	public int propIdEndValue; //道具列表的结束值
	public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>(); //道具列表——场景中被获取的道具
	[HideInInspector]
    public ES3Settings settings;
	[HideInInspector]
	public string path;
    #endregion
    #region 需要的成员变量
    /// <summary>
    /// A reset fills this queue with four zeros.
    /// </summary>
    public Queue<int> useYaoList;//药物列表
	public int gameLV; //level进度
	public int duihuaID;//对话ID
	public bool[] isOpen_ygArrs;
	public bool[] gamedata;

	public bool use1500;//使用1500的条件
	public bool use1517;//使用条1517件
	public bool use1518;//使用条1518件

	public bool isFeiJiemi;
	public bool useYaoTrue;
	#endregion

	#region 存档管理
	/// <summary>
	/// propList must already exist, because a reset clears it rather than creating it.
	/// </summary>
	public void resetData() {
		// 重置道具列表的具体值
		propList.Clear();
		isGameOver = false;
		isFirstInPass = true;
		//重置场景中被拾取的道具变量
		propHadPickupDic.Clear();
		for (int i = propIdBeginValue; i <= propIdEndValue; i++) {
			propHadPickupDic.Add(i, false);
		}
		useYaoList = new Queue<int>();
		for (int i = 0; i < 4; i++)
		{
			useYaoList.Enqueue(0);
		}
		gameLV = 0;
		duihuaID = 0;
		// These arrays have fixed sizes, 16 flags here and 12 in gamedata, and all are false after
		// a reset.
		isOpen_ygArrs = new bool[16];
		gamedata = new bool[12];

		use1500 = false;
		use1517 = false;
		use1518 = false;

		isFeiJiemi = false;
		useYaoTrue = false;
        saveRecordData();
	}
	 
	public void saveRecordData() {
		ES3.Save("propList", propList, path, settings);
		ES3.Save("isGameOver", isGameOver, path, settings);
		ES3.Save("isFirstInPass", isFirstInPass, path, settings);
		ES3.Save("propHadPickupDic", propHadPickupDic, path, settings);
		ES3.Save("useYaoList",useYaoList,path,settings);
		ES3.Save("gameLV",gameLV,path,settings);
		ES3.Save("duihuaID",duihuaID,path,settings);
		ES3.Save("isOpen_ygArrs",isOpen_ygArrs,path,settings);
		ES3.Save("gamedata",gamedata,path,settings);
		ES3.Save("use1500", use1500, path, settings);
		ES3.Save("use1517", use1517, path, settings);
		ES3.Save("use1518", use1518, path, settings);
		ES3.Save("isFeiJiemi", isFeiJiemi,path, settings);
		ES3.Save("useYaoTrue",useYaoTrue,path,settings);
	}

	/// <summary>
	/// No default is passed to these loads, so every key must already have been written by
	/// saveRecordData. A key added to one method needs the same name in the other.
	/// </summary>
	public void readRecordData() {
		propList = ES3.Load<List<int>>("propList", path, settings);
		isGameOver = ES3.Load<bool>("isGameOver", path, settings);
		isFirstInPass = ES3.Load<bool>("isFirstInPass", path, settings); 
		propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);
		useYaoList = ES3.Load<Queue<int>>("useYaoList", path, settings);
		gameLV = ES3.Load<int>("gameLV",path,settings);
		duihuaID = ES3.Load<int>("duihuaID",path,settings);
		isOpen_ygArrs = ES3.Load<bool[]>("isOpen_ygArrs",path,settings);
		gamedata = ES3.Load<bool[]>("gamedata",path,settings);
		use1500 = ES3.Load<bool>("use1500", path, settings);
		use1517 = ES3.Load<bool>("use1517", path, settings);
		use1518 = ES3.Load<bool>("use1518", path, settings);
		isFeiJiemi = ES3.Load<bool>("isFeiJiemi", path, settings);
		useYaoTrue = ES3.Load<bool>("useYaoTrue", path, settings);
	}
	#endregion
}
