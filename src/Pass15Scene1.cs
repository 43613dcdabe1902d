/*
 * Shows the first scene view, where the NPC object matching the current game level is made visible
 * and two entry methods open the hint window with hint types 0 and 2. The shared service and its
 * data are fetched on first open and reused afterwards. Closing asks the service to refresh its
 * NPCs before the base close runs.
 */
using UnityEngine;

public class Pass15Scene1 : ViewWindowService
{
    Pass15Data data;
    Pass15Service service;

    public GameObject[] npc;


    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.init_NPC();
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

    public  void init()
    {

        // Assumes npc holds at least three entries; a level outside 0..npc.Length-1 leaves every
        // NPC hidden, e.g. level 3 with three NPCs shows none.
        for (int i = 0; i < 3; i++)
        {
            npc[i].SetActive(false);
        }
        if (data.gameLV >= 0 && data.gameLV < npc.Length)
            npc[data.gameLV].SetActive(true);
    }

    public void Enter0()
    {
        
        // Set before OpenShow so the value is in place when the hint window initializes and picks
        // which btObj entry to show.
        service.tishiService.type = 0;
        service.tishiService.OpenShow(null, false, true);
    }
    public void Enter2()
    {
        
        service.tishiService.type = 2;
        service.tishiService.OpenShow(null, false, true);
    }

    /// <summary>
    /// Binds to a fixed hierarchy: child 0 is the main object and child 1 the return object, whose
    /// children 0, 1 and 2 are the close button and the open and close OverEventService triggers.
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
