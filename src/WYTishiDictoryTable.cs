/*
 * A singleton, set in Awake, that maps the button constants -1 to 4 to their label text; any other
 * number falls back to the close label. instance stays null until an Awake has run.
 */
using UnityEngine;

public class WYTishiDictoryTable : MonoBehaviour{
	public static WYTishiDictoryTable instance;
	public static string WINDOW_T="T";
	public static string WINDOW_F="F";
	public const int tishiButton_close = -1;
	public const int tishiButton_ok = 0;
	public const int tishiButton_toLogin = 1;
	public const int tishiButton_toHall=2;
	public const int tishiButton_quiteGame=3;
	public const int tishiButton_reconn=4;

	void Awake () {  
		instance=this;
	}
	public virtual string getButtonContent(int order){
		switch (order){
		case tishiButton_close:return "关闭";
		case tishiButton_ok:return "确定";
		case tishiButton_toLogin:return "返回登陆";
		case tishiButton_toHall:return "返回大厅";
		case tishiButton_quiteGame:return "退出应用";
		case tishiButton_reconn:return "重连";
		default :return "关闭";
		}
	}
}
