/*
 * Runs a three-round pairing puzzle: each round shows four sprites, and the player must select the
 * two slots listed for that round in correct. A right pair disables the buttons, plays the
 * transition, and after one second either loads the next round or, after the last one, sets isJiao
 * and closes. Progress lives in data.jiaoLV, so reopening resumes at the saved round.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Pass16jiao : ViewWindowService
{
    /// <summary>
    /// Every row is 0 to 3, so each item id equals its slot index, which Click uses to index
    /// sprites and kuang.
    /// </summary>
    int[,] btArr = new int[,]
    {
        {0,1,2,3},
        {0,1,2,3},
        {0,1,2,3}
    };
    /// <summary>
    /// Per round, the xieStr index shown in each slot; e.g. round 0 shows xieStr[2], xieStr[1],
    /// xieStr[3], xieStr[0].
    /// </summary>
    int[,] xieArr = new int[,]
    {
        {2,1,3,0},
        {1,0,2,3},
        {0,3,1,2}
    };
    /// <summary>
    /// Per round, the two slot indices to select, in either order; e.g. round 1 needs slots 1 and
    /// 2.
    /// </summary>
    int[,] correct = new int[,]
    {
        {0,3},
        {2,1},
        {3,0}
    };
    Pass16Data data;
    Pass16NPC service;
    public Pass16JiaoItem[] item;
    public UISprite[] sprites;
    public string[] xieStr;
    public Transform kuang;
    List<int> select;
    private Sequence timeSeq;
    /// <summary>
    /// The NPC service is re-initialised before the base close runs.
    /// </summary>
    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.init();
        }
        base.ChangeView_close();
    }
    protected override void OpenInit()
    {
        base.OpenInit();
        if (service == null)
        {
            service = Pass16Service.instance.npcService;
            data = Pass16Service.instance.data;
        }
        // At jiaoLV 3 all rounds are done, so no round is loaded.
        if (data.jiaoLV <= 2)
        {
            SetLV(data.jiaoLV);
        }
    }
    void SetLV(int _LV)
    {
        SetBt(true);
        select = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            item[i].id = btArr[_LV, i];
            sprites[i].spriteName = xieStr[xieArr[_LV, i]];
            sprites[i].transform.localScale = Vector3.one;
            kuang.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// With two slots selected, a click can only deselect one of them, so a wrong pair stays shown
    /// until the player removes a slot.
    /// </summary>
    public void Click(int i)
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
        if (select.Count >= 2)
        {
            if (select.Contains(i))
            {
                select.Remove(i);
                sprites[i].transform.localScale = Vector3.one;
                kuang.GetChild(i).gameObject.SetActive(false);
            }
            return;
        }
        if (select.Contains(i))
        {
            select.Remove(i);
            sprites[i].transform.localScale = Vector3.one;
            kuang.GetChild(i).gameObject.SetActive(false);
        }
        else
        {
            select.Add(i);
            sprites[i].transform.localScale = Vector3.one*1.2f;
            kuang.GetChild(i).gameObject.SetActive(true);
            if(select.Count == 2)
            {
                CheckOver();
            }
        }
    }
    void CheckOver()
    {
        // Rounds 0 and 1 advance jiaoLV and reload after one second; round 2 raises jiaoLV to 3,
        // sets isJiao and closes after one second.
        if(select.Contains(correct[data.jiaoLV,0]) && select.Contains(correct[data.jiaoLV,1]))
        {
            SetBt(false);
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
            Pass16Service.instance.zCService.PlayShow(null, delegate {
                if(data.jiaoLV == 2)
                {
                    data.jiaoLV++;
                    data.isJiao = true;
                    if (timeSeq != null)
                    {
                        timeSeq.Kill();
                    }
                    timeSeq = DOTween.Sequence();
                    timeSeq.AppendInterval(1);
                    timeSeq.AppendCallback(delegate
                    {
                        ButtonClick_Close();
                    });
                    return;
                }
                data.jiaoLV++;
                if (timeSeq != null)
                {
                    timeSeq.Kill();
                }
                timeSeq = DOTween.Sequence();
                timeSeq.AppendInterval(1);
                timeSeq.AppendCallback(delegate
                {
                    SetLV(data.jiaoLV);
                });
            });
        }
    }
    void SetBt(bool _enabled)
    {
        for(int i = 0; i < item.Length; i++)
        {
            item[i].button.enabled = _enabled;
        }
    }
    /// <summary>
    /// The window expects a fixed child layout: child 0 is the main object, and child 1 holds the
    /// close button, the open-event object and the close-event object in that order.
    /// </summary>
    void Awake()
    {
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;
        returnObj.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));
        overEvent_open = returnObj.transform.GetChild(1).GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(ChangeView_open);
        overEvent_close = returnObj.transform.GetChild(2).GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close);
    }
}
