using System.Collections.Generic;
using UnityEngine;

public enum InventoryChangeType
{
    Add,
    Remove,
    Reset
}

/// <summary>
/// The inventory bar: one InventoryItemUI slot per held item, in InventoryManager's order. A tap
/// on a slot chooses its item (InventoryManager.curChooseItem); tapping it again, losing the item
/// or a reset clears the choice. More items than slots adds copies of the first slot to the grid.
/// </summary>
public class InventoyUIManager : MonoBehaviour
{
    public static InventoyUIManager instance;

    public GameObject mainObj;
    public UIGrid grid;
    public List<InventoryItemUI> itemUIs;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        InventoryManager.instance.OnInventoryChange += inventoryChange;
    }

    public void OpenShow()
    {
        mainObj.SetActive(true);
        refresh();
    }

    public void CloseShow()
    {
        mainObj.SetActive(false);
    }

    public void SetChooseItem(InventoryItemUI _itemUI)
    {
        InventoryManager.instance.curChooseItem = _itemUI == null ? null : _itemUI.item;
        refresh();
    }

    private void inventoryChange(InventoryChangeType _inventoryChangeType)
    {
        InventoryManager manager = InventoryManager.instance;
        if (_inventoryChangeType == InventoryChangeType.Reset || !manager.inventoryItemList.Contains(manager.curChooseItem))
        {
            manager.curChooseItem = null;
        }
        if (_inventoryChangeType == InventoryChangeType.Add)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_updateInventory);
        }
        refresh();
    }

    private void refresh()
    {
        List<InventoryItem> list = InventoryManager.instance.inventoryItemList;
        while (itemUIs.Count < list.Count)
        {
            GameObject obj = Instantiate(itemUIs[0].gameObject, itemUIs[0].transform.parent);
            obj.transform.localScale = Vector3.one;
            itemUIs.Add(obj.GetComponent<InventoryItemUI>());
        }
        for (int i = 0; i < itemUIs.Count; i++)
        {
            if (i < list.Count)
                itemUIs[i].SetInventoryItem(list[i]);
            else
                itemUIs[i].Clear();
            itemUIs[i].ShowChooseState(itemUIs[i].item != null && itemUIs[i].item == InventoryManager.instance.curChooseItem);
        }
        grid.Reposition();
    }
}
