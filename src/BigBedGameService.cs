/*
 * Runs the big bed view, where inventory items are applied to two characters. Item 303 clicked on
 * dsy gives the apple pose (dsyShowId 1). Item 301 on dsy starts the note animation (dsyShowId 2).
 * Item 313 on LFR sets isUseCabin and plays _Chabing. Once _is_UseApple and isUseCabin are both
 * set, _chatservice takes over the dialogue. OpenInit restores poses and tweens from
 * PassThreeData. CloseShow, once both the matchbox and the note have been used, waits 1.5 s and
 * then starts the bed service's burn step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BigBedGameService : ViewWindowService,IInit
{
	[Header("private")]
	public TishiAnimation_Think thishiThink_jfr;
	public TishiAnimation_Think thishiThink_dsy;
	public PropButtonService propKeyBtService;
	public GameObject zitiaoObj;
	public GameObject hand_quantouObj;
	public GameObject hand_napgObj;
	public GameObject appleObj;
	public GameObject showKeyObj;

	public GameObject jfrEyeCloseObj;
	public TweenRotation[] dsyFn_TwRs;
	public TweenScale dsyFn_Et_TwS;
	public TweenPosition dsyFn_Et_TwP;
	public EyeAniamtionService[] eyeAnimation_dsy;

	//apple位置数组
	public Vector3[] applePos;

	public Vector3[] zitiaoPos;

	[Header("对话")]
	[SerializeField]
	private string[] zynDialogueStrs;
	[SerializeField]
	private string[] dsyDialogueStrs;

	private PassThreeData  data;

	[Space(20)]
	public Pass3ChatService _chatservice;

	public GameObject   _fureChat;

	public UseItemAni _Chabing;

	public List<GameObject> _list_hands;

	public Sequence _zitiaoseq;
	protected override void OpenInit(){
		// Cancels a YanShi coroutine left pending by an earlier close, so it cannot fire while the
		// view is open again.
		StopAllCoroutines ();

		data = PassThreeService.instance.data;

		propKeyBtService.init (data.propHadPickupDic [propKeyBtService.propId]);
		// The key is shown only after _chat2isover.
		showKeyObj.SetActive (data._chat2isover);


		// Once isGameOver_sxjm is set, the tweens stop and the eye tween's position is reset to
		// the origin; otherwise the tweens run.
		if (data.isGameOver_sxjm) {
			dsyFn_TwRs[0].enabled = false;
			dsyFn_TwRs[1].enabled = false;
			dsyFn_Et_TwS.enabled = false;
			dsyFn_Et_TwP.enabled = false;
			dsyFn_Et_TwP.transform.localPosition = new Vector3(0,0,0);
		}else{
			dsyFn_TwRs[0].enabled = true;
			dsyFn_TwRs[1].enabled = true;
			dsyFn_Et_TwS.enabled = true;
			dsyFn_Et_TwP.enabled = true;
		}
		zitiaoObj.SetActive (false);
		zitiaoObj.transform.localPosition = zitiaoPos [0];

		jfrEyeCloseObj.SetActive (true);
		// dsyShowId 1 is the apple pose, with the holding hand and the apple at applePos[1]; any
		// other value shows the fist and parks the apple at applePos[0].
		if (data.dsyShowId == 1) {
			hand_quantouObj.SetActive (false);
			hand_napgObj.SetActive (true);
			appleObj.SetActive(true);
			appleObj.transform.localPosition = applePos [1];
		} else {
			hand_quantouObj.SetActive (true);
			hand_napgObj.SetActive (false);
			appleObj.SetActive(false);
			appleObj.transform.localPosition = applePos [0];
		}
		First_GameInit ();
		TwoInit ();
	}

	public override void CloseShow (bool isReturnRoLastView = true)
	{
		base.CloseShow (isReturnRoLastView);
		KillTheSeq();
		// The burn hand-off happens only when both the matchbox and the note have been used.
		if (data.isUsedHzz && data.isUseZitiao) {
			StartCoroutine(YanShi(1.5f));
		}
	}
	IEnumerator YanShi(float _times)
	{
		// _zhezhao_over is switched on at once. After the wait, the camera moves to 710 over 0.6 s
		// and the yishu burn starts.
		PassThreeService.instance.bedZhutaiService.OpenZhezhao();
		yield return new WaitForSeconds(_times);
		PassThreeService.instance.MoveCamrea (710, 0.6f, true);
		PassThreeService.instance.bedZhutaiService.finishEvent_successUseYishu ();
	}
	public void First_GameInit()
	{
		_chatservice.Init1();
		_Chabing.Init();
	}

	public void TwoInit()
	{
	}

	void playEyeLook(){
		eyeAnimation_dsy [0].play ();
		eyeAnimation_dsy [1].play ();
	}

	//当移动字条时的处理事件
	public void finishEvent_failureUseZitiao(){
	}

	public void finishEvent_successUseZitiao(){
	}

	public void pressEvent_enterSixu(){
		PassThreeService.instance.getSixuPintuGameService().OpenShow (this, false, true);
		CloseShowReturnBt ();
	}

	public void Btn_ClickDSY()
	{
		playEyeLook ();
		InventoryItem _curChooseItem = InventoryManager.instance.curChooseItem;
		if (_curChooseItem==null)
		{
			// With no item selected, dsy's chat plays only after both the apple and the cabin are
			// done.
			if (data._is_UseApple &&data.isUseCabin)
			{
				_chatservice.PlayChat();
			}
		}
		else
		{
			// Item 303: the item is removed from the inventory and from propList, the pose becomes
			// 1, and the apple slides to applePos[1] over 0.2 s after a 0.2 s delay.
			if (_curChooseItem.Inventory.Id == 303)
			{
				GameSoundManager.instance.playOneShot (GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
				InventoryManager.instance.RemoveInventoryItem(_curChooseItem);
				PassThreeService.instance.data.propList.Remove(_curChooseItem.Inventory.Id);
				data._is_UseApple = true;
				data.dsyShowId = 1;
				PassThreeService.instance.setDsyPosture();
				hand_napgObj.SetActive(true);
				hand_quantouObj.SetActive(false);
				appleObj.SetActive(true);
				appleObj.transform.DOLocalMove(applePos[1], 0.2f).SetDelay(0.2f);
				// If the cabin step is already done, chat state 1 starts now; otherwise the chat
				// waits for the LFR step.
				if (data._is_UseApple && data.isUseCabin )
				{
					data._ChatState = 1;
					_chatservice.PlayChat();
				}
			}
			else if(_curChooseItem.Inventory.Id == 301)
			{
				// Item 301 is consumed the same way and starts the note animation.
				GameSoundManager.instance.playOneShot (GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
				InventoryManager.instance.RemoveInventoryItem(_curChooseItem);
				PassThreeService.instance.data.propList.Remove(_curChooseItem.Inventory.Id);
				UseZiTiaoAni ();
			}
		}
	}

	public void Btn_ClickLFR()
	{
		InventoryItem _curChooseItem = InventoryManager.instance.curChooseItem;
		if (_curChooseItem== null)
		{
			// LFR's chat plays without an item only while neither the cabin step nor the apple
			// step has happened.
			if(!data.isUseCabin&&!data._is_UseApple)
			{
				_chatservice.PlayChat();
			}
		}
		else
		{
			if (_curChooseItem.Inventory.Id==313)
			{
				GameSoundManager.instance.playOneShot (GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
				InventoryManager.instance.RemoveInventoryItem(_curChooseItem);
				PassThreeService.instance.data.propList.Remove(_curChooseItem.Inventory.Id);
				data.isUseCabin = true;
				_Chabing.PlayShow(null, 0.3f, 0.15f);

				if (data._is_UseApple && data.isUseCabin)
				{
					data._ChatState = 1;
					// On this path the chat service is initialised rather than played, unlike the
					// dsy path.
					_chatservice.Init();
				}
			}
		}
	}

	//使用字条的动画事件
	public void UseZiTiaoAni(){
		// The flags and the pose are written before the animation starts, so they are saved even
		// if the sequence is later killed.
		data.dsyShowId = 2;
		data.isUseZitiao = true;
		PassThreeService.instance.setDsyPosture ();

		//ani
		_zitiaoseq=DOTween.Sequence ();
		_zitiaoseq.AppendCallback (delegate { 
			ChangeHandState(1);
		});
		_zitiaoseq.AppendInterval (0.6f);
		_zitiaoseq.AppendCallback (delegate { 
			ChangeHandState(0);
			zitiaoObj.SetActive(true);
		});
		_zitiaoseq.Append (zitiaoObj.transform.DOLocalMove (zitiaoPos [1], 0.5f).SetDelay (0.3f).SetEase(Ease.OutCubic));
		_zitiaoseq.OnComplete (delegate {

			//初始化小游戏
			SetPress();
		});
	}

	/// <summary>
	/// Called from CloseShow and OnDisable, so a half-played note animation never outlives the
	/// view.
	/// </summary>
	private void KillTheSeq()
	{
		if (_zitiaoseq != null)
		{
			_zitiaoseq.Kill();
		}
	}

	void OnDisable()
	{
		KillTheSeq();
	}

	public void ChangeHandState(int _stateindex)
	{
		for (int i = 0; i < _list_hands.Count; i++)
		{
			_list_hands[i].SetActive(false);
		}
		// _stateindex must be a valid index into _list_hands.
		_list_hands[_stateindex].SetActive(true);
	}

}
