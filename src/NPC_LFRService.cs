/*
 * Runs one clickable character. On click it reacts to the inventory item the player has selected,
 * or plays chat based on _chatState if no item is selected. Init rebuilds its visuals from the
 * shared Pass10Data_New: First_GameInit resets everything, then TwoInit replays finished effects
 * from the saved flags. Each accepted item plays a sound and is removed from both the inventory
 * and data._propList. It then sets flags or calls other services reached through
 * Pass10Service_New.instance.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class NPC_LFRService : MonoBehaviour,IInit
{
    public PropButtonService[] propButtonServices;
	[Space(20)]
	Pass10Data_New data_New;
    [Space(20)]
    public ItemsAni _cahanani;
    public List<UseItemAni> _useani;
    public void Init()
    {
		data_New =Pass10Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Each button is given the bool stored under its propId. A propId missing from
            // _propHandPicDic throws.
            propButtonServices[i].init(data_New._propHandPicDic[propButtonServices[i].propId]);
        }
        _cahanani.Bron();
        for (int i = 0; i < _useani.Count; i++)
        {
            _useani[i].Init();
        }
    }

    public void TwoInit()
    {
        // Index 1 is the effect that Btn_Click_LFR plays for item 1016, and index 0 the one for
        // item 1000. Here they replay with delay 0 instead of 0.3f.
        if(data_New._is_useitem_1016)
        {
            _useani[1].PlayShow(null,0f,0.15f);
        }
        // Replays the item 1000 effect only while _is_lfr_cahan_ani is still false. Once that flag
        // is true, FlashFirstUseAni resets this effect instead.
        if(data_New._is_lfr_cahan && !data_New._is_lfr_cahan_ani)
        {
            _useani[0].PlayShow(null,0,0.15f);
        }
        FlashFirstUseAni();
    }
    
    
    /// <summary>
    /// 按钮点击
    /// </summary>
    public void Btn_Click_LFR()
    {
        InventoryItem curChooseItem = InventoryManager.instance.curChooseItem;
        if(curChooseItem==null){
            // With no item selected, only chat states 0 and 6 respond. Any other state does
            // nothing.
            if(data_New._chatState==0)
            {
                Pass10Service_New.instance._ChatService.PlayChat(2);
            }
            else if(data_New._chatState==6)
            {
                Pass10Service_New.instance._ChatService.PlayChat(-1);
            }
        }
        else
        {
            // Selected items with other ids fall through every branch and stay in the inventory.
            if (curChooseItem.Inventory.Id == 1000)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);
                    _cahanani.LivingBreak();
                    _useani[0].PlayShow(null,0.3f,0.15f);
                    data_New._is_lfr_cahan=true;
            }
            else if(curChooseItem.Inventory.Id == 1005 || curChooseItem.Inventory.Id == 1006 || curChooseItem.Inventory.Id == 1007)
            {
                Pass10Service_New.instance._Pass10ZhuoziService.UseSichou_fr(curChooseItem.Inventory.Id);
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                    Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);     
            }
            else if(curChooseItem.Inventory.Id == 1010 || curChooseItem.Inventory.Id == 1011 || curChooseItem.Inventory.Id == 1012 
            || curChooseItem.Inventory.Id == 1013 || curChooseItem.Inventory.Id == 1014)
            {
                // Once _subingcount_fr reaches 2, these items are refused silently and stay in the
                // inventory.
                if(data_New._subingcount_fr==2)
                {
                    return;
                }
                
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                    Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);
                Pass10Service_New.instance._Pass10ZhuoziService2.Usesb_fr();
                
            }
            else if(curChooseItem.Inventory.Id == 1016)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                    Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);
                data_New._is_useitem_1016=true;
                data_New._chatState = 6;
                _useani[1].PlayShow(null,0.3f,0.15f);
                Pass10Service_New.instance._ChatService.PlayChat(-1);
                // _is_useitem_1016 was just set, so this only checks whether item 1017 has been
                // used in Btn_ClickZYN. Whichever of the two items is used second opens
                // _btn_shifa.
                if(data_New._is_useitem_1017 && data_New._is_useitem_1016)
                {
                    Pass10Service_New.instance._btn_shifa.OpenShow(()=>{
                        Pass10Service_New.instance.Btn_EnterXLgame();
                    });
                }
            }
        }


    }
    public void FlashFirstUseAni()
    {
		// Re-reads the data so this also works when called from outside before Init has run.
		data_New =Pass10Service_New.instance.data;
        if(data_New._is_lfr_cahan_ani)
        {
            _useani[0].Init();
        }
    }
}
