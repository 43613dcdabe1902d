/*
 * A popup that plays a page-flip sound on opening and on closing. Awake wires it up from the child
 * order: child 0 is the main object and child 1 the return object. Under child 1, child 0 holds
 * the close button, child 1 the open-finished event and child 2 the close-finished event.
 */
using UnityEngine;

public class Pass16tishi : ViewWindowService
{
    private Pass16Data data;
    private Pass16Service service;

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
            service = Pass16Service.instance;
            data = service.data;
        }
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu, false, 1f);
    }

    public override void ButtonClick_Close()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu, false, 1f);
        base.ButtonClick_Close();
    }
    private void Awake()
    {
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;
        // Relies on the hierarchy order, so reordering these children breaks the wiring.
        transform.GetChild(1).GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));
        overEvent_open = transform.GetChild(1).GetChild(1).GetComponent<OverEventService>();
        // The finish events call ChangeView_open and ChangeView_close, so those run only after
        // their animations.
        overEvent_open.overEvent.AddListener(ChangeView_open);
        overEvent_close = transform.GetChild(1).GetChild(2).GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close);
    }
}
