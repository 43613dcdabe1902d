/*
 * Pages the item panel through ItemInfoPalService and keeps the page label and both arrows matched
 * to the current page. FlashBtnState must run after each page change and only works once the pages
 * are built.
 */
using UnityEngine;

public class ItemInfoBtnService : MonoBehaviour
{
    public ItemInfoBtn _BtnL;
    public ItemInfoBtn _BtnR;
    public UILabel _lable;
    private int _Index;
    public ItemInfoPalService _ItemInfoPalService;

    private int GetPageCount
    {
        get
        {
            return _ItemInfoPalService._GetPageCount;
        }
    }

    private int GetCurPageIndex
    {
        get
        {
            return _ItemInfoPalService._CurPageIndex;
        }
    }

    public void Init()
    {
        _Index = 0;
    }

    public void BtnLCalling()
    {
        // There is no bounds check here; on the first page the left arrow is closed and cannot be
        // clicked.
        _ItemInfoPalService.ShowPageofIndex(GetCurPageIndex - 1);
        FlashBtnState();
    }

    public void BtnRCalling()
    {
        _ItemInfoPalService.ShowPageofIndex(GetCurPageIndex + 1);
        FlashBtnState();
    }

    public void FlashBtnState()
    {
        // Shows a 1-based page number. For example, index 1 of 3 pages gives 2/3.
        _lable.text = (GetCurPageIndex + 1).ToString() + "/" + GetPageCount.ToString();

        // With one page both arrows are off. Otherwise the first page turns off only the left
        // arrow, the last page only the right, and pages in between turn on both.
        if (GetPageCount == 1)
        {
            _BtnL.CloseShow();
            _BtnR.CloseShow();

            return;
        }
        if (GetCurPageIndex == 0)
        {
            _BtnL.CloseShow();
            _BtnR.OpenShow();
            return;
        }
        if (GetCurPageIndex > 0 && GetCurPageIndex < GetPageCount - 1)
        {
            _BtnL.OpenShow();
            _BtnR.OpenShow();
            return;
        }
        if (GetCurPageIndex == GetPageCount - 1)
        {
            _BtnR.CloseShow();
            _BtnL.OpenShow();
            return;
        }
    }
}
