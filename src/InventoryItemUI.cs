/*
 * Displays one inventory slot: the item's icon sprite, plus a highlight background and an enlarged
 * icon while the slot is chosen. Clicking a filled slot asks InventoyUIManager to choose this
 * slot, or to clear the choice if it is already chosen. ShowChooseState applies the matching
 * visual state.
 */
using UnityEngine;

public class InventoryItemUI : MonoBehaviour
{
    private UISprite inventorySprite;

    private GameObject bg_chooseObj;

    public InventoryItem item;

    public bool isChoose;

    /// <summary>
    /// The child object is looked up by name on first use and then cached. If a child with that
    /// name is missing, Find returns null and this access throws.
    /// </summary>
    private UISprite InventorySprite
    {
        get
        {
            if (inventorySprite == null)
            {
                inventorySprite = transform.Find("inventory").GetComponent<UISprite>();
            }
            return inventorySprite;
        }
    }

    private GameObject Bg_chooseObj
    {
        get
        {
            if (bg_chooseObj == null)
            {
                bg_chooseObj = transform.Find("bg_choose").gameObject;
            }
            return bg_chooseObj;
        }
    }

    /// <summary>
    /// item.Inventory must be set, because its Icon names the sprite that is shown.
    /// </summary>
    public void SetInventoryItem(InventoryItem _item)
    {
        item = _item;
        InventorySprite.gameObject.SetActive(true);
        InventorySprite.spriteName = item.Inventory.Icon;
    }

    public void Clear()
    {
        item = null;
        InventorySprite.gameObject.SetActive(false);
    }

    public void OnClick()
    {
        if(item != null)
        {
            if (!isChoose)
            {
                InventoyUIManager.instance.SetChooseItem(this);
            }
            else
            {
                InventoyUIManager.instance.SetChooseItem(null);
            }
        }
    }

    public void ShowChooseState(bool _isChoose)
    {
        if (_isChoose)
        {
            isChoose = true;
            Bg_chooseObj.SetActive(true);
            InventorySprite.transform.localScale = Vector3.one*1.1f;
        }
        else
        {
            isChoose = false;
            Bg_chooseObj.SetActive(false);
            InventorySprite.transform.localScale = Vector3.one;
        }
    }
}
