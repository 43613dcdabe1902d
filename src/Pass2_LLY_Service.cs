/*
 * Handles the LLY character. It shows state 0 by default and state 1 once isMilordGetDeadPaper is
 * set. Its click uses Pass4Data._chatstate to choose between playing the next chat line and
 * accepting item 405, and it does nothing once isOrderMandarin is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass2_LLY_Service : MonoBehaviour, IInit
{
    private Pass4Data data;
    [Space(20)]
    public List<GameObject> _list_states;
    public void Init()
    {
        data = Pass4Service.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        choosestates(0);
    }
    public void TwoInit()
    {
        if (data.isMilordGetDeadPaper)
        {
            choosestates(1);
        }
    }
    public void choosestates(params int[] _states)
    {
        for (int i = 0; i < _list_states.Count; i++)
        {
            _list_states[i].SetActive(false);
        }
        for (int i = 0; i < _states.Length; i++)
        {
            _list_states[_states[i]].SetActive(true);
        }
    }
    public void Btn_ClickLLY()
    {
        if(data.isOrderMandarin)return;
        // Chat state 0 plays the chat only until isWritten is set; states 1 and 3 always play it.
        if(data._chatstate==0)
        {
            if(!data.isWritten)
                Pass4Service.instance._Pass2_chatService.PlayChat();
            return;
        }
        if(data._chatstate==3||data._chatstate==1)
        {
            Pass4Service.instance._Pass2_chatService.PlayChat();
            return;
        }
        // Any other chat state, such as 2, expects item 405 to be the chosen item.
        if(!data.isMilordGetDeadPaper)
        {
            var curItem = InventoryManager.instance.curChooseItem;
            // curItem is null-checked first, so the Id read is skipped when nothing is chosen; any
            // other item plays the error sound.
            if (curItem == null || InventoryManager.instance.inventoryItemList.Count == 0||curItem.Inventory.Id!=405)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
            }
            else
            {
                if(curItem.Inventory.Id==405)
                {
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);

                    // Removes the item from both the inventory and the saved propList, moves the
                    // chat to state 3 and marks the paper as given, so later clicks take the chat
                    // branch above.
                    InventoryManager.instance.RemoveInventoryItem(curItem);
                    Pass4Service.instance.data.propList.Remove(curItem.Inventory.Id);
                    data._chatstate = 3;
                    data.isMilordGetDeadPaper = true;
                    choosestates(1);
                    Pass4Service.instance._Pass2_chatService.init();
                }

            }


        }
       

    }
}
