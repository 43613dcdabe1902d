/*
 * Moves this prop from its origin to a target spot, plays a timed heating sequence, then a pour
 * chain that fills the cup in passOneService.cupService and moves the prop back. Progress is kept
 * in passOneService.data flags (isPutChahuFinish, isGetHotTea, isFillCup), which Init reads to
 * restore position and button state after a reload. The pour chain runs DaoCha, ShowWater,
 * FillTeaInCup, then PutBackChahu, each started from the previous tween's OnComplete.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class ChahuService : PropButtonService {
	public PassOneService passOneService;

	public Transform originTrans;
	public Transform targetTrans;
	public Transform daochaPoint;

	public GameObject steam;
	public WYUvPlay uvPlay;

	public UISprite waterInChahu;
    public Animator anim;

	private bool isDaocha_ing;
	public UnityEvent @event;
    public override void buttonClick_click() {
		// Once the water is hot, a click fires the inspector event instead of the base pick
		// behaviour.
		if(passOneService.data.isGetHotTea) {
			@event.Invoke();
			return;
		}
        base.buttonClick_click();
    }

    public void Init() {
		isCanPick = true;
		transform.localPosition = originTrans.localPosition;

		steam.SetActive(false);

		if(passOneService.data.isPutChahuFinish) {
			PutChahuOnFire();
		}

		// The button starts disabled when heating is already done; if the cup is not yet filled,
		// the heating sequence started above turns it back on after about 1.7 s.
		if(passOneService.data.isGetHotTea) {
			button.enabled = false;
		}
	}

	public void PutChahuOnFire() {
		isCanPick = false;
		transform.localPosition = targetTrans.localPosition;

		mainObj.SetActive(true);
		mainObj.transform.localScale = Vector3.one;

		passOneService.data.isPutChahuFinish = true;

		HeatWater();
	}

	Sequence seq;
	public void HeatWater() {
		// Skipped once the cup is filled, so a restored scene after pouring gets no steam or
		// boiling sound.
		if(passOneService.data.isFillCup) {
			return;
		}
		// Killing the old sequence keeps two timelines from running their callbacks twice if the
		// prop is placed again.
		if(seq != null) {
			seq.Kill();
		}
		// Timeline: steam at 1 s, the hot animation and looping sound at 1.2 s, then the hot flag
		// and an enabled button at 1.7 s.
		seq = DOTween.Sequence();
		seq.AppendInterval(1);
		seq.AppendCallback(delegate {
			steam.SetActive(true);
			uvPlay.playRun();
		});
		seq.AppendInterval(0.2f);
		seq.AppendCallback(delegate {
			anim.SetBool("isHot", true);
			GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_yx_boilWater, true);
		});
		seq.AppendInterval(0.5f);
		seq.AppendCallback(delegate {
			passOneService.data.isGetHotTea = true;
			button.enabled = true;
		});
	}

	public void DaoCha() {
		GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_yx_boilWater.name);

		anim.SetBool("isHot", false);

		steam.SetActive(false);
		button.enabled = false;
		// The flag stops repeat clicks from starting a second move and rotation during a pour;
		// PutBackChahu clears it.
		if(isDaocha_ing == false) {
			isDaocha_ing = true;

			transform.DOLocalMove(daochaPoint.localPosition, 0.3f).OnPlay(delegate {
				transform.DORotate(new Vector3(0, 0, -25), 0.35f);
			}).OnComplete(ShowWater);
		}
	}

	private void ShowWater() {
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_pourWater, false);

		float fill = 0;
		// fill is tweened from 0 to 1 over 0.3 s and copied into the sprite on each update.
		DOTween.To(() => fill, (x) => fill = x, 1, 0.3f).OnUpdate(delegate {
			waterInChahu.fillAmount = fill;
		}).OnComplete(FillTeaInCup);
	}

	private void FillTeaInCup() {
		float alpha = 0;
		DOTween.To(() => alpha, (x) => alpha = x, 1, 0.5f).OnUpdate(delegate {
			passOneService.cupService.waterFill.alpha = alpha;
		}).OnComplete(PutBackChahu);
	}

	private void PutBackChahu() {
		passOneService.data.isFillCup = true;
		passOneService.cupService.isCanPick = true;
		isDaocha_ing = false;

		// The return move waits 0.5 s; when it starts, OnPlay empties the sprite and rotates the
		// prop back to zero.
		transform.DOLocalMove(targetTrans.localPosition, 0.35f).OnPlay(delegate {
			waterInChahu.fillAmount = 0;
			transform.DORotate(Vector3.zero, 0.3f);
		}).SetDelay(0.5f);
	}
}
