/*
 * Shows the third scene view, revealing the NPC for the current level and, once every puzzle level
 * is done, a monologue line plus the fourth NPC. Service and data are fetched on first open.
 * Closing re-initializes the second scene so it reflects the current level.
 */
using UnityEngine;

public class Pass15Scene3 : ViewWindowService
{
    Pass15Data data;
    Pass15Service service;

    public GameObject[] npc;

    public TishiAnimation_Think think;


    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.scene2Service.init();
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

        // This loop needs at least four npc entries, one more than the other scenes, because index
        // 3 is used below.
        for (int i = 0; i < 4; i++)
        {
            npc[i].SetActive(false);
        }
        if (data.gameLV >= 0 && data.gameLV < npc.Length)
            npc[data.gameLV].SetActive(true);

        // Levels only go past 2 after the game view solves its third board, so this branch marks
        // the finished state and shows the line as a monologue.
        if(data.gameLV>2)
        {
            think.init("疫情终于结束了。", TishiAnimation_Think.ShowType.Dubai, false);
            npc[3].SetActive(true);

        }
    }

    void Awake()
    {
        // Child 0 and child 1 become the main and return objects; the return object's first three
        // children are wired below.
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
