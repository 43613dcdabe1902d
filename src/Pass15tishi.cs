/*
 * Shows a hint popup in which only the btObj entry chosen by type is visible. Callers set type
 * before opening it. A page sound plays when it opens and when its close button is pressed.
 * Service and data are fetched on first open.
 */
using UnityEngine;

public class Pass15tishi : ViewWindowService
{
    Pass15Data data;
    Pass15Service service;

    public int type;
    public GameObject[] btObj;

    public override void ChangeView_close()
    {
        // service is assigned only in OpenInit, so a close event arriving before the first open
        // does nothing; after that, closing proceeds normally.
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
            service = Pass15Service.instance;
            data = service.data;
        }

        init();
    }

    void init()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu, false, 1);
        // Every entry is hidden first so that exactly one shows; type must be a valid btObj index.
        for (int i = 0; i < btObj.Length; i++)
        {
            btObj[i].SetActive(false);
        }

        btObj[type].SetActive(true);
    }

    public override void ButtonClick_Close()
    {
        // Plays the same sound as opening, then closes normally.
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu, false, 1);
        base.ButtonClick_Close();
    }

    void Awake()
    {
        // The return object's first child closes the popup, and its next two children carry the
        // open and close triggers.
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;

        transform.GetChild(1).GetChild(0).
            GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));

        overEvent_open = transform.GetChild(1).GetChild(1)
            .GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(ChangeView_open);

        overEvent_close = transform.GetChild(1).GetChild(2)
            .GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close);
    }
}
