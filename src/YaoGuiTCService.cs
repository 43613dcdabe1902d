/*
 * Herb cabinet window. On open it restores drawer states from the saved isOpen_ygArrs, keeps track
 * of one current drawer and resets the herb buttons. Each herb taken raises the shared yaoCount.
 * When yaoCount reaches maxCount, the blocker covers the window and clicks on it show a bag-full
 * note.
 */
using UnityEngine;

public class YaoGuiTCService : ViewWindowService
{

    public int maxCount=4;
    public DrawerModel[] drawerModels;

    /// <summary>
    /// 当前打开的柜子Id,为-1时表示没有
    /// </summary>
    int curOpenGuiziId=-1;

    public PropButtonService[] propBtServices;
    //初始道具

    PassTenNineDataInfo data;

    public GameObject zhedang;

    protected override void OpenInit()
    {
        base.OpenInit();
        data = Pass19Service.instance.data.dataInfo;

        //加载的时候默认全部为关闭状态

        curOpenGuiziId = -1;

        SetStateForYaoxiang();

        for (int i = 0; i < propBtServices.Length; i++)
        {
            propBtServices[i].init(false);
        }

        for (int i = 0; i < drawerModels.Length; i++)
        {
            // isOpen_ygArrs needs at least as many entries as drawerModels. If several drawers
            // were saved open, the last index becomes current.
            drawerModels[i].init(data.isOpen_ygArrs[i]);

            if (data.isOpen_ygArrs[i])
            {
                curOpenGuiziId = i;
            }
        }
    }

    /// <summary>
    /// 打开弹屉
    /// </summary>
    /// <param name="_drawerId"></param>
    public void FinishEvent_openDrawer(int _drawerId)
    {
        //关闭之前打开柜子

        //当前不为默认状态，且不是自身，进行关闭

        if (curOpenGuiziId != -1 && curOpenGuiziId != _drawerId)
        {
            drawerModels[curOpenGuiziId].init(false);
            data.isOpen_ygArrs[curOpenGuiziId] = false;
        }

        curOpenGuiziId = _drawerId;
        // Records the drawer's own isOpen, so a drawer that was just shut is saved as closed but
        // stays current.
        data.isOpen_ygArrs[_drawerId] = drawerModels[_drawerId].isOpen;

    }



    /// <summary>
    /// 检测是否包含
    /// </summary>
    /// <param name="id"></param>
    public void Check_Prop_Event(int id)
    {
        // Same count as the herb button's four-item cap, so pickups in either place fill one bag.
        data.yaoCount++;
        SetStateForYaoxiang();
        propBtServices[id].init(false);
    }
    /// <summary>
    /// 最后一张后置关闭
    /// </summary>
    public void Check_Prop_Event()
    {
        data.yaoCount++;
        SetStateForYaoxiang();
    }


    void SetStateForYaoxiang()
    {
        // With the default maxCount of 4, the blocker appears once the fourth herb is taken.
        if (data.yaoCount >= maxCount)
        {
            zhedang.SetActive(true);
        }
        else
        {
            zhedang.SetActive(false);
        }
    }

    public void Click_zhedang()
    {
        GuidanceNotesService.instance.play("药包已经满了", true);
    }

}
