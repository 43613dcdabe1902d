/*
 * Turns raw socket text into messages and dispatches them. Each chunk is split on newlines, and
 * the pieces are appended to a buffer that is cut on '&'. Each complete piece has the form
 * "head@body" and goes to the virtual dealMessage(int, string), which subclasses extend. Head -100
 * is the heartbeat reply, which clears the socket service's pending check.
 */
using UnityEngine;
using MiniJSON;
using System;

public class WYMessageProcessing : MonoBehaviour
{
	public WYSocketService wSocketService;
	/// <summary>
	/// Holds the unfinished text after the last '&amp;', carried over to the next call.
	/// </summary>
	protected  string ms="";

	public void dealMessage(string ss){
		try{
			if(ss==null || ss.Equals("")){
				return;
			}
			string[] str=ss.Split('\n');
			for(int i=0;i<str.Length;i++){
				if(str[i]!=""){
					receiveMessage(str[i]);
				}
			}
		}catch(Exception ex){
			Debug.LogError(ex.ToString());
		}
	}

	protected  void receiveMessage(string s){
		try{
			ms+=s;
			if(ms[ms.Length-1]=='&'){
				string[] messS =  WYDataConversion.splitByString(ms,"&");
				for(int i=0;i<messS.Length;i++){
					if(messS[i].Length >0){
						analyticMessage(messS[i]);
					}
				}
				ms = "";
			}else{
				string[] messS =  WYDataConversion.splitByString(ms,"&");
				for(int i=0;i<(messS.Length-1);i++){
					if(messS[i].Length >0){
						analyticMessage(messS[i]);
					}
				}
				ms = messS[(messS.Length-1)];
			}
		}catch(Exception ex){
			Debug.LogError(ex.ToString());
		}
	}

	
	protected void analyticMessage(string testS){
		try{
			string[] testss= WYDataConversion.splitByString(testS,"@");
			dealMessage(WYDataConversion.stringToInt(testss[0]),testss[1]);
		}catch(Exception ex){
			Debug.LogError(ex.ToString());
		}
	}


	/// <summary>
	/// Returns true when the head was handled. Overrides handle their own heads and can fall back
	/// to this one for -100.
	/// </summary>
	protected virtual bool dealMessage(int head,string str){
		try{
			switch(head){
			case -100:
				Debug.Log("100");
				wSocketService.setCheckRequest(false);
				return true;
			default:
				return false;
			}
		}catch(Exception ex){
			Debug.LogError(ex.ToString());
			return false;
		}
	}
}
