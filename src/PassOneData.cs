/*
 * Holds one level's progress: which props were picked up, the prop list, a counter and a set of
 * step flags, each saved and loaded under its own key through ES3 with path and settings.
 * resetData rebuilds the pickup dictionary and clears every flag, then saves at once so storage
 * matches the fresh state. readRecordData overwrites the fields from storage without defaults, so
 * it relies on keys written by an earlier save.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PassOneData : MonoBehaviour {
	public bool isFirtInPass = true;
	/// <summary>
	/// Keys are prop ids from propIdBeginValue to propIdEndValue inclusive, and each value marks
	/// whether that prop has been picked up.
	/// </summary>
	public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();
	public List<int> propList;
	public bool isGameOver;

	public int propIdBeginValue;
	public int propIdEndValue;
	public int added_MutouCount;

	//是否着火
	public bool isFired;
	/// <summary>
	/// 是否已把茶壶放在小炉上
	/// </summary>
	public bool isPutChahuFinish;
	/// <summary>
	/// 是否已经有了热水
	/// </summary>
	public bool isGetHotTea;
	/// <summary>
	/// 是否已经倒了一杯热水
	/// </summary>
	public bool isFillCup;
	/// <summary>
	/// 是否做了纸牌
	/// </summary>
	public bool isMadeDunpai;
	/// <summary>
	/// 是否已经喝了一杯热水
	/// </summary>
	public bool isDrunk;
	/// <summary>
	/// 是否拿到邮件
	/// </summary>
	public bool isGetEmail;
	/// <summary>
	/// 是否已经把材料点了
	/// </summary>
	public bool isGetMaterial;

	/// <summary>
	/// 是否已经拿到第一个吨牌 用来点火
	/// </summary>
	public bool isGetDunpai;


	public void resetData() {
		propHadPickupDic.Clear();
		// With begin 10 and end 14 the dictionary gets five keys, 10 through 14, all false;
		// clearing first keeps Add from hitting duplicate keys.
		for(int i = propIdBeginValue;i <= propIdEndValue;i++) {
			propHadPickupDic.Add(i, false);
		}

		propList.Clear();
		isGameOver = false;
		// A reset level counts as a first entry again.
		isFirtInPass = true;

		added_MutouCount = 0;
		isFired = false;
		isPutChahuFinish = false;
		isGetHotTea = false;
		isFillCup = false;
		isMadeDunpai = false;
		isDrunk = false;
		isGetEmail = false;
		isGetMaterial = false;
		isGetDunpai = false;

		saveRecordData();
	}

	[HideInInspector]
	public ES3Settings settings;
	[HideInInspector]
	public string path;
	/// <summary>
	/// Each field is stored under a key equal to its own name; readRecordData must use the same
	/// strings, or a load looks up a key that was never written.
	/// </summary>
	public void saveRecordData() {
		ES3.Save<Dictionary<int, bool>>("propHadPickupDic", propHadPickupDic, path, settings);
		ES3.Save<List<int>>("propList", propList, path, settings);
		ES3.Save<bool>("isGameOver", isGameOver, path, settings);
		ES3.Save<bool>("isFirtInPass", isFirtInPass, path, settings);

		ES3.Save<int>("added_MutouCount", added_MutouCount, path, settings);
		ES3.Save<bool>("isFired", isFired, path, settings);
		ES3.Save<bool>("isPutChahuFinish", isPutChahuFinish, path, settings);
		ES3.Save<bool>("isGetHotTea", isGetHotTea, path, settings);
		ES3.Save<bool>("isFillCup", isFillCup, path, settings);
		ES3.Save<bool>("isMadeDunpai", isMadeDunpai, path, settings);
		ES3.Save<bool>("isDrunk", isDrunk, path, settings);
		ES3.Save<bool>("isGetEmail", isGetEmail, path, settings);
		ES3.Save<bool>("isGetMaterial", isGetMaterial, path, settings);

		ES3.Save<bool>("isGetDunpai", isGetDunpai, path, settings);
	}
	public void readRecordData() {
		// Load order differs from save order, which does not matter because each value is found by
		// its key.
		propList = ES3.Load<List<int>>("propList", path, settings);
		isGameOver = ES3.Load<bool>("isGameOver", path, settings);
		isFirtInPass = ES3.Load<bool>("isFirtInPass", path, settings);
		propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);

		added_MutouCount = ES3.Load<int>("added_MutouCount", path, settings);
		isFired = ES3.Load<bool>("isFired", path, settings);
		isPutChahuFinish = ES3.Load<bool>("isPutChahuFinish", path, settings);
		isGetHotTea = ES3.Load<bool>("isGetHotTea", path, settings);
		isFillCup = ES3.Load<bool>("isFillCup", path, settings);
		isMadeDunpai = ES3.Load<bool>("isMadeDunpai", path, settings);
		isDrunk = ES3.Load<bool>("isDrunk", path, settings);
		isGetEmail = ES3.Load<bool>("isGetEmail", path, settings);
		isGetMaterial = ES3.Load<bool>("isGetMaterial", path, settings);

		isGetDunpai = ES3.Load<bool>("isGetDunpai", path, settings);
	}
}
