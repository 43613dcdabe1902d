using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A place in a level an item of the inventory bar is used on: a tap uses the chosen item
/// (InventoryManager.curChooseItem). An item of needPropList is a success: the use is counted,
/// successEvent fires and the level takes the item (useProp); no item or another fires
/// failureEvent. The button hides once curUseCount reaches needPropList.Count.
/// </summary>
public class PropUseButtonService : MonoBehaviour
{
    public GameObject mainObj;
    public List<int> needPropList = new List<int>();
    public UnityEvent successEvent = new UnityEvent();
    public UnityEvent failureEvent = new UnityEvent();

    [HideInInspector]
    public int curUsePropId;
    [HideInInspector]
    public int curUseCount;

    public void init()
    {
        init(0);
    }

    /// <summary>
    /// Restores how many uses are done.
    /// </summary>
    public void init(int _curUseCount)
    {
        curUseCount = _curUseCount;
        checkButtonState();
    }

    private void OnClick()
    {
        buttonClick_use();
    }

    public virtual void buttonClick_use()
    {
        InventoryItem item = InventoryManager.instance.curChooseItem;
        if (item == null)
        {
            overClick(false);
            return;
        }
        curUsePropId = item.Inventory.Id;
        if (!needPropList.Contains(curUsePropId))
        {
            overClick(false);
            return;
        }
        curUseCount++;
        overClick(true);
        checkButtonState();
        PassManageService.instance_base.useProp(curUsePropId);
    }

    /// <summary>
    /// Only reaching the count hides the button, so a count set past it (AoYaoTCService's
    /// init(1000)) keeps the button for any number of uses.
    /// </summary>
    public virtual void checkButtonState()
    {
        mainObj.SetActive(curUseCount != needPropList.Count);
    }

    public void overClick(bool _isSuccess)
    {
        if (_isSuccess)
            successEvent.Invoke();
        else
            failureEvent.Invoke();
    }
}
