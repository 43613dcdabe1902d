/*
 * Sends HTTP requests to a server and reports the outcome through a callback. Each request method
 * is a coroutine, so it must be started with StartCoroutine. It sends the request, polls it every
 * 0.1 s for up to outTime seconds, and then takes one of three paths: a reply, a transport error,
 * or a timeout. The Post and UniDeal variants judge a reply by its JSON "state" field through
 * isCallBackState. Errors and timeouts can open either or both kinds of tip window, and the
 * handler then gets (false, "").
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.Networking;
using System;
using UnityEngine.SceneManagement;

public class WYDataService : MonoBehaviour
{

	/// <summary>
	/// The timeout in seconds. The polling loops run outTime*10 checks of 0.1 s each, so a value of
	/// 5 gives 50 checks, about 5 s. With 0, no check runs, and any request not already done is
	/// reported as a timeout.
	/// </summary>
	public int outTime;


	/// <summary>
	/// Posts dic as form fields. The handler gets (true, body) only when the body's "state" is 1,
	/// and (false, body) for any other reply.
	/// </summary>
	protected IEnumerator requestData_Post(string url, Dictionary<string,string> dic,WYEventHandler.HandlerHavePremBoolAndString handler=null,string connName="",bool isShowTishiTCErr=false,bool isShowTishiFCErr=false) {
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, string> pair in dic){
			form.AddField(pair.Key,pair.Value);	
		}
		UnityWebRequest webRequest = UnityWebRequest.Post(url,form);
		int count=outTime*10;
		webRequest.SendWebRequest();
		for (int i = 0; i < count; ++i){
			if (webRequest.isDone){
				break;
			}
			yield return new WaitForSeconds(.1f);
		}
		// The request is still not done after the last poll, so the else branch takes the timeout
		// path.
		if (webRequest.isDone){
			if(webRequest.error==null){
				string str=webRequest.downloadHandler.text;
				Debug.Log(str);
				// Besides deciding success, this call shows any tips.info text from the reply,
				// even when handler is null.
				if(isCallBackState(str)){
					if(handler != null){
						handler(true,str);
					}
				}else{
					if(handler != null){
						handler(false,str);
					}
				}
			}else{
				if(isShowTishiTCErr){
					// The window's single button is a reconnect button that passes connName to
					// errDeal when it is used.
					WYTishiManageService.instance.getTishiTCService().openTishiWindows("网络连接失败,请检查网络后再试!","",new WYTishiButtonData[]{new WYTishiButtonData(0,"重连",errDeal,connName)});
				}
				if(isShowTishiFCErr){
					WYTishiManageService.instance.getTishiFCService().openTishiWindows("网络连接失败",true,0,100f,1.5f);
				}
				if(handler != null){
					// An empty string tells the handler that no reply arrived, which is different
					// from a reply that failed the state check.
					handler(false,"");
				}
			}
		}else{
			if(isShowTishiTCErr){
				WYTishiManageService.instance.getTishiTCService().openTishiWindows("网络超时","",new WYTishiButtonData[]{new WYTishiButtonData(0,"重连",errDeal,connName)});
			}
			if(isShowTishiFCErr){
				WYTishiManageService.instance.getTishiFCService().openTishiWindows("网络超时",true,0,100f,1.5f);
			}
			if(handler != null){
				handler(false,"");
			}
		}
	}

	/// <summary>
	/// Sends dic as a query string, with pairs joined as key=value and separated by '&amp;'. For
	/// example, {a:1, b:2} gives url?a=1&amp;b=2, and an empty dic leaves url unchanged. Unlike
	/// Post, any reply without an error counts as success, and the JSON "state" is never checked.
	/// </summary>
	protected IEnumerator requestData_Get(string url, Dictionary<string,string> dic,WYEventHandler.HandlerHavePremBoolAndString handler=null,string connName="",bool isShowTishiTCErr=false,bool isShowTishiFCErr=false) {
		string str2="";
		foreach(KeyValuePair<string, string> pair in dic){
			if(str2.Length>0){
				str2+="&";
			}
			str2+=pair.Key+"="+pair.Value;
		}
		if(str2.Length>0){
			url=url+"?"+str2;
		}
		UnityWebRequest webRequest = UnityWebRequest.Get(url);
		int count=outTime*10;
		webRequest.SendWebRequest();
		for (int i = 0; i < count; ++i){
			if (webRequest.isDone){
				break;
			}
			yield return new WaitForSeconds(.1f);
		}
		if (webRequest.isDone){
			if(webRequest.error==null){
				string str=webRequest.downloadHandler.text;
				if(handler != null){
					handler(true,str);
				}
			}else{
				if(isShowTishiTCErr){
					WYTishiManageService.instance.getTishiTCService().openTishiWindows("网络连接失败,请检查网络后再试!","",new WYTishiButtonData[]{new WYTishiButtonData(0,"重连",errDeal,connName)});
				}
				if(isShowTishiFCErr){
					WYTishiManageService.instance.getTishiFCService().openTishiWindows("网络连接失败",true,0,100f,1.5f);
				}
				if(handler != null){
					handler(false,"");
				}
			}
		}else{
			if(isShowTishiTCErr){
				WYTishiManageService.instance.getTishiTCService().openTishiWindows("网络超时","",new WYTishiButtonData[]{new WYTishiButtonData(0,"重连",errDeal,connName)});
			}
			if(isShowTishiFCErr){
				WYTishiManageService.instance.getTishiFCService().openTishiWindows("网络超时",true,0,100f,1.5f);
			}
			if(handler != null){
				handler(false,"");
			}
		}
	}

	/// <summary>
	/// Receives the connName given to a reconnect button in the tip windows opened by the request
	/// methods.
	/// </summary>
	public void errDeal(string connName){
		switch(connName){
		case "checkResource":
			break;
		}
	}

	/// <summary>
	/// Works the same as requestData_Post, except that isCallBackState runs only when handler is
	/// non-null. With no handler, the reply's tips.info is therefore never shown.
	/// </summary>
	protected IEnumerator requestData_UniDeal(string url, Dictionary<string,string> dic,WYEventHandler.HandlerHavePremBoolAndString handler=null,string connName="",bool isShowTishiTCErr=false,bool isShowTishiFCErr=false) {
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, string> pair in dic){
			form.AddField(pair.Key,pair.Value);	
		}
		UnityWebRequest webRequest = UnityWebRequest.Post(url,form);
		int count=outTime*10;
		webRequest.SendWebRequest();
		for (int i = 0; i < count; ++i){
			if (webRequest.isDone){
				break;
			}
			yield return new WaitForSeconds(.1f);
		}
		if (webRequest.isDone){
			if(webRequest.error==null){
				string str=webRequest.downloadHandler.text;
				Debug.Log(str);
				if(handler != null){
					if(isCallBackState(str)){
						handler(true,str);
					}else{
						handler(false,str);

					}
				}
			}else{
				if(isShowTishiTCErr){
					WYTishiManageService.instance.getTishiTCService().openTishiWindows("网络连接失败,请检查网络后再试!","",new WYTishiButtonData[]{new WYTishiButtonData(0,"重连",errDeal,connName)});
				}
				if(isShowTishiFCErr){
					WYTishiManageService.instance.getTishiFCService().openTishiWindows("网络连接失败",true,0,100f,1.5f);
				}
				if(handler != null){
					handler(false,"");
				}
			}
		}else{
			if(isShowTishiTCErr){
				WYTishiManageService.instance.getTishiTCService().openTishiWindows("网络超时","",new WYTishiButtonData[]{new WYTishiButtonData(0,"重连",errDeal,connName)});
			}
			if(isShowTishiFCErr){
				WYTishiManageService.instance.getTishiFCService().openTishiWindows("网络超时",true,0,100f,1.5f);
			}
			if(handler != null){
				handler(false,"");
			}
		}
	}

	/// <summary>
	/// Parses resultStr as JSON and returns true only when "state" is 1. A missing "state" reads as
	/// 0, which gives false. Any non-empty tips.info is shown in a tip window whatever the state.
	/// Any exception while parsing or reading is caught and gives false. For example,
	/// {"state":1,"tips":{"info":"ok"}} returns true and shows "ok".
	/// </summary>
	protected bool isCallBackState(string resultStr){
		bool f=false;
		try{
			IDictionary r_dic = MiniJSON.Json.Deserialize(resultStr) as IDictionary;
			int state=WYDataConversion.dictionaryToInt(r_dic,"state",0);
			string info=WYDataConversion.dictionaryToString(WYDataConversion.dictionaryTodictionary(r_dic,"tips"),"info","");
			if(state==1){
				f=true;
			}else{
				f=false;
			}
			if(info!="" && info !=null){
				WYTishiManageService.instance.getTishiFCService().openTishiWindows(info,true,0,100f,1.5f);
			}
		}catch(Exception){
		}
		return f;
	}
}
