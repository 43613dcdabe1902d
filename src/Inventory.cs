/*
 * Item definition holding an id, a name and an icon sprite name. InventoryManager builds one per
 * table row, keyed by Id, and every owned copy of that item shares it.
 */
using UnityEngine;

public class Inventory
{
    private int m_id;
    private string m_name;
    private string m_icon;

    public int Id
    {
        get
        {
            return m_id;
        }

        set
        {
            m_id = value;
        }
    }

    public string Name
    {
        get
        {
            return m_name;
        }

        set
        {
            m_name = value;
        }
    }

    public string Icon
    {
        get
        {
            return m_icon;
        }

        set
        {
            m_icon = value;
        }
    }
}
