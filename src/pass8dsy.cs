/*
 * A window with a xing object that tweens open or closed through scale and position, and a yan
 * object that flashes. While tweenPlay is set, Update adds frame time to interval. Once interval
 * reaches 3 seconds, it clears the flag and starts a coroutine that shows yan for 0.1 s, resets
 * the timer and re-arms it. Closing stops the coroutine and the timer.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class pass8dsy:ViewWindowService  
{
    PassEightData data;
    PassEightService service;
    public GameObject xing;
    public GameObject yan;

    bool tweenPlay;
    float interval;
    public override void ChangeView_close()
    {
        StopAllCoroutines();
        tweenPlay = false;
        base.ChangeView_close();
    }
    protected override void OpenInit()
    {
        base.OpenInit();
        service = PassEightService.instance;
        data = service.data;
        init();
    }
    void init()
    {
        xing.transform.localScale = Vector3.zero;
        // This is the same point Click_xing_Close tweens back to, so xing starts collapsed where
        // it closes.
        xing.transform.localPosition = new Vector3(66,-69,0);
        yan.SetActive(false);
        // init doesn't reset interval, so after reopening, the first flash uses whatever time was
        // already built up.
        tweenPlay = true;
    }
    public void Click_xing_Open()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_book);
        xing.transform.DOScale(1, 0.5f);
        xing.transform.DOLocalMove(Vector3.zero, 0.5f);
    }
    public void Click_xing_Close()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_book);
        xing.transform.DOScale(0, 0.5f);
        xing.transform.DOLocalMove(new Vector3(66,-69,0), 0.5f);
    }
    private void Update()
    {
        if (tweenPlay)
        {
            interval += Time.deltaTime;
            if (interval >= 3)
            {
                tweenPlay = false;
                StartCoroutine(Zhayan());
            }
        }
    }
    IEnumerator Zhayan()
    {
        yan.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        // The timer resets only after the flash, so each cycle is 3 seconds of waiting plus the
        // 0.1 s flash.
        interval = 0;
        tweenPlay = true;
        yan.SetActive(false);
    }
}
