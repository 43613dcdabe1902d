/*
 * Drives a combination lock window made of rolling wheels. On each open every wheel is set to
 * value zero and its matching child is shown and placed in view. Each wheel change copies that
 * wheel's curId into curValues and re-checks the result. checkResult gives 1 for the target order
 * and 2 for the reversed order. A result other than zero freezes dragging, sets data.isDsyLock,
 * plays a show and then schedules the close, and the close picks one of two monologue lines from
 * that result.
 */
using UnityEngine;

public class Pass8_lock : ViewWindowService
{
    [Header("Private")]
    public GameObject showObj;
    public UISprite heidiSprite;
    public Vector3 showObjPos_begin;
	public RollerLockService[] rollerLockServices;
    public int[] endValues;
    public int[] curValues;

    PassEightData data;
    PassEightService service;
    /// <summary>
    /// Zero until solved; afterwards it holds the checkResult code that ChangeView_close uses to
    /// choose the monologue line.
    /// </summary>
    int exitType;
    protected override void OpenInit()
    {
        base.OpenInit();
        exitType = 0;
        // Service and data are fetched on the first open only and reused after that.
        if (service == null)
        {
            service = PassEightService.instance;
            data = service.data;
        }
        // A fresh zeroed array is made on every open, so the wheels restart at zero whatever was
        // turned before.
        curValues = new int[4];
        for (int i = 0; i < rollerLockServices.Length; i++)
        {
            rollerLockServices[i].init(curValues[i]);
            rollerLockServices[i].suo_WrapContent.transform.GetChild(curValues[i]).gameObject.SetActive(true);
            // If the shown child's position divided by itemSize doesn't match its index, the child
            // is moved to the negated panel offset so that it sits in view.
            if (Mathf.Abs(rollerLockServices[i].suo_WrapContent.transform.GetChild(curValues[i]).transform.position.y / rollerLockServices[i].suo_WrapContent.itemSize) != Mathf.Abs(curValues[i]))
            {
                rollerLockServices[i].suo_WrapContent.transform.GetChild(curValues[i]).transform.localPosition = -rollerLockServices[i].scrollViewPanel_suo.transform.localPosition;
            }
        }
        showObj.transform.localScale = new Vector3(1, 1, 1);
        showObj.transform.localPosition = new Vector3(0, 0, 0);
        // The result is checked at once, so a target of all zeros would resolve as soon as the
        // window opens.
        GameOver_Dothings(checkResult());
    }
    public void changeValue(int _index)
    {
        curValues[_index] = rollerLockServices[_index].curId;
        GameOver_Dothings(checkResult());
    }
    /// <summary>
    /// Returns 1 when curValues equals endValues in order, 2 when it equals endValues reversed, and
    /// 0 otherwise. For a target of 1,2,3,4, the values 1234 give 1 and 4321 give 2. A palindromic
    /// target gives 1 because the forward pass returns first. An empty endValues gives -1.
    /// </summary>
    public int checkResult()
    {
		int r = -1;
        for (int i = 0; i < endValues.Length; i++)
        {
            if (curValues[i] != endValues[i])
            {
                r = 0;
                break;
            }
            if (i == endValues.Length - 1)
            {
                r = 1;
                return r;
            }
        }

        for (int i = 0; i < endValues.Length; i++)
        {
            if (curValues[i] != endValues[endValues.Length-1-i])
            {
                r = 0;
                break;
            }
            if (i == endValues.Length - 1)
            {
				r = 2;
				return r;
            }
        }
		return r;
    }
    private void GameOver_Dothings(int i)
    {
        if (i==0)
        {
            return;
		}
		exitType = i;
        // Dragging is closed on each wheel so the solved state can't change while the show plays.
        for (int j = 0; j < rollerLockServices.Length; j++)
        {
            rollerLockServices[j].closeDrag();
        }
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        data.isDsyLock = true;
        service.zCService.PlayShow(null, () =>
          {
              // The second callback schedules ButtonClick_Close by name after 0.5 seconds.
              Invoke("ButtonClick_Close", 0.5f);

          });

    }
    public override void ChangeView_close()
    {
        base.ChangeView_close();
        // Codes 1 and 2 each reset the think prompt and then show a different line; code 0 shows
        // neither.
        if (exitType == 1)
        {
            service.S3_think_dsy.closeTishi(false);
            service.S3_think_dsy.init("为何爹爹会。。。？难道是因为傀儡？这可不能让人知道！",TishiAnimation_Think.ShowType.Dubai,false);
        }
        else if (exitType == 2)
        {
            service.S3_think_dsy.closeTishi(false);
            service.S3_think_dsy.init("这里也没有什么好牵挂的了，我要带着二妹重新开始生活",TishiAnimation_Think.ShowType.Dubai,false);
        }
	}
}
