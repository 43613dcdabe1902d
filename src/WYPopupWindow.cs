/*
 * Popup variant of the base window: opening shows its main UI and mask objects, and both closing
 * and returning to the previous window hide them after the base logic runs.
 */
using UnityEngine;

public class WYPopupWindow : WYWindow {

	public override void openWindows (WYWindow lastW = null , bool isAnimation = true , bool isRHome = true , bool isRData = true){
		base.openWindows (lastW , isAnimation , isRHome , isRData);
            if (mainObj != null)
            {
                mainObj.SetActive(true);
            }
            if (zhezhaoObj != null)
            {
                zhezhaoObj.SetActive(true);
            }
	}

	public override void closeWindows (bool isAnimation = true , bool isReturnToLastWindow = true){
		base.closeWindows (isAnimation , isReturnToLastWindow);
            if (zhezhaoObj != null)
            {
                zhezhaoObj.SetActive(false);
            }
		if (mainObj != null) {
			mainObj.SetActive (false);
		}
	}

	/// <summary>
	/// The base call reopens the previous window with default flags before this popup's mask and
	/// main objects are hidden.
	/// </summary>
	public override void returnLastWindow ()
	{
		base.returnLastWindow ();
            if (zhezhaoObj != null)
            {
                zhezhaoObj.SetActive(false);
            }
		if (mainObj != null) {
			mainObj.SetActive (false);
		}
	}
}
