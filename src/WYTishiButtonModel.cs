/*
 * A button in a tip window. showButtonLabel stores the owning service, the window id and the
 * button data, then sets the label from data.buttonLabel, or, when that is null, from
 * WYTishiDictoryTable by button number. It then widens diSprite to the label width plus chazhi.
 * clickButton is an empty hook for subclasses.
 */
using UnityEngine;
using System;

public class WYTishiButtonModel : MonoBehaviour {
	protected int buttonNumber;
	protected string tcNumber;
	public UILabel tishiButtonText;
	public UISprite diSprite;
	public int chazhi;
	protected WYTishiTCService wTishiTCService;
	protected WYTishiButtonData tishiButtonData;
	public virtual void showButtonLabel(WYTishiTCService tishiTCS,string tcN,WYTishiButtonData data){
		try{
			wTishiTCService=tishiTCS;
			tcNumber = tcN;
			tishiButtonData = data;
			buttonNumber=data.buttonNumber;
			if(tishiButtonText!=null){
				if(data.buttonLabel != null){
					tishiButtonText.text = data.buttonLabel;
				}else{
					tishiButtonText.text=WYTishiDictoryTable.instance.getButtonContent(buttonNumber);
				}
				if(diSprite != null){
					diSprite.width=tishiButtonText.width+chazhi;
				}
			}
		}catch(Exception ex){
			Debug.LogError(ex.ToString());
		}
	}
	
	public virtual void clickButton(){
		
	}
}
