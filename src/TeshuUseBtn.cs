/*
 * Prop-use button that accepts the chosen item only if its Id belongs to a group in _newListgroup
 * that has not been used yet. Each group can be consumed once. A successful use marks the group,
 * counts it in curUseCount, and hides mainObj once the count reaches the number of groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ListgropInfo
{
    /// <summary>
    /// Item Ids accepted by this group; _is_use marks the group as consumed.
    /// </summary>
    public List<int> Groplist;
    public bool _is_use;
}

public class TeshuUseBtn : PropUseButtonService
{
    public List<ListgropInfo> _newListgroup;

    private Stack<ListgropInfo> _BianhuanSta;
    int _index;
    int _count;

    private void QueInit()
    {
        if (_BianhuanSta == null)
        {
            _BianhuanSta = new Stack<ListgropInfo>();
        }
        else
        {
            _BianhuanSta.Clear();
        }
    }

    public void OpenInit()
    {
        for (int i = 0; i < _newListgroup.Count; i++)
        {
            _newListgroup[i]._is_use = false;
        }
    }

    public override void buttonClick_use()
    {
        // Fails when no item is selected or the inventory is empty.
        if (InventoryManager.instance.curChooseItem == null || InventoryManager.instance.inventoryItemList.Count == 0)
        {
            overClick(false);
            return;

        }
        curUsePropId = InventoryManager.instance.curChooseItem.Inventory.Id;

        QueInit();
        // Unused groups are pushed in list order, so the search below checks the last group first.
        // Example: with groups {601,602} and {603} and item 602 chosen, {603} is popped, then
        // {601,602} matches and is marked used.
        for (int i = 0; i < _newListgroup.Count; i++)
        {
            if (!_newListgroup[i]._is_use)
            {
                _BianhuanSta.Push(_newListgroup[i]);
            }
        }

        while (_BianhuanSta.Count > 0)
        {
            if (_BianhuanSta.Peek().Groplist.Contains(InventoryManager.instance.curChooseItem.Inventory.Id))
            {
                break;
            }
            else
            {
                _BianhuanSta.Pop();

                if (_BianhuanSta.Count == 0)
                {
                    overClick(false);
                    return;
                }
            }
        }

        curUseCount++;
        _BianhuanSta.Peek()._is_use = true;

        overClick(true);
        checkButtonState();
        PassManageService.instance_base.useProp(curUsePropId);

    }

    public override void checkButtonState()
    {
        if (curUseCount >= _newListgroup.Count)
        {
            mainObj.SetActive(false);
        }
        else
        {
            mainObj.SetActive(true);
        }
    }

    /// <summary>
    /// Restores a group as already used and re-initialises the button with the new count.
    /// </summary>
    public void OverInit(int _index)
    {

        _newListgroup[_index]._is_use = true;
        curUseCount++;
        init(curUseCount);
    }
}
