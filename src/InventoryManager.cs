/*
 * Holds the item definitions loaded from the ExcelAsset/inventory asset and the list of items the
 * player owns, reached through a static instance set in Awake. Each list change fires
 * OnInventoryChange with Reset, Add or Remove. At least one handler must be subscribed, because
 * the event is invoked without a null check and throws otherwise. Owned items are wrappers built
 * from ids, so the same id may appear several times.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    public Dictionary<int,Inventory> inventoryDic = new Dictionary<int,Inventory>();

    public List<InventoryItem> inventoryItemList = new List<InventoryItem>();

    public static InventoryManager instance;

    public InventoryItem curChooseItem;

    public delegate void OnInventoryChangeEvent(InventoryChangeType _inventoryChangeType);

    public event OnInventoryChangeEvent OnInventoryChange;    

    public void Awake()
    {
        instance = this;
        ReadInventoryInfo();
    }

    /// <summary>
    /// 读取物品信息
    /// </summary>
    private void ReadInventoryInfo()
    {
        // Add throws on a duplicate Id in the table. A missing asset leaves dataAsset null, and
        // the loop then throws.
        ExcelDataAsset dataAsset = Resources.Load<ExcelDataAsset>("ExcelAsset/inventory");
        for (int i = 0; i < dataAsset.excelDatas.Length; i++)
        {
            Inventory item = new Inventory();
            item.Id = dataAsset.excelDatas[i].Id;
            item.Name = dataAsset.excelDatas[i].Name;
            item.Icon = dataAsset.excelDatas[i].Icon;
            inventoryDic.Add(item.Id, item); 
        } 
    }

    /// <summary>
    /// 在数据中读取玩家拥有的物品信息
    /// </summary>
    public void ReadOwnInventoryInData(List<int> _propIdList)
    {
        inventoryItemList.Clear();
        for (int i = 0; i < _propIdList.Count; i++)
        {
            inventoryItemList.Add(ChangePropIdToInventoryItem(_propIdList[i]));
        }
        OnInventoryChange.Invoke(InventoryChangeType.Reset);
        InventoyUIManager.instance.OpenShow();
    }

    public void AddInventoryItem(InventoryItem _item)
    {
        inventoryItemList.Add(_item);
        OnInventoryChange.Invoke(InventoryChangeType.Add);
    }
    public void AddInventoryItem(int _propId)
    {
        inventoryItemList.Add(ChangePropIdToInventoryItem(_propId));
        OnInventoryChange.Invoke(InventoryChangeType.Add);
    }

    public void RemoveInventoryItem(InventoryItem _item)
    {
        inventoryItemList.Remove(_item);
        OnInventoryChange.Invoke(InventoryChangeType.Remove);
    }

    public void RemoveInventoryItem(int _propId)
    {
        // If the chosen item has this id, that exact instance is removed, otherwise the first match.
        if (curChooseItem == null || !(curChooseItem.Inventory.Id == _propId))
        {
            for (int i = 0; i < inventoryItemList.Count; i++)
            {
                if (inventoryItemList[i].Inventory.Id == _propId)
                {
                    inventoryItemList.Remove(inventoryItemList[i]);
                    break;
                }
            }
        }
        else
        {
            inventoryItemList.Remove(curChooseItem);
        }
        // The Remove event fires even when no item with this id was found.
        OnInventoryChange.Invoke(InventoryChangeType.Remove);
    }

    /// <summary>
    /// Each call makes a new wrapper around the shared definition. An id missing from inventoryDic
    /// throws KeyNotFoundException.
    /// </summary>
    private InventoryItem ChangePropIdToInventoryItem(int _propId)
    {
        InventoryItem item = new InventoryItem();
        item.Inventory = inventoryDic[_propId];
        return item;
    }

    /// <summary>
    /// 测试用
    /// </summary>
    private void Update()
    {

        // P adds a random id from 100 to 108, since the int upper bound is exclusive; an id absent
        // from the table is added with a null Inventory. D removes a random owned item.
        if (Input.GetKeyDown(KeyCode.P))
        {
            int index = Random.Range(100, 109);
            Inventory inventory = null;
            inventoryDic.TryGetValue(index, out inventory);
            InventoryItem item = new InventoryItem();
            item.Inventory = inventory;
            AddInventoryItem(item);
        }
            
        if (Input.GetKeyDown(KeyCode.D))
        {
            if (inventoryItemList.Count == 0)
                return;

            int index = Random.Range(0, inventoryItemList.Count);
            RemoveInventoryItem(inventoryItemList[index]);
        }
    }
}
