/*
 * Shows a one-step scene whose state is the shared flag data.use903. Opening reads the flag and
 * shows either use903 or tu. Z_Use903 sets the flag, plays a digging sound and a short tween of
 * chanzi, and then redraws the view through init. The service and data are fetched from
 * Pass9Service.instance on first open, so data is only set once OpenInit has run. Closing asks the
 * service to reset this scene through init_guanmu.
 */
using UnityEngine;
using DG.Tweening;

public class Pass9guanmu : ViewWindowService
{
    Pass9Data data;
    Pass9Service service;
    public GameObject use903;
    public GameObject tu;
    public GameObject chanzi;
    /// <summary>
    /// Holds the running Z_Use903 sequence so that a repeated call can kill it before building a
    /// new one.
    /// </summary>
    Sequence seq;
    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.init_guanmu();
        }
        base.ChangeView_close();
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
        // chanzi is shown only while the sequence plays. The sequence's OnComplete calls init,
        // which hides it again here.
        chanzi.SetActive(false);
        if (data.use903)
        {
            use903.SetActive(false);
            tu.SetActive(true);
        }
        else
        {
            use903.SetActive(true);
            tu.SetActive(false);
        }
    }

    public void Z_Use903()
    {
        data.use903 = true;
        // Resets the start pose so every play begins from the same place. The tween then moves to
        // (-131.6, -95.5) over 0.3s and rotates to -42 over another 0.3s.
        chanzi.transform.localPosition = new Vector3(-96.3f, -58.7f, 0f);
        chanzi.transform.eulerAngles = new Vector3(0f,0f,-13f);
        if (seq != null)
        {
            seq.Kill();
        }
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_chantu);
        seq = DOTween.Sequence();
        seq.AppendCallback(()=> {
            chanzi.SetActive(true);
        });
        seq.Append(chanzi.transform.DOLocalMove(new Vector3(-131.6f, -95.5f, 0f), 0.3f));
        seq.Append(chanzi.transform.DOLocalRotate(new Vector3(0f, 0f, -42f), 0.3f));
        // At 0.4s the rotation step is running, so tu appears before the 0.6s sequence ends.
        seq.InsertCallback(0.4f, ()=> {
            tu.SetActive(true);
        });
        seq.OnComplete(init);
    }

    private void Awake()
    {
        // Child 0 is the main view and child 1 the return area. Children 0, 1 and 2 of the return
        // area must be the close button, the open trigger and the close trigger.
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
