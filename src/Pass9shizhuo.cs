/*
 * Runs an order puzzle over four buttons. Each Click stores the clicked item's number in the next
 * ThID slot and hides that button, and the fourth click triggers ChenckOver against the target
 * 0,1,0,2. A mismatch shows every button again for a new try. A match sets data.istaohua, and init
 * then hides the buttons and tu902 and shows prop902.
 */
using UnityEngine;

public class Pass9shizhuo : ViewWindowService
{
    /// <summary>
    /// Picks made so far, with 5 marking an empty slot. init refills them on each unsolved open.
    /// </summary>
    int[] ThID = new int[] { 5, 5, 5, 5 };
    /// <summary>
    /// Target order: the first and third picks must both have id 0.
    /// </summary>
    int[] arr = new int[] { 0, 1, 0, 2 };
    Pass9Data data;
    Pass9Service service;
    public GameObject prop902;
    public GameObject tu902;
    public GameObject[] bt;
    /// <summary>
    /// Next ThID slot to fill, from 0 to 3.
    /// </summary>
    int index;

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
            service = Pass9Service.instance;
            data = service.data;
        }
        init();
    }

    void init()
    {
        if (data.istaohua)
        {
            tu902.SetActive(false);
            prop902.SetActive(true);
            SetBT(false);
        }
        else
        {
            index = 0;
            tu902.SetActive(true);
            prop902.SetActive(false);
            SetBT(true);
            for (int i = 0; i < ThID.Length; i++)
            {
                ThID[i] = 5;
            }
        }
    }

    void SetBT(bool active)
    {
        for (int i = 0; i < bt.Length; i++)
        {
            bt[i].SetActive(active);
        }
    }

    public void Click(int i,GameObject g)
    {
        // The first three picks advance index. The fourth fills slot 3, resets index to 0 and
        // checks.
        if (index < 3)
        {
            ThID[index] = i;
            index++;
            g.SetActive(false);
        }
        else
        {
            ThID[index] = i;
            g.SetActive(false);
            index = 0;
            ChenckOver();
        }
    }
    void ChenckOver()
    {
        // For example, picks 0,1,2,0 fail at i = 2, so all buttons reappear and the next attempt
        // overwrites ThID from slot 0.
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] != ThID[i])
            {
                SetBT(true);
                return;
            }
            else
            {
            if (i == 3)
                {
                    data.istaohua = true;
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
                    init();
                }
            }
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
