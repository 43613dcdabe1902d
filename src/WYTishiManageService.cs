/*
 * Entry point for tips. It parses a JSON message and routes it either to the floating-tip service
 * or to the dialog-tip service. Each service is created lazily from its prefab, placed as a child
 * of this object, and reused afterwards. The static instance is set in Awake, so the last instance
 * to wake is the one reached through it. For dialogs, up to three button entries are turned into
 * button data, and returnFunction maps each call string to a handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class WYTishiManageService : MonoBehaviour {
	public WYTishiDictoryTable wTishiDictoryTable;

	public static WYTishiManageService instance;

	/// <summary>
	/// A later Awake on another instance overwrites this reference.
	/// </summary>
	void Awake(){
		instance = this;
	}

	private GameObject tishiTCObj;
	public GameObject tishiTCPref;
	private WYTishiTCService tishiTCService;
	public WYTishiTCService getTishiTCService(){
		// Unity's null check is also true after the created object has been destroyed, so a new
		// one is created then.
		if (tishiTCObj == null) {
			tishiTCObj = Instantiate (tishiTCPref) as GameObject;
			// Assigning parent keeps the world pose, so the rotation copied here is kept in world
			// space after parenting.
			tishiTCObj.transform.localRotation = this.transform.localRotation;
			tishiTCObj.transform.parent = this.transform;
			tishiTCService = tishiTCObj.GetComponent<WYTishiTCService> ();
		}
		return tishiTCService;
	}

	private GameObject tishiFCObj;
	public GameObject tishiFCPref;
	private WYTishiFCService tishiFCService;
	public WYTishiFCService getTishiFCService(){
		if (tishiFCObj == null) {
			tishiFCObj = Instantiate (tishiFCPref) as GameObject;
			tishiFCObj.transform.localRotation = this.transform.localRotation;
			tishiFCObj.transform.parent = this.transform;
			tishiFCService = tishiFCObj.GetComponent<WYTishiFCService> ();
		}
		return tishiFCService;
	}
	

	public void analytical(string s){//格式：{“type”：    info:    tcNumber:     buttons[{type : call}]}
        Debug.Log(s);
        try
		{
			// Any exception while parsing or opening is caught below, logged, and no tip is shown.
			IDictionary dic = Json.Deserialize(s) as IDictionary;
			string type = WYDataConversion.dictionaryToString(dic , "type" , "");
			string information = WYDataConversion.dictionaryToString(dic , "info" , "");
			string tcNumber = WYDataConversion.dictionaryToString(dic , "tcNumber" , "");
			// A type matching neither table constant is silently ignored.
			if(type.Equals(WYTishiDictoryTable.WINDOW_F)) {
				WYTishiFCService tf = getTishiFCService();
				tf.openTishiWindows(information);
			} else if(type.Equals(WYTishiDictoryTable.WINDOW_T)) {
				// Four or more buttons match no branch below, so no dialog opens.
				IList bts = WYDataConversion.dictionaryTodictionaryList(dic , "buttons");
				if(bts.Count == 0) {
					WYTishiTCService tt = getTishiTCService();
					tt.openTishiWindows(information , tcNumber);
				} else if(bts.Count == 1) {
					IDictionary dic_0 = bts[0] as IDictionary;
					WYTishiTCService tt = getTishiTCService();
					// Each button gets its int type (default 0), the handler from returnFunction,
					// and the raw call string.
					tt.openTishiWindows(information , tcNumber , new WYTishiButtonData(WYDataConversion.dictionaryToInt(dic_0 , "type" , 0) , 
						returnFunction(WYDataConversion.dictionaryToString(dic_0 , "call" , "")) , WYDataConversion.dictionaryToString(dic_0 , "call" , "")));
				} else if(bts.Count == 2) {
					IDictionary dic_0 = bts[0] as IDictionary;
					IDictionary dic_1 = bts[1] as IDictionary;
					WYTishiTCService tt = getTishiTCService();
					tt.openTishiWindows(information , tcNumber , new WYTishiButtonData(WYDataConversion.dictionaryToInt(dic_0 , "type" , 0) , 
						returnFunction(WYDataConversion.dictionaryToString(dic_0 , "call" , "")) , WYDataConversion.dictionaryToString(dic_0 , "call" , "")),
						new WYTishiButtonData(WYDataConversion.dictionaryToInt(dic_1 , "type" , 0) ,
						returnFunction(WYDataConversion.dictionaryToString(dic_1 , "call" , "")) , WYDataConversion.dictionaryToString(dic_1 , "call" , "")));
				} else if(bts.Count == 3) {
                    Debug.Log("Butonns = 3");
					IDictionary dic_0 = bts[0] as IDictionary;
					IDictionary dic_1 = bts[1] as IDictionary;
					IDictionary dic_2 = bts[2] as IDictionary;
					WYTishiTCService tt = getTishiTCService();
					tt.openTishiWindows(information , tcNumber , new WYTishiButtonData(WYDataConversion.dictionaryToInt(dic_0 , "type" , 0) , 
						returnFunction(WYDataConversion.dictionaryToString(dic_0 , "call" , "")) , WYDataConversion.dictionaryToString(dic_0 , "call" , "")),
						new WYTishiButtonData(WYDataConversion.dictionaryToInt(dic_1 , "type" , 0) ,
						returnFunction(WYDataConversion.dictionaryToString(dic_1 , "call" , "")) , WYDataConversion.dictionaryToString(dic_1 , "call" , "")),
                        new WYTishiButtonData(WYDataConversion.dictionaryToInt(dic_2 , "type" , 0) ,
						returnFunction(WYDataConversion.dictionaryToString(dic_2 , "call" , "")) , WYDataConversion.dictionaryToString(dic_2 , "call" , "")));
				}
			}
		} catch (System.Exception e) {
            Debug.LogError(e.ToString());
        }
	}

	/// <summary>
	/// Returns null here, so buttons get no handler unless a subclass overrides this mapping.
	/// </summary>
	public virtual WYEventHandler.HandlerHavePremString returnFunction(string s){
		return null;
	}
}
