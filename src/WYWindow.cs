/*
 * Base class for windows. On open it records the previous window and two flags, binds window
 * events, and runs openInit. On close it can reopen the previous window with that window's own
 * stored flags, then unbinds events and runs closeClear. Because each window keeps its own
 * lastWindow, closing walks back along the chain one window at a time. Subclasses supply the
 * behaviour through the empty virtual hooks.
 */
using UnityEngine;

public class WYWindow : MonoBehaviour {
	[HideInInspector]
	public GameObject mainObj;//主UI
	[HideInInspector]
	public GameObject zhezhaoObj;//遮罩
	[HideInInspector]
	public GameObject effectMainObj;//主界面，用于播放进入和返回动画的对象
	[HideInInspector]
	public GameObject dataShowObj;//数据显示的对象
	[HideInInspector]
	public GameObject loadingObj;

	[HideInInspector]
	public DataRepresentation dataRepresentation = DataRepresentation.none;//页面数据展现方式
	[HideInInspector]
	public WYDefaultList listWindow;//列表Holder

	/// <summary>
	/// Stored on open and passed back when a later window reopens this one.
	/// </summary>
	protected bool isRequestData = true;
	protected bool isReturnHall = true;
	protected WYWindow lastWindow;//通过lastWindow能够判断是否需要返回当前页面前页面

	public enum DataRepresentation{//几种展现类型
		none = 0,
		List = 1,
		Page = 2
	}

	protected virtual void openInit(){//打开的时候需要进行的操作
		
	}

	protected virtual void closeClear(){//关闭的时候需要进行的操作
		
	}

	protected virtual void delegateEvent(){//放一些界面专用的代理事件，在打开的时候绑定
		
	}

	protected virtual void removeDelegateEvent(){//放一些界面专用的代理事件，在关闭的时候解绑
		
	}

	public virtual void openWindows(WYWindow lastW = null , bool isAnimation = true , bool isRHome = true , bool isRData = true){
		lastWindow = lastW;//传入上一个页面
		isReturnHall = isRHome;//传入当前界面关闭之后返回首页还是父界面
		isRequestData = isRData;//是否需要请求数据
		// Events are bound before openInit, so the initialisation can already rely on them.
		delegateEvent ();
		openInit ();
	}

	public virtual void closeWindows(bool isAnimation = false , bool isReturnToLastWindow = true){
		if (lastWindow != null) {
			if(isReturnToLastWindow){
				// Reopens the previous window with its own stored back link and flags, so its
				// chain stays intact.
				lastWindow.openWindows(lastWindow.lastWindow , isAnimation , lastWindow.isReturnHall , lastWindow.isRequestData);
			}
			// Cleared whether or not the previous window was reopened, so a second close cannot
			// reopen it.
			lastWindow = null;
		}
		removeDelegateEvent();
		closeClear ();
	}
	//按钮点击返回函数--关闭什么的就调用这个
	public virtual void buttonClick_Close(){
		closeWindows(false , true);
	}
	//返回上一个界面
	public virtual void returnLastWindow(){
		if (lastWindow != null) {
			// Unlike closeWindows, this reopens the previous window with no back link and default
			// flags.
			lastWindow.openWindows(null , true , true , true);
			lastWindow = null;
		}
		removeDelegateEvent();
		closeClear ();
	}
	//返回主界面 函数 
	public virtual void returnHome(){
	}

	//设置loading界面
	public virtual void setLoading(bool isShowLoad){
		if (loadingObj != null) {
			loadingObj.SetActive (isShowLoad);
		}
	}
	//设置数据显示
	public virtual void setDataShowObj(bool isShowData){
		if (dataShowObj != null) {
			dataShowObj.SetActive (isShowData);
		}
	}
}
