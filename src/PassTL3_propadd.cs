/*
 * Records collected eggs in the shared data and mirrors them into the inventory. AddProp marks one
 * slot and adds a prop id, RemoveProp clears everything after a wrong use, and Init shows each
 * slot on its matching button.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassTL3_propadd : MonoBehaviour
{
    public PassTL3_Data_New data_New;
    public static PassTL3_propadd instance;

    public PropButtonService[] propButtons;
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 添加道具
    /// </summary>
    /// <param name="_index"></param>
    public void AddProp(int _index)
    {
        // Stops at five, the slot count ResetData gives _chongziState.
        if (data_New._chongzicount >= 5)
        {
            return;
        }
        data_New._chongziState[_index] = true;
        data_New._chongzicount ++;
        data_New._propList.Clear();
        InventoryManager.instance.ReadOwnInventoryInData(data_New._propList);
        // The id is 1999 plus the updated count: the first egg gives 2000, the fifth 2004.
        data_New._propList.Add(1999 + data_New._chongzicount);
        InventoryManager.instance.ReadOwnInventoryInData(data_New._propList);
    }

    /// <summary>
    /// 缺少道具
    /// </summary>
    public void RemoveProp()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
        data_New._propList.Remove(InventoryManager.instance.curChooseItem.Inventory.Id);
        InventoryManager.instance.RemoveInventoryItem(InventoryManager.instance.curChooseItem);
        ResetState();
        Init();
        PassTL3_Service_New.instance.ShitouAndCaoInit();
        
        // The count is zeroed after the refresh calls; Init reads only _chongziState, which
        // ResetState has already cleared.
        data_New._chongzicount = 0;
    }

    /// <summary>
    /// 初始化显示道具
    /// </summary>
    public void Init()
    {
        // Index i reads _chongziState[i], so propButtons must not be longer than that array.
        for (int i = 0; i < propButtons.Length; i++)
        {
            propButtons[i].init(data_New._chongziState[i]);
        }
    }

    public void ResetState()
    {
        for (int i = 0; i < data_New._chongziState.Length; i++)
        {
            data_New._chongziState[i] = false;
        }
    }

}
