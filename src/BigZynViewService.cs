/*
 * Shows a two-state view. Opening it reads the shared PassTwoData, shows the first state and sets
 * up the prop button from the pickup dictionary. A click switches to the second state, plays both
 * eye animations and starts a coroutine that switches back after showTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigZynViewService : ViewWindowService {

    public GameObject stateObj1;
    public GameObject stateObj2;
    public EyeAniamtionService[] eyeAnimation_girl;
    public PropButtonService propKeyBtService;

    [SerializeField] float showTime = 4f;

    PassTwoData data;

    protected override void OpenInit() {
        base.OpenInit();
        data = PassTwoService.instance.data;
        showState(false);
        
        propKeyBtService.init(data.propHadPickupDic[propKeyBtService.propId]);
    }

    public void buttonClick_zyn() {
        showState(true);
        playEyeLook();
        // Each click starts its own coroutine, so every pending timer reverts the state when its
        // own delay ends.
        StartCoroutine(daojishi(showTime));
    }

    IEnumerator daojishi(float _delayTime) {
        yield return new WaitForSeconds(_delayTime);
        showState(false);
    }

    void playEyeLook() {
        eyeAnimation_girl[0].play();
        eyeAnimation_girl[1].play();
    }
    
    void showState(bool _isTaishou) {
        stateObj1.SetActive(!_isTaishou);
        stateObj2.SetActive(_isTaishou);
    }


}
