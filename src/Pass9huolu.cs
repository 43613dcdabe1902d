/*
 * Lights a fire driven by data.use907. While the flag is unset, the TweenScale targets sit at
 * scale zero and use907 is shown. Use907 sets the flag, shows tu907 for 0.2s, then shows prop900,
 * replays each TweenScale from its start and starts a looping burning sound. On a later open, init
 * restores that same end state without animation and restarts the loop. The close button stops the
 * loop before the base close.
 */
using UnityEngine;
using DG.Tweening;

public class Pass9huolu : ViewWindowService
{
    Pass9Data data;
    Pass9Service service;
    public TweenScale[] tweenScale;
    public GameObject prop900;
    public GameObject use907;
    public GameObject tu907;
    /// <summary>
    /// Holds the running Use907 sequence so a repeated call kills it before building a new one.
    /// </summary>
    Sequence seq;
    public override void ChangeView_close()
    {
        // Closing does nothing until OpenInit has set service.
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
            service = Pass9Service.instance;
            data = service.data;
        }
        init();
    }

    void init()
    {
        // tu907 is visible only during the Use907 sequence.
        tu907.SetActive(false);
        if (data.use907)
        {
            prop900.SetActive(true);
            use907.SetActive(false);
            for (int i = 0; i < tweenScale.Length; i++)
            {
                // Once lit, the flames are set straight to full scale instead of being replayed.
                tweenScale[i].transform.localScale = Vector3.one;
            }
            GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_yx_fireBurning);
        }
        else
        {
            prop900.SetActive(false);
            use907.SetActive(true);
            for (int i = 0; i < tweenScale.Length; i++)
            {
                tweenScale[i].transform.localScale = Vector3.zero;
            }
        }
    }

    public void Use907()
    {
        // Plays the ignition sound before the flag changes and the sequence starts.
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_fireUp, false, 1f);
        data.use907 = true;
        if (seq != null)
        {
            seq.Kill();
        }
        seq = DOTween.Sequence();
        seq.AppendCallback(() =>
        {
            tu907.SetActive(true);
        });
        // Keeps tu907 visible for 0.2s before the flames start growing.
        seq.AppendInterval(0.2f);
        seq.AppendCallback(() =>
        {
            tu907.SetActive(false);
            prop900.SetActive(true);
            for (int i = 0; i < tweenScale.Length; i++)
            {
                // ResetToBeginning makes each flame grow from its start value even if its tween
                // has already run.
                tweenScale[i].ResetToBeginning();
                tweenScale[i].PlayForward();
            }
            GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_yx_fireBurning);
        });
    }

    public override void ButtonClick_Close()
    {
        // Stops the looping burning sound by its clip name, as started in init and Use907, before
        // the base close.
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_yx_fireBurning.name);
        base.ButtonClick_Close();
    }

    private void Awake()
    {
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;
        transform.GetChild(1).GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            ButtonClick_Close();
        }));
        overEvent_open = transform.GetChild(1).GetChild(1).GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(() =>
        {
            ChangeView_open();
        });
        overEvent_close = transform.GetChild(1).GetChild(2).GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(() =>
        {
            ChangeView_close();
        });
    }

}
