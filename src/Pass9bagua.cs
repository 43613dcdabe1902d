/*
 * Runs a popup puzzle in which clicking a tile toggles its highlight. Exactly tiles 0, 3 and 6
 * must be selected. That marks the bagua step solved in the shared data, plays a success sound and
 * closes through a transition. Awake wires the close button and the end-of-animation events.
 * OpenInit fetches the service singleton the first time, then clears the selection. Closing asks
 * the service to re-initialise its taoshu view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Pass9bagua : ViewWindowService
{
    private Pass9Data data;

    private Pass9Service service;

    public GameObject[] tu;


    /// <summary>
    /// Indices of the tiles currently highlighted, each present at most once. The same index
    /// selects the matching object in tu.
    /// </summary>
    private List<int> curList = new List<int>();

    /// <summary>
    /// service is still null if the window was never opened, so the re-initialisation is skipped in
    /// that case.
    /// </summary>
    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.Init_taoshu();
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

        // Every opening starts from an empty selection with all tiles hidden, so partial picks are
        // not kept between openings.
        init();
    }

    private void init()
    {
        service.ZCservices.Init();
        curList.Clear();
        for (int i = 0; i < tu.Length; i++)
        {
            tu[i].SetActive(false);
        }
    }

    /// <summary>
    /// Toggles tile i and then tests for the solution. i must be a valid index into tu, or the call
    /// throws.
    /// </summary>
    public void Z_Click(int i)
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_mutoubutton, true);
        if (curList.Contains(i))
        {
            tu[i].SetActive(false);
            curList.Remove(i);
        }
        else
        {
            tu[i].SetActive(true);
            curList.Add(i);
        }

        CheckOver();
    }

    /// <summary>
    /// Order of selection does not matter, but the count check rejects any extra tile. For example,
    /// picking 6, 0, 3 solves it, while 0, 3, 6, 1 does not until tile 1 is toggled off again.
    /// </summary>
    private void CheckOver()
    {
        if (curList.Count != 3) return;
        if (!curList.Contains(0)) return;
        if (!curList.Contains(3)) return;
        if (!curList.Contains(6)) return;
        data.isbagua = true;
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, true);
        service.ZCservices.PlayShow(null, ButtonClick_Close, false);
    }

    // Use this for initialization
    void Awake()
    {
        //获得两个显示物体
        mainObj = transform.GetChild(0).gameObject; //显示内容
        returnObj = transform.GetChild(1).gameObject; //显示关闭按钮

        //添加按钮点击事件
        returnObj.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));
        //动画激活事件
        overEvent_open = returnObj.transform.GetChild(1).GetComponent<OverEventService>();
        // ChangeView_open runs when the opening animation reports it has finished.
        // ChangeView_close runs when the closing animation finishes.
        overEvent_open.overEvent.AddListener(ChangeView_open);

        //动画关闭事件
        overEvent_close = returnObj.transform.GetChild(2).GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close); //父类的关闭回调方法
    }
}
