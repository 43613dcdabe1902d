/*
 * Drives the item-use chain on one NPC. Items 1200, 1201, 1202 and 1203 are accepted only in that
 * order, and only after the bubble game has set `_is_lfr_show`. Init first resets every visual to
 * its default, then TwoInit reapplies the saved state, then it starts the bubble game. Each
 * accepted item is removed from the inventory and the saved prop list and plays its use animation.
 * A tween then reveals the item, records it and bumps `_thinkindex`. The last item runs ZC, which
 * hands off to the other two NPC services and moves the camera.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Npc_dxj_Service : MonoBehaviour,IInit
{
    Pass12_Data_New data_New;
    public GameControl_qipao_pass12 _game;

    /// <summary>
    /// `_itemani`, `_items` and `_item_end_pos` are parallel lists indexed by item slot 0–3, and
    /// `_is_use_state` uses the same slot index.
    /// </summary>
    public List<Animator> _itemani;
    public List<GameObject> _items;
    public List<Vector3> _item_end_pos;
    /// <summary>
    /// Local position every unused item is placed at before it is revealed.
    /// </summary>
    public Vector3 _itemstartPos;

    [Space(10)]
    public List<GameObject> _list_legs;
    ZCService _zc;

    [Space(20)]
    public List<GameObject> _list_state;

    [Space(10)]
    public List<UseItemAni> _useanis;






    

    public void Init()
    {
        data_New = Pass12Service_New.instance.data;
        _zc = Pass12Service_New.instance._zc;
        // The order matters: First_GameInit resets everything, then TwoInit overrides it from the
        // saved data, so restored progress wins over the defaults.
        First_GameInit();
        TwoInit();
        _game.StartGame();
    }

    void InitItem()
    {
       

        
    }
    public void First_GameInit()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].transform.localScale = Vector3.zero;
            _itemani[i].enabled = true;

        }
        ShowStateleg(0);
        ShowState(0);

        for (int i = 0; i < _useanis.Count; i++)
        {
            _useanis[i].Init();
        }

    }
    public void TwoInit()
    {
        for(int i = 0;i<_items.Count;i++)
        {
            // A used item keeps its animator off and sits at full scale at its end position. An
            // unused item has its animator on and sits at scale zero at the start position.
            _itemani[i].enabled = !data_New._is_use_state[i];
            _items[i].transform.localScale = data_New._is_use_state[i] ? Vector3.one : Vector3.zero;
            _items[i].transform.localPosition = data_New._is_use_state[i] ? _item_end_pos[i] : _itemstartPos;
        }
        // Once the final item has been used, all state objects stay hidden. This matches what ZC's
        // callback does.
        if(data_New._is_use_xmq)
        {
            ShowState(-1);
        }

    }

    void Btn_Useitem_1200_End()
    {
        // The same flag is already checked in Btn_ClickDXJ before this method is reached.
        if (data_New._is_lfr_show)
        {
            _useanis[0].PlayShow(null,0.3f,0.15f);
            // Timeline: at 0.35 s the item appears, its animator bool is set, the slot is
            // recorded, `_thinkindex` is incremented and leg 1 is shown. At 0.6 s leg 0 returns,
            // so leg 1 is visible for about 0.25 s.
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.35f);
            seq.AppendCallback(delegate {
                _items[0].transform.localScale = Vector3.one;
                _itemani[0].SetBool("isgu", true);
                data_New._is_use_state[0] = true;
                data_New._thinkindex++;
                ShowStateleg(1);
                
            });
            seq.InsertCallback(0.6f,delegate {
                ShowStateleg(0);
            });
            
            
           

        }
    }
    void Btn_Useitem_1201_End()
    {
        _useanis[1].PlayShow(null,0.3f,0.15f);

        // Same timeline as item 1200: the reveal comes at 0.35 s and the leg resets at 0.6 s.
        Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.35f);
            seq.AppendCallback(delegate {
                _items[1].transform.localScale = Vector3.one;
                _itemani[1].SetBool("isxiuqiu", true);
                data_New._is_use_state[1] = true;
                data_New._thinkindex++;
                ShowStateleg(1);
                
            });
            seq.InsertCallback(0.6f,delegate {
                ShowStateleg(0);
            });
            
    }
    void Btn_Useitem_1202_End()
    {
        _useanis[2].PlayShow(null,0.3f,0.15f);

        Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.35f);
            seq.AppendCallback(delegate {
                _items[2].transform.localScale = Vector3.one;
                _itemani[2].SetBool("isjianzi", true);
                data_New._is_use_state[2] = true;
                data_New._thinkindex++;
                ShowStateleg(1);
            });
            seq.InsertCallback(0.6f,delegate {
                ShowStateleg(0);
            });
    }
    void Btn_Useitem_1203_Fail()
    {
       
    }
    void Btn_Useitem_1203_End()
    {
        // The final item has no reveal tween. ZC runs from the use animation's completion
        // callback.
        _useanis[3].PlayShow(delegate
        {
            ZC();
        },0.3f,0.15f);

    }
    public void Btn_ClickDXJ()
    {
        // Clicks do nothing until the bubble game's JumpGame has set this flag.
        if (!data_New._is_lfr_show)
        {
            return;
        }
        InventoryItem _curItem = InventoryManager.instance.curChooseItem;
        if (_curItem == null)
        {
            return;
        }




         // Each branch also requires the previous slot to be used. For example, with states
         // [true,false,false,false] only item 1201 matches. Selecting 1200 or 1202 then falls
         // through every branch and nothing happens.
         if (!data_New._is_use_state[0] && _curItem.Inventory.Id == 1200)
        {
            // Every accepted branch plays the same clip, removes the item from the inventory and
            // the saved prop list, and only then starts its animation.
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError,
                    true,1);
            InventoryManager.instance.RemoveInventoryItem(_curItem);
            Pass12Service_New.instance.data._propList.Remove(_curItem.Inventory.Id);
            Btn_Useitem_1200_End();
        }

        else if (!data_New._is_use_state[1] && data_New._is_use_state[0] && _curItem.Inventory.Id == 1201)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError,
                    true,1);
            InventoryManager.instance.RemoveInventoryItem(_curItem);
            Pass12Service_New.instance.data._propList.Remove(_curItem.Inventory.Id);
            Btn_Useitem_1201_End();
        }
        else if (!data_New._is_use_state[2] && data_New._is_use_state[1] && _curItem.Inventory.Id == 1202)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError,
                    true,1);
            InventoryManager.instance.RemoveInventoryItem(_curItem);
            Pass12Service_New.instance.data._propList.Remove(_curItem.Inventory.Id);
            Btn_Useitem_1202_End();
        }
        else if (!data_New._is_use_state[3] && data_New._is_use_state[2] && _curItem.Inventory.Id == 1203)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError,
                    true,1);
            InventoryManager.instance.RemoveInventoryItem(_curItem);
            Pass12Service_New.instance.data._propList.Remove(_curItem.Inventory.Id);
            Btn_Useitem_1203_End();
        }




       
    }
    void ShowStateleg(int index)
    {
        for (int i = 0; i < _list_legs.Count; i++)
        {
            _list_legs[i].SetActive(false);
        }
        // A negative index hides every leg. Any other index must lie inside the list.
        if (index >= 0)
        {
            _list_legs[index].SetActive(true);
        }
    }
    public void ShowState(int index)
    {
        for (int i = 0; i < _list_state.Count; i++)
        {
            _list_state[i].SetActive(false);
        }

        if (index > -1)
        {
            _list_state[index].SetActive(true);
        }
    }

    public void ZC()
    {
        // Both flags are set before the show starts, so a later TwoInit in this service or the
        // other NPC services already sees the final arrangement.
        data_New._is_use_xmq = true;
        data_New._thinkindex++;
        // The first callback switches the other two NPCs, hides this NPC and moves the camera by
        // 300. The second opens dialogue entry 4. Npc_lfr_Service.TwoInit repeats the camera move
        // and dialogue on restore.
        _zc.PlayShow(delegate
        {
            Pass12Service_New.instance._Npc_llr_Service.ShowState(1);
            Pass12Service_New.instance._Npc_zyn_Service.ShowState(0);
            ShowState(-1);
            Pass12Service_New.instance.MoveCamrea(300f,true);
        },

            delegate {
                Pass12Service_New.instance._chatservice._LFR[4].ShowString_duihua(true);

        }
        );


    }
}
