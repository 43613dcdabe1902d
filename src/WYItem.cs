/*
 * View for one list row. changeContent records the row index and links this item and the
 * WYAttributeModel to each other, unlinking the previously bound model so it stops pointing at a
 * reused item. It then passes each data slot to the WYModel at the same index, hiding models whose
 * slot is null.
 */
using UnityEngine;
public class WYItem : MonoBehaviour
{
    public GameObject mainObj;
    [HideInInspector]
    public int dataIndex = -1;
    protected WYAttributeModel attributeModel;
    protected MonoBehaviour fatherService;
    public WYModel[] models;
    public virtual void changeContent(int index, WYAttributeModel data, MonoBehaviour father)
    {
        dataIndex = index;
        if (attributeModel != null)
        {
            attributeModel.item = null;
        }
        attributeModel = data;
        attributeModel.item = this;
        fatherService = father;
        // data.dataModel must have at least models.Length slots (oneItemHaveDate), or the lookup
        // throws.
        for (int i = 0; i < models.Length; i++)
        {
            if (data.dataModel[i] == null)
            {
                models[i].mainObj.SetActive(false);
            }
            else
            {
                models[i].mainObj.SetActive(true);
                models[i].changeContent(index, i, data.dataModel[i], this);
            }
        }
    }
}
