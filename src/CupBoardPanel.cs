/*
 * Cupboard close-up with one locked and one unlocked drawer, both backed by flags in the shared
 * Pass4Data. OpenInit restores the prop buttons, key visibility and drawer states from that data.
 * Clicking the locked drawer checks the selected inventory item against keyId, consumes the key
 * and triggers the key animation; once unlocked, clicks toggle that drawer. The unlocked drawer
 * toggles on every click.
 */
using DG.Tweening;
using UnityEngine;

public class CupBoardPanel : ViewWindowService
{
    public GameObject drawer_lockObj_close;
    public GameObject drawer_unlockObj_close;

    /// <summary>
    /// Inventory id of the key that unlocks the locked drawer.
    /// </summary>
    public int keyId = 400;

    public GameObject drawer_lockObj_open;
    public GameObject drawer_unlockObj_open;
    public Animator key_Animator;

    public PropButtonService propButtonService_normal_brush;
    public PropButtonService propButtonService_ink_block;
    private Pass4Data data;

    override protected void OpenInit()    {
        base.OpenInit();
        data=Pass4Service.instance.data;
        propButtonService_normal_brush.init(data.propHadPickupDic[propButtonService_normal_brush.propId]);
        propButtonService_ink_block.init(data.propHadPickupDic[propButtonService_ink_block.propId]);
        // The unlocked state is rebuilt from key use on every open, so a key used on an earlier
        // visit keeps the drawer unlocked.
        data.isDeblockingLockDrawer=data.isUsedKey;
        key_Animator.gameObject.SetActive(!data.isUsedKey);
        drawer_lockObj_open.SetActive(data.isOpenLockDrawer);
        drawer_lockObj_close.SetActive(!data.isOpenLockDrawer);
        drawer_unlockObj_open.SetActive(data.isOpenUnLockDrawer);
        drawer_unlockObj_close.SetActive(!data.isOpenUnLockDrawer);
    }

    public void ClickLockDrawer()
    {
        if(!data.isDeblockingLockDrawer)
        {
            InventoryItem inventoryItem = InventoryManager.instance.curChooseItem;
            // The click is rejected when nothing is selected, the inventory is empty, or the
            // selection is not the key. The null test comes first, so a missing selection is never
            // dereferenced.
            if (inventoryItem == null || InventoryManager.instance.inventoryItemList.Count == 0 || inventoryItem.Inventory.Id != keyId)
            {
                // Plays the locked sound and shows a guidance note.
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_isLocked,true,1);
                GuidanceNotesService.instance.play("被锁上了", true);
            }
            else
            {
                if (inventoryItem.Inventory.Id == keyId)
                {
                    InventoryManager.instance.RemoveInventoryItem(inventoryItem);
                    // The key leaves both the inventory UI and the saved propList.
                    Pass4Service.instance.data.propList.Remove(inventoryItem.Inventory.Id);
                    Pass4Service.instance.data.isUsedKey = true;
                    key_Animator.SetTrigger("delock");
                }
            }
        }
        else
        {
            OpenLockDrawer();
        }
    }

    public void ClickUnLockDrawer()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet,true,1);
        // Each click flips the flag. Setting both the open and the closed object keeps exactly one
        // of them visible.
        data.isOpenUnLockDrawer=!data.isOpenUnLockDrawer;
        drawer_unlockObj_open.SetActive(data.isOpenUnLockDrawer);
        drawer_unlockObj_close.SetActive(!data.isOpenUnLockDrawer);
    }

    /// <summary>
    /// Toggles the locked drawer the same way. ClickLockDrawer only reaches it once
    /// isDeblockingLockDrawer is true.
    /// </summary>
    public void OpenLockDrawer()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet,true,1);
        data.isOpenLockDrawer=!data.isOpenLockDrawer;
        drawer_lockObj_open.SetActive(data.isOpenLockDrawer);
        drawer_lockObj_close.SetActive(!data.isOpenLockDrawer);
    }
}
