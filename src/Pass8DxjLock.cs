/*
 * Runs a three-roller combination lock. Opening sets every roller to 0, moves the shown digit into
 * view and checks the result at once. Each roller change copies that roller's curId into curValues
 * and checks again. checkResult compares curValues with endValues in order or reversed. A match
 * marks the lock solved in the shared data, stops roller dragging, plays a show and closes half a
 * second later. On close, the kind of match picks which inner-monologue line the thought bubble
 * shows.
 */
using UnityEngine;

public class Pass8DxjLock : ViewWindowService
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

    int exitType=0;

    protected override void OpenInit() {
        base.OpenInit();
        exitType = 0;
        if (service == null)
        {
            service = PassEightService.instance;
            data = service.data;
        }
        // curValues always has three slots, so rollerLockServices and endValues must not be longer
        // than three or indexing runs past it.
        curValues = new int[3];
        for (int i = 0; i < rollerLockServices.Length; i++)
        {
            rollerLockServices[i].init(curValues[i]);
            rollerLockServices[i].suo_WrapContent.transform.GetChild(curValues[i]).gameObject.SetActive(true);
            // If the child's world y divided by itemSize doesn't equal the current value, the
            // child is moved to the negated scroll-panel offset, which places it in the panel's
            // visible spot.
            if (Mathf.Abs(rollerLockServices[i].suo_WrapContent.transform.GetChild(curValues[i]).transform.position.y / rollerLockServices[i].suo_WrapContent.itemSize) != Mathf.Abs(curValues[i]))
            {
                rollerLockServices[i].suo_WrapContent.transform.GetChild(curValues[i]).transform.localPosition = -rollerLockServices[i].scrollViewPanel_suo.transform.localPosition;
            }
        }
        showObj.transform.localScale = new Vector3(1, 1, 1);
        showObj.transform.localPosition = new Vector3(0, 0, 0);
        // Checking right away means a starting state that already matches counts as solved without
        // any roller being moved.
        GameOver_Dothings(checkResult());

    }

    public void changeValue(int _index) {
        curValues[_index] = rollerLockServices[_index].curId;
        GameOver_Dothings(checkResult());
    }

	//返回1的时候表示顺序正确的，返回2的时间表示顺序相反
	public int checkResult() {
		// Example with endValues {1,2,3}: curValues {1,2,3} returns 1, {3,2,1} returns 2, and
		// anything else returns 0. With a palindrome such as {1,2,1}, the forward match returns 1
		// first. With empty endValues neither loop runs and -1 comes back.
		int falgType = -1;
		for (int i = 0; i < endValues.Length; i++)
		{
			if (curValues[i] != endValues[i]) {
				falgType = 0;
				break;
			}else if(i== endValues.Length - 1) {		//如果循环到最后都正确的话，返回正确
				falgType = 1;
				return falgType;
			}
		}
		for (int i = 0; i < endValues.Length; i++)
		{
			if (curValues[i] != endValues[(endValues.Length - 1) -i])
			{
				falgType = 0;
				break;
			}else if(i == endValues.Length - 1) {		//如果循环到最后都正确的话，返回正确
				falgType = 2;
				return falgType;
			}
		}
		return falgType;
	}

	private void GameOver_Dothings(int i)
    {
        // Only 0 is rejected, so 1, 2 and -1 all go on to the solved path.
        if (i==0)
        {
            return;
        }
        exitType = i;
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        data.isDxjLock = true;
        for (int j = 0; j < rollerLockServices.Length; j++) {
            rollerLockServices[j].closeDrag();
        }
        service.zCService.PlayShow(null, delegate {
            // Invoke looks up the method by name, so ButtonClick_Close must keep that exact name
            // on this window.
            Invoke("ButtonClick_Close", 0.5f);
        }, false);
    }
    public override void ChangeView_close() {
        base.ChangeView_close();
        // exitType is still 0 when the window closes unsolved, and then no monologue is shown.
        if (exitType==1)
        {
            service.S3_think_dxj.closeTishi(false);
            service.S3_think_dxj.init("娘亲为什么会有我给赵公子的信？",TishiAnimation_Think.ShowType.Dubai,false);
        }else if (exitType == 2)
        {
            service.S3_think_dxj.closeTishi(false);
            service.S3_think_dxj.init("不久后我将与赵公子成亲，娘，您可以安息了。", TishiAnimation_Think.ShowType.Dubai, false);
        }
    }

}
