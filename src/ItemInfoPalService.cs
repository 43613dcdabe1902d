/*
 * Builds and pages the item panel. ItemInfoSystemInit destroys the old pages and splits the module
 * count into pages of at most 8. It creates a page per chunk, fills the slots in module order and
 * refreshes the arrows. Module i lands on page i / 8, slot i % 8, which NumberYinshe relies on
 * when IsPickdItemInfoFlash opens picked items. That call needs ItemInfoSystemInit to have run
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ItemInfoPalService : MonoBehaviour
{
    public const int _MaxCount = 8;

    private List<ItemInfoPagePalService> _list_pagePal;
    private Dictionary<int, bool> _Dic_Picked;
    private List<ItemInfoModule> _itemMoudles;

    public ItemInfoBtnService _ItemInfoBtnService;

    public ItemInfoShowPal _ItemInfoShowPalService;
    public int ItemInfoCount { get; set; }
    public int _CurPageIndex { get; set; }

    public int _GetPageCount
    {
        get { return _list_pagePal.Count; }
    }

    public GameObject _ItemInfoPageObj;

    public void NumberYinshe(int _index)
    {
        // For example, index 19 gives page 2, slot 3; integer division already rounds down.
        int index1 = Mathf.FloorToInt(_index / 8);

        int index2 = _index % 8;

        _list_pagePal[index1]._list_ItemInfos[index2].OpenShow();
    }

    private void InAllItemInfo()
    {
        Queue<ItemInfoModule> _lqueue = new Queue<ItemInfoModule>();

        for (int i = 0; i < ItemInfoCount; i++)
        {
            // The queue keeps module order, so slots fill page by page in that same order.
            _lqueue.Enqueue(_itemMoudles[i]);
        }

        for (int i = 0; i < _list_pagePal.Count; i++)
        {
            for (int j = 0; j < _list_pagePal[i]._ActiveCount; j++)
            {
                // Exactly as many modules are dequeued as there are active slots, and the active
                // slots add up to ItemInfoCount.
                ItemInfoModule _info = _lqueue.Dequeue();

                _list_pagePal[i]._list_ItemInfos[j].CreatItenInfo(_info._sname, _info._sinfo, _info._name);

                // Every slot starts closed; NumberYinshe opens the picked ones later.
                _list_pagePal[i]._list_ItemInfos[j].CloseShow();
            }
        }
    }

    public void CreatItemInfoPagePal()
    {
        List<int> _numvers = Choosetool(ItemInfoCount);

        _list_pagePal = new List<ItemInfoPagePalService>();

        for (int i = 0; i < _numvers.Count; i++)
        {
            ItemInfoPagePalService _infoPagePal = GetItemInfoPagePalService();
            _infoPagePal.ShowItem(_numvers[i]);
            _list_pagePal.Add(_infoPagePal);
        }

        ShowPageofIndex(0);
    }

    private List<int> Choosetool(int _Count, int _maxcount = ItemInfoPalService._MaxCount)
    {
        List<int> _listNumver = new List<int>();

        // For example, 19 gives [8, 8, 3], 16 gives [8, 8], and 0 gives [0], a single empty page.
        while (_Count > _maxcount)
        {
            _listNumver.Add(_maxcount);

            _Count -= _maxcount;
        }

        _listNumver.Add(_Count);

        return _listNumver;
    }

    public ItemInfoPagePalService GetItemInfoPagePalService()
    {
        GameObject _obj = Object.Instantiate(_ItemInfoPageObj);
        _obj.transform.SetParent(transform);
        // Each new page sits under this object at local (0, 50) with scale one.
        _obj.transform.localPosition = new Vector3(0, 50);

        _obj.transform.localScale = Vector3.one;

        return _obj.GetComponent<ItemInfoPagePalService>();
    }

    public void ShowPageofIndex(int _index)
    {
        for (int i = 0; i < _list_pagePal.Count; i++)
        {
            _list_pagePal[i].HideSelf();
        }

        // _index must lie between 0 and the page count minus 1; it is not checked.
        _CurPageIndex = _index;

        _list_pagePal[_index].ShowSelf();
    }

    public void CallInfoPalShow(ItemInfo _info)
    {
        _ItemInfoShowPalService.ShowPalChall(_info);
    }

    public void ItemInfoSystemInit(List<ItemInfoModule> _lmoulde)
    {
        if (this.transform.childCount > 0)
        {
            for (int i = this.transform.childCount - 1; i >= 0; i--)
            {
                // Removes every page from an earlier build. Destroy takes effect at the end of the
                // frame.
                Destroy(this.transform.GetChild(i).gameObject);
            }
        }

        _itemMoudles = _lmoulde;

        ItemInfoCount = _itemMoudles.Count;

        CreatItemInfoPagePal();

        InAllItemInfo();

        _ItemInfoBtnService.FlashBtnState();
    }

    public void IsPickdItemInfoFlash(Dictionary<int, bool> _Dic)
    {
        foreach (KeyValuePair<int, bool> kv in _Dic)
        {
            for (int i = 0; i < _itemMoudles.Count; i++)
            {
                // A module can list several ids, and a key matching several modules opens each of
                // them. False values open nothing.
                if (_itemMoudles[i].CheckTheIndexIshave(kv.Key))
                {
                    if (kv.Value)
                        NumberYinshe(i);
                }
            }
        }
    }
}
