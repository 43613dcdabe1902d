/*
 * A puzzle window that pairs a left row and a right row of slot items. Awake collects the items
 * under L and R, opening places them at startArrL and startArrR, and every item click calls Over.
 * CheckOver returns 0 until each left item matches its right partner. It then returns 2 if the
 * shared positions equal the left start, 3 if they equal the right start, and 1 otherwise. A
 * nonzero result marks the puzzle solved, plays a show and closes; closing shows a monologue
 * chosen by that result.
 */
using UnityEngine;
using DG.Tweening;

public class Pass8exjjiemi:ViewWindowService    
{

    PassEightData data;
    PassEightService service;
    int exitType;

    public int[] startArrL;
    public int[] startArrR;
    [HideInInspector]
    public Pass8exjItem[] itemL;
    [HideInInspector]
    public Pass8exjItem[] itemR;


    public Transform L;
    public Transform R;


    public override void ChangeView_close()
    {
        if (service!= null)
        {
            service.initNPC();
        }
        base.ChangeView_close();
        // exitType is nonzero only after OpenInit has set service, so the calls below never run
        // with service unset. A value of 0 shows nothing.
        if (exitType == 1)
        {
            service.S3_think_exj.closeTishi(false);
            service.S3_think_exj.init("王管事总是去拣姨娘窗外的手帕。。。", TishiAnimation_Think.ShowType.Dubai,false);
        }
        else if (exitType == 2)
        {
            service.S3_think_exj.closeTishi(false);
            service.S3_think_exj.init("娘亲让我以后听哥哥的话。", TishiAnimation_Think.ShowType.Dubai, false);
        }
        else if (exitType == 3)
        {
            service.S3_think_exj.closeTishi(false);
            service.S3_think_exj.init("哥哥房间里那么大一个坑，他还掉了下去，真笨！", TishiAnimation_Think.ShowType.Dubai, false);
        }
    }
    protected override void OpenInit()
    {
        base.OpenInit();
        service = PassEightService.instance;
        data = service.data;
        exitType = 0;
        InitItem();
    }

    void InitItem()
    {
        // Items are paired by index, following child order under L and R. itemL, itemR and
        // startArrR must be at least as long as startArrL.
        for (int i = 0; i < startArrL.Length; i++)
        {
            itemL[i].InitItem(startArrL[i]);
            itemR[i].InitItem(startArrR[i]);
        }
    }
    int CheckOver()
    {
        for (int i = 0; i < itemL.Length; i++)
        {
            if (itemL[i].id!=itemR[i].id)
            {
                return 0;
            }
        }
        // At this point the left and right ids are equal, so either row can be compared. Example:
        // startArrL {0,1} and startArrR {2,3}. All at {0,1} gives 2, all at {2,3} gives 3, and a
        // matched {1,1} gives 1. If both start arrays are equal, 2 wins. With empty arrays the
        // result is 1.
        for (int i = 0; i < itemL.Length; i++)
        {
            if (itemR[i].id!=startArrL[i])
            {
                break;
            }
            if (i==itemL.Length-1)
            {
                return 2;
            }
        }
        for (int i = 0; i < itemL.Length; i++)
        {
            if (itemL[i].id != startArrR[i])
            {
                break;
            }
            if (i == itemL.Length - 1)
            {
                return 3;
            }
        }
        return 1;
    }


    public void Over()
    {
        int i = CheckOver();
        if (i==0)
        {
            return;
        }
        exitType = i;
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        data.isExjLock = true;
        service.zCService.PlayShow(null, delegate {
            Invoke("ButtonClick_Close",0.5f);
        },false);
    }

    private void Awake()
    {
        itemL =   L.GetComponentsInChildren<Pass8exjItem>();
        itemR = R.GetComponentsInChildren<Pass8exjItem>();
     }
}
