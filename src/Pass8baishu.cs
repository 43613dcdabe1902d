/*
 * A window where tapping an object shakes it, and taps are ignored while a shake is running. On
 * the fifth accepted tap, if data.isClickshu isn't set yet, it sets that flag, plays the success
 * sound and a show, then slides prop802 down to y -340. Opening resets the counter and the prop
 * position. Closing asks the service to reset scene 2 before the base close.
 */
using UnityEngine;
using DG.Tweening;

public class Pass8baishu:ViewWindowService  
{
    PassEightData data;
    PassEightService service;
    int clickTime;
    bool canClick;
    Tweener t1;
    public GameObject prop802;
    public Transform shu;
    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.init_Scene2();
        }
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
        // Kills a drop tween left from an earlier opening, so it can't move the prop after the
        // position reset below.
        if (t1!=null)
        {
            t1.Kill();
        }
        canClick = true;
        clickTime = 0;
        prop802.transform.localPosition = new Vector3(76,322,0);
    }
    public void Click_shu()
    {
        if (canClick)
        {
            clickTime++;
            canClick = false;
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_chantu);
            shu.DOShakePosition(0.5f,new Vector3(10,10,0),30, 90, false, true).OnComplete(delegate
            {
                canClick = true;
            });
            // clickTime keeps counting past 5, but the saved flag makes the reward run only once.
            if (clickTime>=5&&!data.isClickshu)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
                data.isClickshu = true;
                service.zCService.PlayShow(null, delegate {
                    t1 = prop802.transform.DOLocalMoveY(-340, 1).SetEase(Ease.OutCubic);
                },false);
            }
        }
    }
}
