/*
 * Shows the instrument body with two strings, whose whole or broken look depends on how many
 * string props have been used, a count kept in PassTwoData. A successful prop use stores the new
 * count and redraws the strings. Reaching two calls setGirlPosture(5). Buttons lead to the lid
 * lock view and the tanqin view, and the lid entry is hidden once the items have been hidden under
 * the lid.
 */
using DG.Tweening;
using UnityEngine;

public class QinFushiService : ViewWindowService
{
    [Header("Private")]
    public GameObject enterTanqinBtObj;
    public GameObject enterSuipianBtObj;

    public GameObject qinxian5Obj;
    public GameObject qinxian6Obj;

    public GameObject qinxian5Obj_duan;
    public GameObject qinxian6Obj_duan;

    public PropUseButtonService propUseService;


    private PassTwoData data;

    /// <summary>
    /// Local copy of data.useQinxianCount. It is written back in finishEvent_successUseQinxian.
    /// </summary>
    private int useQinxianCount;
    protected override void OpenInit()
    {
        base.OpenInit();

        data = PassTwoService.instance.data;
        useQinxianCount = data.useQinxianCount;
        showQinxian();
        propUseService.init(useQinxianCount);
        
        // isHideZcAndQs is set by the lid view after the hide prop is used, so the entry button
        // disappears after that point.
        if (data.isHideZcAndQs)
        {
            //已经使用了甬和疋
            enterSuipianBtObj.SetActive(false);
        }
        else
        {
            enterSuipianBtObj.SetActive(true);
        }


        // Runs after showQinxian: the play button shows only while both strings are whole and the
        // tune is not yet played.
        enterTanqinBtObj.SetActive(useQinxianCount >= 2 && !data.isGameOver_tanqin);
    }
    /// <summary>
    /// 进琴弦的按钮事件
    /// </summary>
    public void buttonClick_enterAnge()
    {
        // Returns without opening unless the pickup dictionary entry for key 200 is true.
        if (!data.propHadPickupDic[200])
            return;
        // This window is passed as the previous view to the lid view before this one closes with
        // its return button.
        PassTwoService.instance.getQinAngeService().OpenShow(this, false, true);
        CloseShowReturnBt();
    }

    /// <summary>
    /// 进探青的按钮事件
    /// </summary>
    public void buttonClick_enterTanqin()
    {
        PassTwoService.instance.getTanqinService().OpenShow(this, false, true);
        CloseShowReturnBt();
    }

    public void finishEvent_failureUseQinxian()
    {
    }
    public void finishEvent_successUseQinxian()
    {
        // Takes the count from the prop component rather than adding one, so the stored count
        // always matches the component's own count.
        useQinxianCount = propUseService.curUseCount;
        data.useQinxianCount = useQinxianCount;
        showQinxian();
        // Fires only on the exact step to two, so setGirlPosture(5) is called once as the count
        // rises.
        if (useQinxianCount == 2)
        {
            PassTwoService.instance.setGirlPosture(5);
        }
    }

    /// <summary>
    /// 通过次数显示 琴线的状态
    /// </summary>
    private void showQinxian()
    {
        // Count 0 shows both strings broken. Count 1 repairs string 5 only. Any other count,
        // including values above 2, shows both strings whole and enables the tanqin button.
        if (useQinxianCount == 0)
        {
            qinxian5Obj.SetActive(false);
            qinxian5Obj_duan.SetActive(true);
            qinxian6Obj.SetActive(false);
            qinxian6Obj_duan.SetActive(true);
            enterTanqinBtObj.SetActive(false);
        }
        else if (useQinxianCount == 1)
        {
            qinxian5Obj.SetActive(true);
            qinxian5Obj_duan.SetActive(false);
            qinxian6Obj.SetActive(false);
            qinxian6Obj_duan.SetActive(true);
            enterTanqinBtObj.SetActive(false);
        }
        else
        {
            qinxian5Obj.SetActive(true);
            qinxian5Obj_duan.SetActive(false);
            qinxian6Obj.SetActive(true);
            qinxian6Obj_duan.SetActive(false);
            enterTanqinBtObj.SetActive(true);
        }
    }
}
