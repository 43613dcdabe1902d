/*
 * One owned copy of an item, wrapping a shared Inventory definition; list removal matches these
 * wrappers by reference.
 */
using UnityEngine;

public class InventoryItem
{
    private Inventory inventory;

    public Inventory Inventory
    {
        get
        {
            return inventory;
        }

        set
        {
            inventory = value;
        }
    }
}
