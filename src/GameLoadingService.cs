/*
 * Shows the opening video while two sprites slide apart. When the video ends or the player skips,
 * it hides the screen and runs the caller's callback.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Video;

public class GameLoadingService : MonoBehaviour
{
    public GameObject mainObj;
    public UISprite heidiSprite;
    public UISprite heidiSprite2;
    public VideoPlayer videoPlayer;

    private float lastTime = -100;
    private bool isPlaying;

    private Action overAction;

    public void openShow(Action action)
    {
        overAction = action;

        isPlaying = false;
        heidiSprite.transform.localPosition = new Vector3(0, -10, 0);
        heidiSprite2.transform.localPosition = new Vector3(0, 10, 0);
        mainObj.SetActive(true);
        videoPlayer.targetCamera = Camera.main;
        videoPlayer.enabled = true;
        videoPlayer.Play();
        lastTime = Time.time;
        isPlaying = true;

        // After a half-second delay, the sprites move from 10 units either side of centre to y 300
        // and -300 over five seconds.
        heidiSprite.transform.DOLocalMoveY(300, 5).SetDelay(.5f).SetEase(Ease.OutCubic);
        heidiSprite2.transform.DOLocalMoveY(-300, 5).SetDelay(.5f).SetEase(Ease.OutCubic);
    }

    public void buttonClick_skip()
    {
        YMMgr.instance.UMEvent("WClickTheOpenAnimationJumpBtn");
        overMove();
    }

    private void Update()
    {
        // Polling starts two seconds after openShow, so the moments before playback begins are not
        // read as the end.
        if (isPlaying && lastTime + 2 < Time.time)
        {
            if (!videoPlayer.isPlaying)
            {
                overMove();
            }
        }
    }

    private void overMove()
    {
        videoPlayer.Stop();
        // Clearing isPlaying stops Update from ending the screen a second time.
        isPlaying = false;
        mainObj.SetActive(false);
        if (overAction != null)
            overAction?.Invoke();
    }
}
