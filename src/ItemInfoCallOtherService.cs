/*
 * Opens the item panel. It builds the panel from the module list first and then marks the picked
 * items, in that order, because marking needs the built pages.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInfoCallOtherService : MonoBehaviour
{
    public ItemInfoMainPal _IteminfoMainPal;

    public void ShowItemInfoPal(List<ItemInfoModule> _lmodule, Dictionary<int, bool> _dic)
    {
        _IteminfoMainPal.ShowPalCall(_lmodule);

        _IteminfoMainPal.ItemCheck(_dic);

        YMMgr.instance.UMEvent("WOpenThePointPal");
        
    }

    public void HideInfoPal()
    {
        _IteminfoMainPal.CLoseShow();
    }
}
