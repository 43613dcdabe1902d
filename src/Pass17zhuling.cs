/*
 * A window that adds no content of its own. Opening only caches the Pass17Service singleton and
 * its data, and Awake wires the same close button and open/close events as the other Pass17
 * windows.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Excel;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class Pass17zhuling : ViewWindowService {
	private Pass17Data data;
	private Pass17Service service;

	//---------------------------------------------------
	public override void ChangeView_close(){
		// Before the first open service is null, so the base close is skipped entirely.
		if(service!=null){
			base.ChangeView_close();
		}
	}

	protected override void OpenInit(){
		base.OpenInit();
		if(service==null){
			service = Pass17Service.instance;
			data = service.data;
		}
	}

	//---------------------------------------------------
	private void Awake() {
		//
		mainObj = transform.GetChild(0).gameObject;
		returnObj = transform.GetChild(1).gameObject;

		transform.GetChild(1).GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate( ButtonClick_Close ));
		//
		overEvent_open = transform.GetChild(1).GetChild(1).GetComponent<OverEventService>();
		overEvent_open.overEvent.AddListener(ChangeView_open);
		overEvent_close = transform.GetChild(1).GetChild(2).GetComponent<OverEventService>();
		overEvent_close.overEvent.AddListener(ChangeView_close);
	}
}
