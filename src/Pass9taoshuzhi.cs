/*
 * A window with no puzzle state. Awake wires the close button and the two OverEventService
 * triggers by fixed child positions. The Pass9 service and data are fetched on first open, and
 * init has no body.
 */
using UnityEngine;

public class Pass9taoshuzhi : ViewWindowService
{
    Pass9Data data;
    Pass9Service service;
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

    }

    private void Awake()
    {
        // Child 0 is the main view and child 1 the return area. The return area's children 0, 1
        // and 2 must be the close button, the open trigger and the close trigger.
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
