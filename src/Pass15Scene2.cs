/*
 * Shows the second scene view with the same level-driven NPC display as the first, and its entry
 * methods open the hint window with hint types 1 and 3. Service and data are fetched on first
 * open. Closing re-initializes the first scene so its NPC matches any level change made while this
 * view was up.
 */
using UnityEngine;

public class Pass15Scene2 : ViewWindowService
{

    Pass15Data data;
    Pass15Service service;

    public GameObject[] npc;


    public override void ChangeView_close()
    {
        // Part of a chain where each view refreshes the one beneath it on close: game to scene 3,
        // scene 3 to scene 2, scene 2 to scene 1.
        if (service != null)
        {
            service.scene1Service.init();
        }

        base.ChangeView_close();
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

    public void init()
    {

        // Needs at least three npc entries; only the entry at index gameLV is shown, and none if
        // the level is out of range.
        for (int i = 0; i < 3; i++)
        {
            npc[i].SetActive(false);
        }
        if (data.gameLV >= 0 && data.gameLV < npc.Length)
            npc[data.gameLV].SetActive(true);
    }


    public void Enter1()
    {
        service.tishiService.type = 1;
        service.tishiService.OpenShow(null, false, true);
    }
    public void Enter3()
    {
        service.tishiService.type = 3;
        service.tishiService.OpenShow(null, false, true);
    }

    /// <summary>
    /// Same hierarchy contract as the other views: child 1 holds the close button, then the open
    /// and close event triggers.
    /// </summary>
    void Awake()
    {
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
