/*
 * Controls the cup prop: Init restores position, pick state and water visibility from
 * passOneService.data, and a click either routes to the pour on passOneService.chahuService or,
 * once filled, plays the base animation. DrinkTea moves to drinkPoint, tilts and drains the water,
 * and DrinkFinish hides it one second later.
 */
using UnityEngine;
using DG.Tweening;

public class CupService : PropButtonService {
	public PassOneService passOneService;
	public Transform targetTrans;
	public Transform originTrans;
	public Transform drinkPoint;

	public UISprite waterFill;
	public UISprite waterDao;

	public void Init() {
		waterDao.fillAmount = 0;

		transform.localPosition = originTrans.localPosition;
		transform.localRotation = Quaternion.Euler(Vector3.zero);

		if(passOneService.data.isFillCup) {
			isCanPick = true;
			waterFill.alpha = 1;
		} else {
			isCanPick = false;
			waterFill.alpha = 0;

		}

		if(passOneService.data.isDrunk) {
			DrinkFinish();
		}
	}

    public override void buttonClick_click() {
		// Not pickable means the cup is still empty: before heating a click plays the error sound,
		// after heating it starts the pour, whose last step sets isCanPick.
		if(isCanPick == false) {
			//判断热水壶有没有烧开
			if(!passOneService.data.isGetHotTea) {
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true);
				Debug.Log("水太冷了");; return;
			}
			passOneService.chahuService.DaoCha();
			return;
		}
		button.enabled = false;
		if(isPlayAnimation) {
            playAnimation();
        } else {
            overAnimation();
        }
    }

    public void DrinkTea() {
		transform.position = drinkPoint.position;

		mainObj.SetActive(true);
		mainObj.transform.localScale = Vector3.one;
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_yanshui, true);
		passOneService.ChangeDashaoyeHead(true);

		transform.DORotate(new Vector3(0, 0, 60), 0.3f).OnComplete(ShowWater);
	}

	private void ShowWater() {
		float fill = 0;
		DOTween.To(() => fill, (x) => fill = x, 1f, 0.5f).OnUpdate(delegate {
			waterDao.fillAmount = fill;
			// The cup water fades as the poured stream fills, alpha = 1 - fill; at fill 0.25 the
			// alpha is 0.75.
			waterFill.alpha = 1 - fill;
		}).OnComplete(DelayChange);
	}

	private void DelayChange() {
		Invoke("DrinkFinish", 1.0f);
	}

	public void DrinkFinish() {
		passOneService.ChangeDashaoyeHead(false);
		mainObj.SetActive(false);
	}
}
