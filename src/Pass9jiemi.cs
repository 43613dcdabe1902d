/*
 * Runs a grid puzzle of on/off items. A click on each Pass9jiemiItem reaches Click, which toggles
 * that id in curList, and CheckOver solves the puzzle once exactly 28 ids are selected and every
 * id in arr is among them. The JumpGameDely character is reset on every open and plays its
 * entrance during the guide run or while the puzzle is unsolved; Click_jump lets that character
 * solve it directly. Solving sets data.iszhenfa, disables the items and plays ZCservices shows
 * whose end closes the window. On close the zhenfa service is re-initialised, and
 * service.changeTween runs once the puzzle is solved.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pass9jiemi : ViewWindowService
{
    #region  初始化跳跳

    private void InitJump()
    {
        jump.LivingBreak(); //清除跳跳_播放死亡逻辑第一部分
        jump.Bron(); //产生跳跳_播放死亡第二部分

        // The guide entrance runs until its callback sets IsHrdTGBT, so later opens go on to the
        // iszhenfa check.
        if (!data.IsHrdTGBT)//引导流程
        {
            jump.PlayShow(() => { data.IsHrdTGBT = true; });
        }
        else if (!data.iszhenfa)//阵法未完成时跳跳进场
        {
            // Once the puzzle is solved, the character is reset but plays no entrance.
            jump.PlayShow();
        }

    }

    #endregion

    Pass9Data data;
    Pass9Service service;
    public JumpGameDely jump;
    public Pass9jiemiItem[] items;
    /// <summary>
    /// The 28 item ids that must be selected. CheckOver tests only membership, so their order does
    /// not matter.
    /// </summary>
    public int[] arr;
    /// <summary>
    /// Ids currently toggled on. Click removes an id it already holds, so each id is added at most
    /// once.
    /// </summary>
    List<int> curList = new List<int>();
    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.zhenfaService.init();
        }
        base.ChangeView_close();
        // data is still null if the window closes before its first open. This check runs after the
        // base close.
        if (data != null && data.iszhenfa)
        {
            service.changeTween();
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
        // Hides the zhenfa effect while this window is open.
        service.zhenfaService.texiao.SetActive(false);
        init();
        InitJump();
    }

    public void Click_jump()
    {
        jump.OverPlayshow();
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        service.ZCservices.PlayShow(() => { init(); });
        data.iszhenfa = true;
        initBT(false);
        service.ZCservices.PlayShow(null, () => { ButtonClick_Close(); });
    }

    public void init()
    {
        service.ZCservices.Init();
        curList.Clear();
        initItem(false);
        initBT(true);
    }

    void initItem(bool active)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].init(active);
            // Ids come from array position on each init, so items[i].id equals i, which Click
            // relies on to index items.
            items[i].id = i;
        }
    }

    void initBT(bool _enabled)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].button.enabled = _enabled;
        }
    }

    public void Click(int id)
    {
        if (curList.Contains(id))
        {
            items[id].init(false);
            curList.Remove(id);
        }
        else
        {
            items[id].init(true);
            curList.Add(id);
        }
        CheckOver();
    }

    void CheckOver()
    {
        // The count must be exactly 28 before any id is checked. For example, 28 picks that
        // include one wrong id fail at the arr entry left out.
        if (curList.Count == 28)
        {
            for (int i = 0; i < 28; i++)
            {
                if (!curList.Contains(arr[i]))
                {
                    return;
                }
                else
                {
                    // Getting to i == 27 without returning means all 28 arr ids were found.
                    if (i == 27)
                    {
                        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
                        service.ZCservices.PlayShow(() => { init(); });
                        data.iszhenfa = true;
                        initBT(false);
                        service.ZCservices.PlayShow(null, () => { ButtonClick_Close(); });
                    }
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
