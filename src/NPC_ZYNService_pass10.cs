/*
 * Runs a second clickable character with its own set of accepted items. It drives the state
 * objects in _list_state, the _shanshanani animation and three UseItemAni effects. Init resets
 * everything in First_GameInit, then TwoInit replays saved progress from flags in the shared
 * Pass10Data_New. Item 1015 must be used here before item 1017 is accepted. Using 1017 here
 * together with 1016 on the other character opens _btn_shifa, which leads to Btn_EnterXLgame.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NPC_ZYNService_pass10 : MonoBehaviour,IInit
{
    [Space(20)]
	Pass10Data_New data_New;
    public ItemsAni _shanshanani;
    [Space(20)]
    public GameObject _blackFlower;
    public List<GameObject> _list_state;
    public HuaService _huaervice;
    public List<UseItemAni> _useani;
    public void Init()
    {
        data_New = Pass10Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        _shanshanani.Bron();
        ChooseState(0);
        _blackFlower.SetActive(false);
        for (int i = 0; i < _useani.Count; i++)
        {
            _useani[i].Init();
        }
    }

    public void TwoInit()
    {
        // The checks run in order, and each later ChooseState overwrites the earlier ones. For
        // example, with _is_lxgameover set the final result is states 0 and 1, whatever came
        // before.
        if(data_New._is_yn_shanshan && !data_New._is_zyn_shanshan_ani)
        {
            ChooseState(2);
            _useani[0].PlayShow(null,0,0.15f);
        }
        if(data_New._is_zyn_shanshan_ani)
        {
            ChooseState(0);
            FlashFirstUseAni();
        }
        // Effect 2 stays shown while item 1017 is used and _is_lxgameover is still false. Once
        // that flag is set, the block below hides it.
        if(data_New._is_useitem_1017&&!data_New._is_lxgameover)
        {
            _useani[2].PlayShow(null,0,0.15f);
        }
        if(data_New._is_lxgameover)
        {
            ChooseState(0,1);
            _useani[2].HideItem();
        }

        
    }
    /// <summary>
    /// Does nothing unless _is_lxgameover is set. In that case it shows states 0 and 1, hides
    /// effect 2, opens the _Hua window with -180 and calls ShifaInit.
    /// </summary>
    public void ShowBalckFlower()
    {
        if(data_New._is_lxgameover)
        {
            ChooseState(0,1);
            _useani[2].HideItem();
            Pass10Service_New.instance._Hua.OpenShow(-180);
            Pass10Service_New.instance.ShifaInit();
        }
    }
    public void ChooseState(params int[] _state)
    {
        for (int i = 0; i < _list_state.Count; i++)
        {
            _list_state[i].SetActive(false);
        }
        for (int i = 0; i < _state.Length; i++)
        {
            _list_state[_state[i]].SetActive(true);
        }
    }
    /// <summary>
    /// 按钮点击
    /// </summary>
    public void Btn_ClickZYN()
    {
        InventoryItem curChooseItem = InventoryManager.instance.curChooseItem;
        
        

        
        // With no item selected, only chat states 0, 4 and 5 respond.
        if(curChooseItem==null){
            if(data_New._chatState==0)
            {
                Pass10Service_New.instance._ChatService.PlayChat(1);
            }
            else if(data_New._chatState==4||data_New._chatState==5)
            {
                Pass10Service_New.instance._ChatService.PlayChat(-1);
            }
        }
        else
        {
            // Selected items not matched below are ignored and keep their place in the inventory.
            if (curChooseItem.Inventory.Id == 1001)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);     
                _shanshanani.LivingBreak();
                _useani[0].PlayShow(null,0.3f,0.15f);
                ChooseState(2);
                data_New._is_yn_shanshan=true;
            }
            else if(curChooseItem.Inventory.Id == 1003 || curChooseItem.Inventory.Id == 1004 || curChooseItem.Inventory.Id == 1008)
            {
                Pass10Service_New.instance._Pass10ZhuoziService.UseSichou_yn(curChooseItem.Inventory.Id);
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);     
            }
            else if(curChooseItem.Inventory.Id == 1010 || curChooseItem.Inventory.Id == 1011 || curChooseItem.Inventory.Id == 1012 
            || curChooseItem.Inventory.Id == 1013 || curChooseItem.Inventory.Id == 1014)
            {
                // Refused only when _is_usehuajiasb is false and _subingcount_yn is already 1.
                // After item 1015 has been used, these items are always accepted here.
                if(!data_New._is_usehuajiasb && data_New._subingcount_yn==1)
                {
                    return;
                }
                
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);
                    Pass10Service_New.instance._Pass10ZhuoziService2.Usesb_yn();
            }
            else if(curChooseItem.Inventory.Id == 1015)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);
                // Item 1015 sets its flag and also calls Usesb_yn, as the items above do. It then
                // moves chat to state 5 and reinitialises chat.
                data_New._is_usehuajiasb=true;
                
                _useani[1].PlayShow(null,0.3f,0.15f);
                Pass10Service_New.instance._Pass10ZhuoziService2.Usesb_yn();
                data_New._chatState = 5;
                Pass10Service_New.instance._ChatService.Init();
            }
            else if(curChooseItem.Inventory.Id == 1017)
            {
                // Without _is_usehuajiasb, the selected 1017 is left untouched and nothing plays.
                if(data_New._is_usehuajiasb)
                {
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                    InventoryManager.instance.RemoveInventoryItem(curChooseItem);
                    Pass10Service_New.instance.data._propList.Remove(curChooseItem.Inventory.Id);
                    data_New._is_useitem_1017=true;
                    _useani[2].PlayShow(null,0.3f,0.15f);
                    // The 1017 part of this check is always true here, so it only waits on 1016
                    // having been used on the other character.
                    if(data_New._is_useitem_1017 && data_New._is_useitem_1016)
                    {
                        Pass10Service_New.instance._btn_shifa.OpenShow(()=>{
                            Pass10Service_New.instance.Btn_EnterXLgame();
                        });
                    }
                }


            }


            
        }
        
        
    }

    public void FlashFirstUseAni()
    {
		data_New =Pass10Service_New.instance.data;
        // Once _is_zyn_shanshan_ani is set, resets effect 0 and returns to state 0.
        if(data_New._is_zyn_shanshan_ani)
        {
            _useani[0].Init();
            ChooseState(0);
        }
    }
}
