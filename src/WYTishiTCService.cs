/*
 * Dialog tip with a message and four button slots. openTishiWindows opens through the base window,
 * centres the text and hides every slot. A first entry whose buttonNumber is -1 goes to slot 0.
 * The remaining one, two or three entries go to slot 2, to slots 1 and 3, or to slots 1 to 3.
 * changeButtonJianJu then spreads slots 1 and 3 symmetrically for that count.
 */
using UnityEngine;

public class WYTishiTCService : WPopupWindow_Hall {
	public WYTishiButtonModel[] buttons = new WYTishiButtonModel[4];

	public UILabel contentText;

	/// <summary>
	/// Indexed by remaining button count minus one; each value is the x offset for slots 1 and 3.
	/// </summary>
	public int[] jianju = new int[3];

	protected string tcNumber;

	public virtual void openTishiWindows(string content , string tcN ,params WYTishiButtonData[] tishiButtonData){
		
		openWindows (null , true , true , true);
		contentText.text = content;
		contentText.alignment = NGUIText.Alignment.Center;
		tcNumber = tcN;
		int count = 0;
		if (tishiButtonData != null) {
			count = tishiButtonData.Length;
		}
		// All four slots are hidden first, so buttons from an earlier dialog never stay visible.
		buttons [0].gameObject.SetActive (false);
		buttons [1].gameObject.SetActive (false);
		buttons [2].gameObject.SetActive (false);
		buttons [3].gameObject.SetActive (false);
		if (count == 0) {
			return;
		}
		// Example: entries [-1 button, A, B] put the first in slot 0, count drops to 2, and A and
		// B go to slots 1 and 3.
		int buttonNum = tishiButtonData [0].buttonNumber;
		int index = 0;
		if (buttonNum == -1) {
			buttons [0].gameObject.SetActive (true);
			buttons [0].showButtonLabel (this , tcNumber , tishiButtonData [0]);
			count--;
			index = 1;
		}
		if (count == 1) {
			buttons [2].gameObject.SetActive (true);
			buttons [2].showButtonLabel (this , tcNumber , tishiButtonData [index]);
			changeButtonJianJu (1);
		} else if (count == 2) {
			buttons [1].gameObject.SetActive (true);
			buttons [1].showButtonLabel (this , tcNumber , tishiButtonData [index]);
			buttons [3].gameObject.SetActive (true);
			buttons [3].showButtonLabel (this , tcNumber , tishiButtonData [index + 1]);
			changeButtonJianJu (2);
		} else if (count == 3) {
			buttons [1].gameObject.SetActive (true);
			buttons [1].showButtonLabel (this , tcNumber , tishiButtonData [index]);
			buttons [2].gameObject.SetActive (true);
			buttons [2].showButtonLabel (this , tcNumber , tishiButtonData [index + 1]);
			buttons [3].gameObject.SetActive (true);
			buttons [3].showButtonLabel (this , tcNumber , tishiButtonData [index + 2]);
			changeButtonJianJu (3);
		}
	}

	public virtual void openTishiWindows(string content , string tcN , NGUIText.Alignment alignment , params WYTishiButtonData[] tishiButtonData){
		openTishiWindows (content , tcN , tishiButtonData);
		// Applied after the other overload has centred the text, so it overrides that alignment.
		contentText.alignment = alignment;
	}

	public virtual void changeButtonJianJu(int count){
		if (jianju == null || count == 0) {
			return;
		}
		if (jianju.Length < count) {
			return;
		}
		// A count of 0, a count beyond the array, or a non-positive spacing leaves the positions
		// unchanged.
		if (jianju [count - 1] <= 0) {
			return;
		}
		// Example: two buttons with jianju[1] = 120 put slot 1 at x -120 and slot 3 at x 120,
		// keeping y and z.
		buttons [1].gameObject.transform.localPosition = new Vector3 (-jianju [count - 1] , buttons [1].gameObject.transform.localPosition.y , buttons [1].gameObject.transform.localPosition.z);
		buttons [3].gameObject.transform.localPosition = new Vector3 (jianju [count - 1] , buttons [3].gameObject.transform.localPosition.y , buttons [3].gameObject.transform.localPosition.z);
	}
}
