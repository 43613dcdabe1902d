/*
 * Runs a swap puzzle over three chong sprites. arr records which sprite number each slot shows.
 * Click picks one slot, and a second click on another slot swaps their entries, after which Check
 * compares them with the target 0,2,1. Solving sets data.isshuye, and init then redraws the solved
 * layout, disables the buttons and swaps which of prop905 and tu905 is visible. The sprite names
 * of zhiwuNomal and zhiwuWindow also follow that flag.
 */
using UnityEngine;

public class Pass9guanmu2 : ViewWindowService
{
    Pass9Data data;
    Pass9Service service;
    public UISprite[] chong;
    public UIButton[] bt;
    public GameObject prop905;
    public GameObject tu905;
    public UIButton zhiwuWindow;
    public UISprite zhiwuNomal;
    /// <summary>
    /// Index of the currently picked slot, or -1 when no slot is picked.
    /// </summary>
    int select;
    /// <summary>
    /// arr[i] is the sprite number for slot i. SetChong renders slot i as "chong" + arr[i].
    /// </summary>
    int[] arr;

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
        if (data.isshuye)
        {
            zhiwuNomal.spriteName = "zhiwu02";
            zhiwuWindow.normalSprite = "zhiwu2";
            arr = new int[] { 0, 2, 1 };
            SetChong();
            SetBT(false);
            prop905.SetActive(true);
            tu905.SetActive(false);
        }
        else
        {
            zhiwuNomal.spriteName = "zhiwu01";
            zhiwuWindow.normalSprite = "zhiwu1";
            select = -1;
            // The unsolved start is 2,1,0. Reaching 0,2,1 takes two swaps, for example slots 0 and
            // 2 (giving 0,1,2) and then slots 1 and 2.
            arr = new int[] { 2, 1, 0 };
            SetChong();
            SetBT(true);
            prop905.SetActive(false);
            tu905.SetActive(true);
        }
    }

    public void Click(int i)
    {
        if (select == -1)
        {
            select = i;
            // The first pick is marked by scaling it to 1.1. Clicking the same slot again
            // deselects it and restores its scale.
            chong[i].transform.localScale = Vector3.one * 1.1f;
        }
        else if (select == i)
        {
            select = -1;
            chong[i].transform.localScale = Vector3.one;
        }
        else
        {
            int a = arr[i];
            arr[i] = arr[select];
            arr[select] = a;
            select = -1;
            // SetChong resets every scale to one, which also clears the enlarged pick after a
            // swap.
            SetChong();
            Check();
        }
    }

    void Check()
    {
        // All three slots must match 0,2,1. Any mismatch returns early and leaves the puzzle open.
        if (arr[0] != 0)
        {
            return;
        }
        if (arr[1] != 2)
        {
            return;
        }
        if(arr[2]!=1)
        {
            return;
        }
        data.isshuye = true;
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        init();
    }

    void SetChong()
    {
        for (int i = 0; i < chong.Length; i++)
        {
            chong[i].spriteName = "chong" + arr[i];
            chong[i].transform.localScale = Vector3.one;
        }
    }

    void SetBT(bool _enabled)
    {
        for (int i = 0; i < bt.Length; i++)
        {
            bt[i].enabled = _enabled;
        }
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
