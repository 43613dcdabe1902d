/*
 * One page of item slots. ShowItem shows the first n slots and records n in _ActiveCount, which
 * ItemInfoPalService uses to fill them. Slot clicks go up through CallMainPal to the parent
 * service.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInfoPagePalService : MonoBehaviour
{
    public List<ItemInfoService> _list_ItemInfos;
    private ItemInfoPalService _IetmInfoPal;

    public void SetTrna(ItemInfoPalService _parentTrna)
    {
        _IetmInfoPal = _parentTrna;
    }

    public int _ActiveCount { get; set; }

    private void Awake()
    {
    }

    private void Start()
    {
        // Pages are created as children of ItemInfoPalService, so the parent holds it.
        _IetmInfoPal = transform.parent.GetComponent<ItemInfoPalService>();
    }

    public void ShowItem(int _showCount)
    {
        for (int i = 0; i < _list_ItemInfos.Count; i++)
        {
            _list_ItemInfos[i].HideSelf();
        }

        // _showCount must not be larger than the number of slots in the list.
        for (int i = 0; i < _showCount; i++)
        {
            _list_ItemInfos[i].ShowSelf();
        }

        _ActiveCount = _showCount;
    }

    public void HideSelf()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowSelf()
    {
        this.transform.localScale = Vector3.one;
        this.gameObject.SetActive(true);
    }

    public void CallMainPal(ItemInfo _info)
    {
        _IetmInfoPal.CallInfoPalShow(_info);
    }
}
