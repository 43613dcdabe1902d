/*
 * Runs a furnace view where items are dropped in one at a time. The last four ids placed are held
 * in data.useYaoList. Once four have been placed, the set either holds all of 1501 to 1504,
 * marking success, or the queue resets. Either way the lid animates shut and the window closes. On
 * close, type tells the service whether to play the failure response or re-initialize the furnace.
 */
using UnityEngine;
using DG.Tweening;

public class Pass15yaolu : ViewWindowService
{
    Pass15Data data;
    Pass15Service service;

	/// <summary>
	/// Reused buffer for the lid's path waypoints.
	/// </summary>
	Vector3[] point = new Vector3[5];
    public Transform gaizi;
    public Transform[] trans;
    public UISprite yao;
    public TweenAlpha alpha;
    public PropUseButtonService use;

    Sequence seq;
    /// <summary>
    /// Outcome of this visit: 0 nothing decided, 1 wrong mix, 2 correct mix.
    /// </summary>
    int type;

    public override void ChangeView_close()
    {
        // With type 0, such as closing before four items are in, the service is not notified.
        if (service != null && type!=0)
        {
            if(type==1)
                service.PlayYaoluFalse();
            else
                service.init_yaolu();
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

    void init()
    {

        // Resets the item button, hides the falling item sprite and slides the lid open along its
        // path over 0.7 s.
        use.init(0);
        yao.transform.localScale = Vector3.one;
        yao.alpha = 0;
        yao.transform.localPosition = new Vector3(-9, 109, 0);
        PlayPath(0.7f, true, null);
        type = 0;
    }

    /// <summary>
    /// Copies the five trans positions in order to open and reversed to close, so the lid retraces
    /// the same curve backwards.
    /// </summary>
    void PlayPath(float time,bool isStart,DG.Tweening.TweenCallback callback)
    {
        if (isStart)
        {
            for (int i = 0; i < 5; i++)
            {
                point[i] = trans[i].position;
            }

            gaizi.localPosition = point[0];
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                point[i] = trans[4-i].position;
            }
            gaizi.localPosition = point[0];
        }

        // Catmull-Rom curve through all five points, starting after 0.2 s; callback fires when the
        // path ends.
        gaizi.DOPath(point, time, PathType.CatmullRom, PathMode.Full3D, 10,
                null).OnComplete(callback).SetDelay(0.2f);
    }




    public void Use_YaoTrue()
    {
        use.init(0);


        // The sprite name is built from the used item id, e.g. 1502 gives "prop_1502".
        yao.spriteName = "prop_" + use.curUsePropId;
        yao.transform.localScale = Vector3.one;
        yao.alpha = 1;
        yao.transform.localPosition = new Vector3(-9, 109, 0);
        if (seq != null)
        {
            TweenExtensions.Kill(seq, false);
        }

        seq = DOTween.Sequence();
        seq.AppendCallback(delegate ()
        {
            alpha.ResetToBeginning();
            alpha.PlayForward();
        });

        seq.Append(yao.transform.DOLocalMoveY( 40.7f,0.5f));
        seq.Append(yao.transform.DOScale(0, 0.5f));

        // Dropping the oldest entry and adding the newest keeps the queue length fixed, as a
        // sliding window over the last placements.
        data.useYaoList.Dequeue();
        data.useYaoList.Enqueue(use.curUsePropId);

        CheckOver();
    }



    public override void ButtonClick_Close()
    {
        // Plays the lid path in reverse over 0.5 s before the base close. The return object is
        // hidden at once so it cannot be pressed during the animation.
        PlayPath(0.5f, false, ()=> { base.ButtonClick_Close(); });
        returnObj.SetActive(false);
    }

    void CheckOver()
    {
        // After a reset the queue holds four zeros, so the head stays 0 until four items have been
        // placed. Example: [0,0,0,0], then 1501 gives [0,0,0,1501]. After 1501, 1502, 1503, 1504
        // the head is nonzero and all four ids are present, so the mix succeeds.
        if (data.useYaoList.ToArray()[0] == 0)
            return;


        if (data.useYaoList.Contains(1501) && data.useYaoList.Contains(1502) && data.useYaoList.Contains(1503) && data.useYaoList.Contains(1504))
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1);
            data.useYaoTrue = true;
            type = 2;
        }
        else
        {
            // A wrong mix, e.g. 1501, 1501, 1502, 1503, refills the queue with four zeros so the
            // next attempt starts from scratch.
            data.useYaoList.Clear();
            for (int i = 0; i < 4; i++)
            {
                data.useYaoList.Enqueue(0);
            }
            type = 1;
        }


        ButtonClick_Close();
    }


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
