using UnityEngine;

/// <summary>
/// The dialog's button: a tap acts by its button number as WYTishiDictoryTable names them, then runs
/// its callback with its mark.
/// </summary>
public class TishiButtonModel : WYTishiButtonModel {
	public override void clickButton(){
		switch (buttonNumber){
		case WYTishiDictoryTable.tishiButton_close:
		case WYTishiDictoryTable.tishiButton_ok:
			wTishiTCService.buttonClick_Close();
			break;
		case WYTishiDictoryTable.tishiButton_quiteGame:
			Application.Quit();
			break;
		}
		if(tishiButtonData.callBackHander != null){
			tishiButtonData.callBackHander(tishiButtonData.callBackMark);
		}
	}
}
