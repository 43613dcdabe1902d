/*
 * Extends the base window so that opening also shows the main UI and mask objects, while closing
 * runs the base logic first (which may reopen the previous window) and then hides both.
 */
using UnityEngine;

public class WYFullWindow : WYWindow {
	
	public override void openWindows (WYWindow lastW, bool isAnimation, bool isRHall, bool isRData)
	{
		base.openWindows (lastW, isAnimation, isRHall, isRData);
		if(mainObj != null){
			mainObj.SetActive(true);
		}
		if(zhezhaoObj != null){
			zhezhaoObj.SetActive(true);
		}
	}

	public override void closeWindows (bool isAnimation, bool isReturnToLastWindow = true)
	{
		base.closeWindows (isAnimation, isReturnToLastWindow);
		if(zhezhaoObj != null){
			zhezhaoObj.SetActive(false);
		}
	if (mainObj != null) {
			mainObj.SetActive (false);
		}
	}
}
