/*
 * A drawer close-up view that shows the closed drawer on every opening and swaps to the open one
 * on click, playing the cabinet sound both ways.
 */
using UnityEngine;
using V3.Tween;

public class Pass15chouti : ViewWindowService
{
	private Pass15Data data;
	private Pass15Service service;

	public GameObject open;
	public GameObject close;
	public override void ChangeView_close()
	{	
		// The base close runs only after OpenInit has stored the service at least once.
		if (service != null)
		{ 
			base.ChangeView_close();
		}
		
	}
	protected override void OpenInit()
	{
		base.OpenInit();
		if (service == null)
		{
			service = Pass15Service.instance;
			data = service.data;
		}
		open.SetActive(false);
		close.SetActive(true);
	}

	public void Click_open()
    {
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet);
		open.SetActive(true);
		close.SetActive(false);
    }
	public void Click_close()
    {
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet);
		open.SetActive(false);
		close.SetActive(true);
	}

	#region 初始化设置
	void Awake()
	{
		// The wiring depends on hierarchy: child 0 is the main view and child 1 the return area,
		// whose children 0 to 2 are the close button and the open and close end events.
		mainObj = transform.GetChild(0).gameObject;
		returnObj = transform.GetChild(1).gameObject;
		transform.GetChild(1).GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(ButtonClick_Close)));
		overEvent_open = transform.GetChild(1).GetChild(1).GetComponent<OverEventService>();
		overEvent_open.overEvent.AddListener(ChangeView_open);
		overEvent_close = transform.GetChild(1).GetChild(2).GetComponent<OverEventService>();
		overEvent_close.overEvent.AddListener(ChangeView_close);

	}
	#endregion
}
