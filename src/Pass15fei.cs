/*
 * A reaction mini game: one second after opening, one of four buttons pops up at random and moves
 * to a new place every second. Four correct hits in a row solve it. Solving sets isFeiJiemi, plays
 * zCService's show and closes the view half a second later. A wrong click resets the count, while
 * a button left unclicked only moves on.
 */
using UnityEngine;
using DG.Tweening;
using V3.Tween;

public class Pass15fei : ViewWindowService
{
	private Pass15Data data;
	private Pass15Service service;
	private int clickTime;
	public UIButton[] feiBT;
	bool isStart;
	float wait;
	public override void ChangeView_close()
	{
		
		// Kills the pending start timer so the game cannot restart after the window closes, then
		// resets the NPC through the service.
		TTime.KillAll();	
		isStart = false;
		if (service != null)
		{
			service.init_NPC();
		}


		
		base.ChangeView_close();
	}
	protected override void OpenInit()
	{
		base.OpenInit();
		if (service == null)
		{
			service = Pass15Service.instance;
			data = service.data;
		}
		init();
	}
	void init()
    {
		clickTime = 0;
		SetBT(false);
		wait = 0;
		TTime.Do(delegate {
			isStart = true;
		}).Wait(1);
	}
	public void Click_false()
    {
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_changeBookPos);
		clickTime = 0;
		wait = 0;
		SetBT(false);
    }
	public void Click_true()
    {
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
		clickTime+=1;
		SetBT(false);
		// Resetting wait gives the player a full second before the next button appears.
		wait = 0;
		checkOver();
	}

	void SetBT(bool flag)
    {
		if (flag)
		{
			// Random.Range with int bounds excludes 4, so feiBT needs at least four entries.
			int ran = Random.Range(0, 4);
			SetBT(false);
			feiBT[ran].transform.localScale = Vector3.one;
			feiBT[ran].gameObject.SetActive(true);
			// Two yoyo loops scale the button to 1.1 and back over one second.
			feiBT[ran].transform.DOScale(1.1f, 0.5f).SetLoops(2, LoopType.Yoyo);
		}
        else
        {
			for (int i = 0; i < feiBT.Length; i++)
			{
				feiBT[i].gameObject.SetActive(false);
			}
		}
    }

	void Update()
    {
        if (isStart)
        {
			if (wait >= 1)
            {
				SetBT(false);
				SetBT(true);
				wait = 0;
			}
			wait += Time.deltaTime;
		}
    }

	void checkOver()
    {
        
			if (clickTime >= 4)
            {
				data.isFeiJiemi = true;
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess); 
			isStart = false;
				wait = 0;
			service.zCService.PlayShow(null, () =>
			{
				Invoke("ButtonClick_Close", 0.5f);
			}, false);

		}
    }

	#region 初始化设置
	void Awake()
	{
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
