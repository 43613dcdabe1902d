/*
 * Covers view changes with a fading overlay: the overlay tweens to opaque, the given
 * OverEventService's setEnd fires at full cover, and the overlay then fades out or is hidden.
 */
using DG.Tweening;
using UnityEngine;


public class LoadingService : MonoBehaviour
{
	public static LoadingService instance;
	public GameObject mainObj;
	public UISprite zhezhao_Sprite;
	float curAlpha;
	
	OverEventService overEvent;
	Sequence seq;
	public void Awake()
	{
		LoadingService.instance = this;
	}

	private void Start() {
		this.init();
	}
	void init(){
		curAlpha = 0f;
		zhezhao_Sprite.alpha = 0f;
		mainObj.SetActive (false);
	}

	/// <summary>
	/// A running sequence is killed without completing, so its callbacks do not fire. Full mode
	/// fades in over 0.2 s, waits 0.05 s, then fades out over 0.2 s; first-half mode fades in over
	/// 1 s, holds 0.1 s, then init hides the overlay at once.
	/// </summary>
	public void playLoading (OverEventService _overEvent,bool _isFirstHalf=false)
	{
		overEvent = _overEvent;
		if(seq!=null){
			seq.Kill (false);
		}
		seq = DOTween.Sequence ();
		if (_isFirstHalf) {
			Tween t= DOTween.To (() => curAlpha, x => curAlpha = x, 1f, 1f)
				.OnPlay(()=>setStateForBegin ())
				.OnComplete (() => changeView ()).SetEase(Ease.InCirc);
			seq.Append (t.OnUpdate (new TweenCallback(updataAlpha)));
			seq.AppendInterval(0.1f);
			seq.OnComplete(()=>overChange ());
			return;
		}

		Tween tween = DOTween.To (() => curAlpha, x => curAlpha = x, 1f, 0.2f)
			.OnPlay(()=>setStateForBegin ())
			.OnComplete (() => changeView ()).SetEase(Ease.InCirc);
		seq.Append (tween.OnUpdate (new TweenCallback(updataAlpha)));

		Tween tween2 = DOTween.To (() => curAlpha, x => curAlpha = x, 0f, 0.2f)
			.SetDelay (0.05f).SetEase(Ease.InCirc);
		seq.Append (tween2.OnUpdate (new TweenCallback(updataAlpha)));

		seq.OnComplete(()=>overChange ());
	}

	void setStateForBegin(){
		mainObj.SetActive (true);
	}

	void updataAlpha(){
		zhezhao_Sprite.alpha = curAlpha;
	}

	void changeView(){
		if (overEvent != null) {
			overEvent.setEnd ();
		}
	}

	void overChange(){
		init ();
	}

	/// <summary>
	/// Snaps the overlay to opaque and fades it out after 0.1 s, without activating mainObj.
	/// </summary>
	public void playLoadingAfterHalf(){
		curAlpha = 1f;
		updataAlpha ();

		DOTween.To (() => curAlpha, x => curAlpha = x, 0f, 0.25f)
			.SetDelay (0.1f).SetEase(Ease.InCirc).OnUpdate (new TweenCallback (updataAlpha));

	}
}
