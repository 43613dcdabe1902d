/*
 * Sets up the bookcase window from PassFiveData: the lock button shows only while the lock is
 * unsolved, and the drawer starts in its saved open state.
 */
using UnityEngine;

/**
 * 书柜交互
 * @data 2021-02-09
 */

public class BookcaseService_Bigboy : ViewWindowService {

	public GameObject lockBtObj;
    public DrawerModel drawerModel;
    public PropButtonService propLtBtService;

    PassFiveData data;//游戏数据

    protected override void OpenInit()
    {
        base.OpenInit();

        data = PassFiveService.instance.data;

        lockBtObj.SetActive(!data.isGameOver_bookcaseLock);
        propLtBtService.init(data.propHadPickupDic[propLtBtService.propId]);
        drawerModel.init(data.isOpenBookcase);
    }

    public void finishEvent_openDrawer() {
        data.isOpenBookcase = drawerModel.isOpen;
    }

    public void buttonClick_lockKey() {

        // Opens the lock window with this one passed as its caller, then closes this view.
        PassFiveService.instance.bookcaseLockService.OpenShow(this, false,true);
        CloseShowReturnBt();
    }

    public void autoOpenGuizi()
    {
        drawerModel.buttonClick_open();
    }

}
