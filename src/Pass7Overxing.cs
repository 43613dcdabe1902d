/*
 * Window that plays a book sound on opening and on the close button, and runs the level-seven
 * service's OverSeq before the base close logic finishes closing it.
 */
using UnityEngine;

public class Pass7Overxing : ViewWindowService
{
    public override void ChangeView_close()
    {
        PassSevenService.instance.OverSeq();
        base.ChangeView_close();
    }

    void Awake()
    {
        // Awake depends on a fixed child layout: child 0 is the main content, and child 1 holds
        // the close button plus two OverEventService sources whose events drive the open and close
        // view changes.
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;
        transform.GetChild(1).GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));
        overEvent_open = transform.GetChild(1).GetChild(1).GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(ChangeView_open);
        overEvent_close = transform.GetChild(1).GetChild(2).GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close);
    }

    protected override void OpenInit()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_book, false, 1);
        base.OpenInit();
    }

    public override void ButtonClick_Close()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_book, false, 1);
        base.ButtonClick_Close();
    }
}
