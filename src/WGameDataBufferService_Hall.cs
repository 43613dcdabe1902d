/*
 * Shared hall session state kept in public fields of one scene component: tokens, player and
 * platform ids, room and game dictionaries, and balances held as strings or numbers. Awake
 * publishes the component through the static instance and seeds language from saved preferences.
 * Other fields start null or zero, except the collection fields, isLogin (true) and
 * updateNameMoney (empty).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WGameDataBufferService_Hall : MonoBehaviour
{
	public static WGameDataBufferService_Hall instance;
	public IDictionary levelDic;
	public IDictionary intoRoomDic;
	public string returnTishi;
	public string tempToken;
	public long currentGlod;
	public string playerId;//游戏玩家ID
	public string platformId;//平台ID
	//--------------------------------------
	public Dictionary<int,List<IDictionary>> gameTypeList = new Dictionary<int, List<IDictionary>>();
	public Dictionary<int,IDictionary> gameData = new Dictionary<int, IDictionary>();
	//--------------------------------------
	public string language;
	public string token;
	public string chooseGameAlias;
	public string chooseGameID;
	public byte[] desByteArr;
	public IDictionary joinHallData;
	public int currentIndex;
	public string hallUrl;
	public int hallPort;
    public string wxCode;
    public string isOpenChongzhi;
    public IDictionary playerInfo;
    public IDictionary shortBag;
    public Dictionary<string,int> gameTypeChooseGame = new Dictionary<string, int>();
    public Dictionary<string,bool> haveCheck = new Dictionary<string,bool>();
    public bool isLogin = true;//是否跳转到登录场景
    public string updateNameMoney = "";

    public List<int> customGameList = new List<int>();
    public string safeBoxMoney;
    public string haveMoney;
    //--------------------------------------
    public virtual void Awake ()
	{
		instance= this;
		// The setting is stored as an int and turned into its decimal text, so with no saved value
		// this field holds "2", the default in WYPlayerPrefData.
		language = WYPlayerPrefData.Language.ToString();
	}
}
