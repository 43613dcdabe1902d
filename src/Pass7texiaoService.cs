/*
 * Scripted cutscene window: OpenPlay opens it and runs a timed DOTween sequence of fading captions
 * over scene1 or scene2. Type 1 ends by closing the window. Any other type ends in the Paomadeng
 * coroutine, which flashes paoma images in scene3, then calls the service's gameOver and closes.
 * CloseShow stops sounds, coroutines, the sequence and the video, so closing early cancels
 * whatever step is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Video;

public class Pass7texiaoService : ViewWindowService
{
    PassSevenData data;
    PassSevenService service;
    public VideoPlayer video;
    public GameObject scene1, scene2, scene3;
    bool isPlaying = false;
    float lastTime = -100;
    System.Action overAction;
    Sequence seq, labelSeq;
    public UILabel label;
    public TweenAlpha tweenAlpha;
    public GameObject[] paoma;
    /// <summary>
    /// Does nothing until OpenInit has cached the service, so a close event arriving before the
    /// first open is ignored.
    /// </summary>
    public override void ChangeView_close()
    {
        if (service != null)
        {
            base.ChangeView_close();
        }

    }

    protected override void OpenInit()
    {
        base.OpenInit();
        if (service == null)
        {
            service = PassSevenService.instance;
            data = service.data;
        }
    }

    public void OpenPlay(int _playType)
    {
        GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_one_didongshanyao,true,1);
        label.gameObject.SetActive(false);
        // Index -1 is out of range in SetTu, so this hides every paoma image.
        SetTu(-1);
        OpenShow(null, false, true);
        scene3.SetActive(false);
        if (_playType == 1)
        {
            scene1.SetActive(true);
            scene2.SetActive(false);
            // Killing the old sequence first keeps a repeated OpenPlay from running two caption
            // timelines at once.
            if (seq != null)
            {
                seq.Kill();
            }
            seq = DOTween.Sequence();
            // Type 1 timeline: caption at 1.5s, 5.5s and 9.5s, then the window closes at 13.5s.
            seq.AppendInterval(1.5f);
            seq.AppendCallback(() =>
            {
                PlayLabel("啊...！");
            });
            seq.AppendInterval(4f);
            seq.AppendCallback(() =>
            {
                PlayLabel("啊...！");
            });
            seq.AppendInterval(4f);
            seq.AppendCallback(() =>
            {
                PlayLabel("啊...!我...我怎么了?");
            });
            seq.AppendInterval(4f);
            seq.AppendCallback(() =>
            {
                ButtonClick_Close();
            });
        }
        else
        {
            scene1.SetActive(false);
            scene2.SetActive(true);
            video.gameObject.SetActive(false);
            if (seq != null)
            {
                seq.Kill();
            }
            seq = DOTween.Sequence();
            // Other types: captions at 1s, 5s and 9s, then at 13s the flashing sequence starts.
            seq.AppendInterval(1f);
            seq.AppendCallback(() =>
            {
                PlayLabel("啊...！痛...！");
            });
            seq.AppendInterval(4f);
            seq.AppendCallback(() =>
            {
                PlayLabel("好痛...！");
            });
            seq.AppendInterval(4f);
            seq.AppendCallback(() =>
            {
                PlayLabel("啊...!我...我想起我是谁了。");
            });
            seq.AppendInterval(4f);
            seq.AppendCallback(() =>
            {
                StartCoroutine(Paomadeng());
            });
        }
    }

    /// <summary>
    /// Alternates image 0 with images 1 and 2 at 0.5s and 0.2s steps, for 4.1s of waits in all,
    /// then reports game over and closes.
    /// </summary>
    IEnumerator Paomadeng()
    {
        scene1.SetActive(false);
        scene2.SetActive(false);
        scene3.SetActive(true);
        SetTu(0);
        yield return new WaitForSeconds(0.5f);
        SetTu(1); 
        yield return new WaitForSeconds(0.2f);
        SetTu(0);
        yield return new WaitForSeconds(0.5f);
        SetTu(2);
        yield return new WaitForSeconds(0.2f);
        SetTu(0);
        yield return new WaitForSeconds(0.5f);
        SetTu(1);  
        yield return new WaitForSeconds(0.2f);
        SetTu(2);
        yield return new WaitForSeconds(0.2f);
        SetTu(0);
        yield return new WaitForSeconds(0.2f);
        SetTu(1); 
        yield return new WaitForSeconds(0.2f);
        SetTu(0);
        yield return new WaitForSeconds(0.2f);
        SetTu(2); 
        yield return new WaitForSeconds(0.2f);
        SetTu(0);
        yield return new WaitForSeconds(1f);
        service.gameOver();
        ButtonClick_Close();
    }

    /// <summary>
    /// Hides all images, then shows only the requested one if the index is valid; any out-of-range
    /// index leaves all hidden.
    /// </summary>
    void SetTu(int _index)
    {
        for (int i = 0; i < paoma.Length; i++)
        {
            if(paoma[i].activeInHierarchy)
            {
                paoma[i].SetActive(false);
            }
        }
        
        if(_index>=0&&_index<paoma.Length)
        {
            paoma[_index].SetActive(true);
        }
    }

    /// <summary>
    /// Caption shows for about 3.5s: it fades in while rising from y -200 to -180 over 1s, holds
    /// 1.5s, then fades out rising to -160 over 1s and hides. That fits inside the 4s gaps between
    /// captions.
    /// </summary>
    void PlayLabel(string str)
    {
        // Uses world position, not local, so the caption's screen place depends on the camera
        // setup.
        label.transform.position = new Vector3(0, -200, 0);
        label.gameObject.SetActive(true);
        label.text = str;
        if (labelSeq != null)
        {
            labelSeq.Kill();
        }
        labelSeq = DOTween.Sequence();
        labelSeq.AppendCallback(() =>
        {
            tweenAlpha.PlayForward();
        }).Append(label.transform.DOMove(new Vector3(0, -180, 0), 1));
        labelSeq.AppendInterval(1.5f);
        labelSeq.AppendCallback(() =>
        {
            tweenAlpha.PlayReverse();
        }).Append(label.transform.DOMove(new Vector3(0, -160, 0), 1));
        labelSeq.AppendCallback(() =>
        {
           label.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Shared end path for the video: stops it, clears the playing flag and runs the stored
    /// callback if one is set.
    /// </summary>
    void overMove()
    {
        video.Stop();
        isPlaying = false;
        overAction?.Invoke();
    }

    public void buttonClick_skip()
    {
        overMove();
    }

    private void Update()
    {
        // The 2s grace after lastTime keeps a video that has not started yet from being treated as
        // finished.
        if (isPlaying && lastTime + 2.0f < Time.time)
        {
            if (video.isPlaying == false)
            {
                overMove();
            }
        }
    }

    public override void CloseShow(bool isReturnRoLastView = true)
    {
        GameSoundManager.instance.stopOtherSound();
        StopAllCoroutines();
        if (seq != null)
        {
            seq.Kill();
        }
        if (overAction != null)
        {
            overAction = null;
        }
        video.Stop();
        isPlaying = false;
        base.CloseShow();
    }

    void Awake()
    {
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;
        transform.GetChild(1).GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));
        overEvent_open = transform.GetChild(1).GetChild(1).GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(ChangeView_open);
        overEvent_close = transform.GetChild(1).GetChild(2).GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close);
    }
}
