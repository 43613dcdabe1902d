/*
 * Shows the girl's head view. On open it sets up two prop buttons and picks the girl object from
 * isUseZhuchai and whether prop 200 has been picked up. A successful zhuchai use records the flag,
 * notifies PassTwoService and, after a short delay, opens the pearl hairpin game. Clicking the
 * head, a failed use or an automatic prompt shows a hint and plays the eye animations.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 女孩头像，主卧的。
/// </summary>
public class BigGirlViewService : ViewWindowService {
    [Header("Private")]
	public GameObject zhuchaiBtObj;
	public GameObject girlObj_nzc;
    public GameObject girlObj_overZc;
    public Transform tishiThinkTransform_girl;
    public TishiAnimation_Think tishiAnimation_girl;
    public PropButtonService propDrawKey1BtService;
    public PropUseButtonService propUseZcBtService;
    public EyeAniamtionService[] eyeAnimation_girl;
    private PassTwoData data;
    private Sequence seq;
    
	protected override void OpenInit(){
		base.OpenInit ();
		data = PassTwoService.instance.data;
        propDrawKey1BtService.init(data.propHadPickupDic[propDrawKey1BtService.propId]);
        propUseZcBtService.init(data.isUseZhuchai ? 1 : 0);
        setGirlState();
        
        // The zhuchai button shows only while the zhuchai is used and prop 200 is not picked up.
        // Once 200 is picked up it stays hidden, whatever the flag says.
        if (!data.propHadPickupDic[200]) {
			zhuchaiBtObj.SetActive(data.isUseZhuchai);
		} else {
			zhuchaiBtObj.SetActive(false);
		}
        
	}

    private void setGirlState() {
        // The same condition picks the girl object, so the button and the nzc object always appear
        // together.
        if (!data.propHadPickupDic[200] && data.isUseZhuchai) {
            //jm
            girlObj_nzc.SetActive(true);
            girlObj_overZc.SetActive(false);
        } else {
            //not jm
            girlObj_nzc.SetActive(false);
            girlObj_overZc.SetActive(true);
        }
    }

    public void finishEvent_usePropZcFailure() {
        setGirlThinkSth();   
    }

    public void finishEvent_usePropZcSuccess() {
        data.isUseZhuchai = true;
        zhuchaiBtObj.SetActive(true);
        setGirlState();
        PassTwoService.instance.setState_Zhuchai();
        // Killing any pending sequence means only one delayed switch can fire. The 0.5 s interval
        // lets the new girl state show before the hairpin game opens.
        if (seq != null) {
            seq.Kill();
        }
        seq = DOTween.Sequence();
        seq.AppendInterval(0.5f);
        seq.AppendCallback(ChangeView_toZcjiemi);
        
       
    }

	public void buttonClick_enterZcJieView(){
        ChangeView_toZcjiemi();
	}

    public void ChangeView_toZcjiemi() {
        PassTwoService.instance.getPearlHairpinGameService().OpenShow(this, false);
        CloseShowReturnBt();
    }

    public void buttonClick_girlHead() {
        setGirlThinkSth();
    }
    public void closeZhuchai() {
        zhuchaiBtObj.SetActive(false);
    }

    public void autoOpenTishi() {
        buttonClick_girlHead();
    }

    private void setGirlThinkSth() {
        // Hints are tried in priority order: isHideZcAndQs, then prop 200 picked up, then zhuchai
        // not yet used. When none holds, no hint appears but the eyes still play.
        if (data.isHideZcAndQs) {
            tishiAnimation_girl.init("得赶快给母亲开门",TishiAnimation_Think.ShowType.Dubai);
        } else if (data.propHadPickupDic[200]) {
            tishiAnimation_girl.init("母亲在敲门吗？必须将信物藏起来,二三三三",TishiAnimation_Think.ShowType.Dubai);
        } else if (!data.isUseZhuchai) {
            tishiAnimation_girl.init(PassTwoService.instance.passTwoAtlas,"facai_3");
        }
        playEyeLook();
    }

    private void playEyeLook () {
        // Exactly two eye animations are indexed, so the array needs at least two entries.
        eyeAnimation_girl[0].play();
        eyeAnimation_girl[1].play();
    }
}
