/*
 * Plays the logo video. Once the video has stopped, it hides the player object and runs the
 * callback passed to OpenShow.
 */
using System;
using UnityEngine;
using UnityEngine.Video;

public class LogoVido : MonoBehaviour
{
    public VideoPlayer videoPlayer;
    private float lastTime = -100;
    private Action action;
    private bool isPlaying = false;

    public void OpenShow(Action _action)
    {
        isPlaying = false;
        videoPlayer.targetCamera = Camera.main;
        videoPlayer.enabled = true;
        videoPlayer.Play();
        isPlaying = true;
        lastTime = Time.time;
        action = _action;

    }

    private void Update()
    {
        // Polling begins two seconds after the start, so the time before playback isn't taken as
        // the end. Clearing isPlaying makes the callback run only once per OpenShow.
        if (isPlaying && lastTime + 2 < Time.time)
        {
            if (!videoPlayer.isPlaying)
            {
                videoPlayer.Stop();
                isPlaying = false;
                videoPlayer.gameObject.SetActive(false);
                action?.Invoke();
            }
        }
    }
}
