/*
 * Escape closes noWindows when its main object is active; otherwise, or when noWindows is unset,
 * DeskService handles it as the back key.
 */
using UnityEngine;

public class HotKeyService : MonoBehaviour {

	public static HotKeyService instance;
	public WYWindow noWindows;

	public void Awake()
	{
		HotKeyService.instance = this;
	}

	public void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (noWindows != null) {
				if (noWindows.mainObj.activeSelf == false) {
					DeskService.instance.excuteHotKey ();
				} else {
					noWindows.buttonClick_Close ();
				}
			} else {
				DeskService.instance.excuteHotKey ();
				
			}
		}
	}

}
