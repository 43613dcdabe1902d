/*
 * Manages drawers and a medicine box on the shared PassFiveData. At most one drawer stays open,
 * and once the collected count reaches maxCount the zhedang cover blocks the box. Clicking the
 * cover shows a guidance note.
 */
using UnityEngine;

public class YgGameService_Bigboy : ViewWindowService
{
    private int curOpenGuiziId = -1;
    [Header("private")]
    public DrawerModel[] drawerModels;
    public PropButtonService[] propBtServices;
    private PassFiveData data;
    public int maxCount = 4;

    public GameObject zhedang;

    protected override void OpenInit()
    {
        base.OpenInit();

        data = PassFiveService.instance.data;

        //开启预备
        data.yaoCount = 0;
        // Recounts from the inventory each time the window opens. Items with Id 504 to 519 count,
        // so Ids 504, 510 and 520 give 2.
        for (int i = 0; i < InventoryManager.instance.inventoryItemList.Count; i++)
        {
            Inventory invent = InventoryManager.instance.inventoryItemList[i].Inventory;
            if (invent.Id >= 504 && invent.Id <= 519)
            {
                data.yaoCount++;
            }
        }
        curOpenGuiziId = -1;

        for (int i = 0; i < propBtServices.Length; i++)
        {
            propBtServices[i].init(false);
        }
        // If several saved flags are true, curOpenGuiziId ends at the last one.
        for (int i = 0; i < drawerModels.Length; i++)
        {
            drawerModels[i].init(data.isOpen_ygArrs[i]);
            if (data.isOpen_ygArrs[i])
            {
                curOpenGuiziId = i;
            }
        }

        SetStateForYaoxiang();
    }

    public void finishEvent_openDrawer(int _drawerId)
    {
        // Closing the previously open drawer keeps at most one open, and reopening the same drawer
        // skips this step.
        if (curOpenGuiziId != -1 && curOpenGuiziId != _drawerId)
        {
            drawerModels[curOpenGuiziId].init(false);
            data.isOpen_ygArrs[curOpenGuiziId] = false;
        }

        curOpenGuiziId = _drawerId;
        data.isOpen_ygArrs[_drawerId] = drawerModels[_drawerId].isOpen;
    }

    public void buttonClick_dangban()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_isLocked, true, 1f);
    }

    public void check_prop_event(int id)
    {
        data.yaoCount++;

        SetStateForYaoxiang();
        propBtServices[id].init(false);
    }

    /// <summary>
    /// 药箱满了
    /// </summary>
    private void SetStateForYaoxiang()
    {
        // With maxCount 4, the cover appears when the fourth item arrives.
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
        GuidanceNotesService.instance.play("药包装满了!", true);
    }
}
