/*
 * Plays a petal-plucking scene for the flower flagged in the shared Pass17Data, then closes
 * itself. On open, data.huaR selects the huaL animation and data.huaL selects huaR. A DOTween
 * sequence then waits, plays the clip, shows alternating 喜欢.... and 不喜欢.... labels with a sound,
 * clicks prop1702 and finally calls ButtonClick_Close. PlayLabel drives a second sequence that
 * slides and fades one label at a time, and closing calls service.init_exj before the base close.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Excel;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class Pass17sihua : ViewWindowService {
	private Pass17Data data;
	private Pass17Service service;
	
	public Animation huaL;	//动画
	public Animation huaR;	//动画
	public PropButtonService prop1702;	//道具1702
	/// <summary>
	/// Kept so each open can kill the sequence left from the previous one.
	/// </summary>
	public Sequence huaSeq;	//花动画

	//文字
	public UILabel label;	//文字
	public TweenAlpha tweenAlpha;	//动画
	private Sequence labelSeq;	//文字

	//---------------------------------------------------
	public override void ChangeView_close(){
		// Skipped when the window was never opened, since service is set only in OpenInit.
		if(service!=null){
			service.init_exj();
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
		// Hidden first; if neither flag is set no step is added to huaSeq and nothing else
		// changes.
		label.gameObject.SetActive(false);
		if(huaSeq!=null){
			huaSeq.Kill(false);
		}
		huaSeq = DOTween.Sequence();
		//左
		if(data.huaR){
			huaL.gameObject.SetActive(true);
			// Starts at child 1, so child 0 keeps its depth; every later child must carry a
			// UISprite.
			for(var a = 1;a<huaL.transform.childCount;a++){
				huaL.transform.GetChild(a).GetComponent<UISprite>().depth=20;
			}
			huaR.gameObject.SetActive(false);
			huaSeq.AppendInterval(0.5f);
			huaSeq.AppendCallback(()=>{			
				huaL.Play("huaL");
			});
			huaSeq.AppendInterval(1f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(2);
			huaSeq.AppendCallback(()=>{			
				prop1702.buttonClick_click();
			});
			huaSeq.AppendInterval(1.5f);
			huaSeq.AppendCallback(ButtonClick_Close);
		}
		//右
		if(data.huaL){
			huaL.gameObject.SetActive(false);
			huaR.gameObject.SetActive(true);
			for(var a = 1;a<huaR.transform.childCount;a++){
				huaR.transform.GetChild(a).GetComponent<UISprite>().depth=20;
			}
			// huaSeq was always built above; killing it here discards the left branch's steps when
			// both flags are set.
			if(huaSeq!=null){
				huaSeq.Kill(false);
			}
			huaSeq = DOTween.Sequence();
			// Same timing as the left branch but with ten labels ending on 不喜欢....: the last label
			// comes at about 7.49 s, prop1702 at about 9.49 s and the close at about 10.99 s.
			huaSeq.AppendInterval(0.5f);
			huaSeq.AppendCallback(()=>{			
				huaR.Play("huaR");
			});
			huaSeq.AppendInterval(1f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("喜欢....");
			});
			huaSeq.AppendInterval(0.666f);
			huaSeq.AppendCallback(()=>{			
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton, false, 1);
				PlayLabel("不喜欢....");
			});
			huaSeq.AppendInterval(2);
			huaSeq.AppendCallback(()=>{			
				prop1702.buttonClick_click();
			});
			huaSeq.AppendInterval(1.5f);
			huaSeq.AppendCallback(ButtonClick_Close);
		}
	}

	//播出文字
	private void PlayLabel(string str){
		// Each call restarts from y=-50 at x=-333. The label fades in while rising to y=0 over 0.3
		// s, holds 1 s, then fades out while rising to y=50 and hides, 1.6 s in all.
		label.transform.localPosition = new Vector3(-333,-50,0);
		label.gameObject.SetActive(true);
		label.text = str;
		// Labels arrive every 0.666 s, during the 1 s hold, so each call kills the previous run
		// before it fades out; only the last label plays through to hiding.
		if(labelSeq!=null){
			labelSeq.Kill(false);
		}
		labelSeq = DOTween.Sequence();
		labelSeq.AppendCallback(()=>{			
			tweenAlpha.PlayForward();
		})
		.Append(label.transform.DOLocalMoveY(0,0.3f))
		.AppendInterval(1)
		.AppendCallback(()=>{			
			tweenAlpha.PlayReverse();
		})
		.Append(label.transform.DOLocalMoveY(50,0.3f))
		.AppendCallback(()=>{			
			label.gameObject.SetActive(false);
		});
	}
	//---------------------------------------------------
	private void Awake() {
		//
		mainObj = transform.GetChild(0).gameObject;
		returnObj = transform.GetChild(1).gameObject;

		// Child 1 holds the shared controls: its child 0 is the close button, and its children 1
		// and 2 raise the open and close events.
		transform.GetChild(1).GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate( ButtonClick_Close ));
		//
		overEvent_open = transform.GetChild(1).GetChild(1).GetComponent<OverEventService>();
		overEvent_open.overEvent.AddListener(ChangeView_open);
		overEvent_close = transform.GetChild(1).GetChild(2).GetComponent<OverEventService>();
		overEvent_close.overEvent.AddListener(ChangeView_close);
	}
}
