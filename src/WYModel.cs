/*
 * Base cell view; the virtual changeContent here only stores the row index, slot index, data entry
 * and owning item.
 */
using UnityEngine;

public class WYModel : MonoBehaviour
{
    [HideInInspector]
    public int hangIndex;
    [HideInInspector]
    public int lieIndex;
    [HideInInspector]
    public WYDataModel data;
    [HideInInspector]
    public WYItem item;
    public GameObject mainObj;
    public virtual void changeContent(int h, int l, WYDataModel d, WYItem item)
    {
        hangIndex = h;
        lieIndex = l;
        data = d;
        this.item = item;
    }
}
