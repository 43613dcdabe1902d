/*
 * Drives a window in which one of three handkerchief props is handed over. When the prop-use
 * button reports a prop, the matching flag on the shared PassSevenData is set and a DOTween
 * sequence plays: the prop sprite fades in, then a hand reaches out, takes the prop and returns.
 * OpenInit fetches the PassSevenService singleton and its data once, and init rebuilds every
 * visible object from those flags, so reopening the window shows earlier progress. SetNpc, SetHand
 * and SetProp each show at most one object from their array. Clicking guhe records that click,
 * calls the service's Duihua and closes the window.
 */
using DG.Tweening;
using UnityEngine;

public class BigWindowService_Zyn : ViewWindowService
{

    /// <summary>
    /// Cached together with data on the first open; later opens reuse both.
    /// </summary>
    PassSevenService service;
    PassSevenData data;
    public GameObject useprop;
    public GameObject prop704705;
    public GameObject prop706;
    public GameObject guhe;
    /// <summary>
    /// Looked up from useprop the first time a prop is reported as used.
    /// </summary>
    PropUseButtonService use;

    /// <summary>
    /// Holds the running hand-over animation. It is killed before a new one starts and on
    /// reinitialisation, so two sequences never move the same transforms.
    /// </summary>
    Sequence seq;
    public UISprite tu;
    public TweenAlpha alpha;

    public GameObject[] npc;
    public Transform handTrans;
    public Transform propTrans;
    public GameObject[] handState;
    public GameObject[] propstate;

    public TishiAnimation_Think think;

    protected override void OpenInit()
    {
        base.OpenInit();
        if (service == null)
        {
            service = PassSevenService.instance;
            data = service.data;
        }

        init();
    }

    private void init()
    {
        think.closeTishi(false);
        // Stops a hand-over left mid-way when the window was last closed. Without this, its
        // callbacks would toggle objects after the reset below.
        if (seq != null)
        {
            seq.Kill();
        }

        SetNpc(0);
        SetHand(-1);
        SetProp(-1);


        // The use button stays available until prop 703 has been used. For example, with use700
        // true and use703 false, the button and prop704705 are shown and guhe is hidden.
        useprop.SetActive(!data.use703);
        prop704705.SetActive(data.use700);
        prop706.SetActive(data.use701);

        guhe.SetActive(data.use703);

        // Once guhe has been clicked, it stays hidden even though use703 is true.
        if (data.isClickGuhe)
        {
            guhe.SetActive(false);
        }

        tu.gameObject.SetActive(false);
    }


    /// <summary>
    /// The three ids 700, 701 and 703 each set their own flag and play animation state 0, 1 or 2.
    /// Any other id does nothing.
    /// </summary>
    public void UseProp_true()
    {
        if (use == null)
        {
            use = useprop.GetComponent<PropUseButtonService>();
        }

        switch (use.curUsePropId)
        {
            case PassSevenDictoryTable.Prop_redHandkerchief:
                data.use700 = true;
                PlayAnima(0);
                break;

            case PassSevenDictoryTable.Prop_purpleHandkerchief:
                data.use701 = true;
                PlayAnima(1);
                break;

            case PassSevenDictoryTable.Prop_pinkHandkerchief:
                data.use703 = true;
                PlayAnima(2);
                break;
        }
    }

    /// <summary>
    /// Timeline: 0.2 s wait; the sprite moves from y 0 to -60 over 1 s while fading in; the NPC
    /// returns to state 0; 1.5 s pause; for state 2 only, a dialogue line; the hand slides from x
    /// -380 to -168 in 1 s and switches pose; the prop moves to (16.8, -146.7) in 0.5 s and is
    /// hidden while the scene objects refresh; after 0.2 s the hand goes back to -380.
    /// </summary>
    private void PlayAnima(int _state)
    {
        // Start positions are reset each time, so a repeated use begins from the same pose.
        handTrans.localPosition = new Vector3(-380, -57, 0);
        propTrans.localPosition = Vector3.zero;

        SetNpc(1);
        SetHand(0);
        SetProp(_state);

        tu.transform.localPosition = Vector3.zero;
        alpha.ResetToBeginning();
        // State 2, for example, gives the sprite name "prop2".
        tu.spriteName = "prop" + _state.ToString();

        if (seq != null)
        {
            seq.Kill();
        }
        seq = DOTween.Sequence();

        seq.AppendInterval(0.2f);
        // OnPlay makes the sprite visible only when the move starts, after the 0.2 s interval.
        seq.Append(tu.transform.DOLocalMoveY(-60, 1f).OnPlay(() =>
        {
            tu.gameObject.SetActive(true);
            alpha.PlayForward();
        }));
        seq.AppendCallback(() =>
        {
            SetNpc(0);
        });
        seq.AppendInterval(1.5f);

        if (_state == 2)
        {
            seq.AppendCallback(() =>
            {
                think.initDuihua("你的计划提前是因为那封信吗？");
            });
        }

        seq.Append(handTrans.DOLocalMoveX(-168, 1));
        seq.AppendInterval(0.2f);
        seq.AppendCallback(() =>
        {
            SetHand(1);
        });
        seq.Append(propTrans.DOLocalMove(new Vector3(16.8f, -146.7f, 0), 0.5f));
        seq.AppendCallback(() =>
        {
            SetProp(-1);

            // Refreshing from the flags here, rather than at the start, makes the newly used prop
            // appear only after the hand has taken it.
            prop704705.SetActive(data.use700);
            prop706.SetActive(data.use701);
            guhe.SetActive(data.use703);
        });
        seq.AppendInterval(0.2f);
        seq.Append(handTrans.DOLocalMoveX(-380, 1));
    }


    /// <summary>
    /// State -1 hides every hand pose. Any non-negative state must be a valid index into handState.
    /// </summary>
    void SetHand(int state)
    {
        for (int i = 0; i < handState.Length; i++)
        {
            handState[i].SetActive(false);
        }
        if (state >= 0)
        {
            handState[state].SetActive(true);
        }
    }

    void SetProp(int state)
    {
        for (int i = 0; i < propstate.Length; i++)
        {
            propstate[i].SetActive(false);
        }
        if (state >= 0)
        {
            propstate[state].SetActive(true);
        }
    }

    /// <summary>
    /// Unlike SetHand and SetProp, an out-of-range state here leaves all NPC objects hidden.
    /// </summary>
    private void SetNpc(int _state)
    {
        for (int i = 0; i < npc.Length; i++)
        {
            npc[i].SetActive(false);
        }

        if (_state >= 0 && _state < npc.Length)
        {
            npc[_state].SetActive(true);
        }
    }

    public void Click_guhe()
    {
        // The flag is set before closing, so init hides guhe on the next open.
        data.isClickGuhe = true;
        service.Duihua();

        ButtonClick_Close();
    }

    public override void ChangeView_close()
    {
        // Service is null only if the window was never opened, in which case init_win is skipped.
        if (service != null)
        {
            service.init_win();
        }

        base.ChangeView_close();
    }


}
