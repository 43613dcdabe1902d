/*
 * Lets the player cut a flower on the left or right side with scissors. Opening takes the shared
 * Pass17Data from the Pass17Service singleton and rebuilds the layers from data.huaL and
 * data.huaR. A cut side shows no flower layer and an uncut side shows layer 0. The two use buttons
 * appear only while neither side is cut. UseL and UseR flag their side, hide both buttons and play
 * a short scissor sequence, and closing calls service.init_hua before the base close.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Excel;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class Pass17hua : ViewWindowService {
	private Pass17Data data;
	private Pass17Service service;

	public GameObject[] jdL;	//剪刀层
	public GameObject[] jdR;	//剪刀层
	public GameObject[] huaL;	//花层
	public GameObject[] huaR;	//花层

	public PropButtonService propL;	//道具
	public PropButtonService propR;	//道具

	public GameObject useL;	//按钮
	public GameObject useR;	//按钮

	private Sequence seq;	//剪花动画

	//---------------------------------------------------
	public override void ChangeView_close(){
		// service stays null until the first OpenInit, so a close before any open skips init_hua.
		if(service!=null){
			service.init_hua();
		}
		base.ChangeView_close();
	}

	protected override void OpenInit(){
		base.OpenInit();
		if(service==null){
			service = Pass17Service.instance;
			data = service.data;
		}
		init();
	}

	//初始化
	private void init(){
		propL.init(false);
		propR.init(false);

		// -1 is out of range, so every scissor frame is hidden.
		SetJdL(-1);
		SetJdR(-1);
		
		if(data.huaL){
			SetHuaL(-1);
		}else{
			SetHuaL(0);
		}
		
		if(data.huaR){
			SetHuaR(-1);
		}else{
			SetHuaR(0);
		}

		// Cutting either side hides both buttons, so only one side can be cut through them.
		if(data.huaL||data.huaR){
			useL.SetActive(false);
			useR.SetActive(false);
		}else{
			useL.SetActive(true);
			useR.SetActive(true);
		}
	}

	//使用
	public void UseL(){
		// The flag is set before the animation, so closing mid-sequence still leaves this side
		// marked as cut.
		data.huaL = true;
		useL.SetActive(false);
		useR.SetActive(false);

		// Kill(false) drops the previous sequence without running its remaining callbacks.
		if(seq!=null){
			seq.Kill(false);
		}
		// Timeline: at 0 s scissor frame 0, at 0.2 s the sound and frame 1, at 0.4 s flower layer
		// 1 and the prop click, and at 0.6 s the scissors are hidden.
		seq = DOTween.Sequence();
		seq.AppendCallback(()=>{
			SetJdL(0);
		});
		seq.AppendInterval(0.2f);
		seq.AppendCallback(()=>{
			GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_jiandao, false, 1);
			SetJdL(1);
		});
		seq.AppendInterval(0.2f);
		seq.AppendCallback(()=>{
			SetHuaL(1);
			propL.buttonClick_click();
		});
		seq.AppendInterval(0.2f);
		seq.AppendCallback(()=>{
			SetJdL(-1);
		});
	}
	public void UseR(){
		data.huaR = true;
		useL.SetActive(false);
		useR.SetActive(false);

		if(seq!=null){
			seq.Kill(false);
		}
		seq = DOTween.Sequence();
		seq.AppendCallback(()=>{
			SetJdR(0);
		});
		seq.AppendInterval(0.2f);
		seq.AppendCallback(()=>{
			GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_jiandao, false, 1);
			SetJdR(1);
		});
		seq.AppendInterval(0.2f);
		seq.AppendCallback(()=>{
			SetHuaR(1);
			propR.buttonClick_click();
		});
		seq.AppendInterval(0.2f);
		seq.AppendCallback(()=>{
			SetJdR(-1);
		});
	}

	//剪刀设置
	private void SetJdL(int j){
		// Hides all entries, then shows only index j when it is in range; the other three setters
		// work the same way.
		for(var a=0;a<jdL.Length;a++){
			jdL[a].SetActive(false);
		}
		if(j>=0&&j<jdL.Length){
			jdL[j].SetActive(true);
		}
	}
	private void SetJdR(int j){
		for(var a=0;a<jdR.Length;a++){
			jdR[a].SetActive(false);
		}
		if(j>=0&&j<jdR.Length){
			jdR[j].SetActive(true);
		}
	}
	//花设置
	private void SetHuaL(int j){
		for(var a=0;a<huaL.Length;a++){
			huaL[a].SetActive(false);
		}
		if(j>=0&&j<huaL.Length){
			huaL[j].SetActive(true);
		}
	}
	private void SetHuaR(int j){
		for(var a=0;a<huaR.Length;a++){
			huaR[a].SetActive(false);
		}
		if(j>=0&&j<huaR.Length){
			huaR[j].SetActive(true);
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
