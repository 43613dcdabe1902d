/*
 * Popup window that scales its mainObj in and out over 0.2 seconds with the configurable eases, on
 * top of the base window logic.
 */
using DG.Tweening;
using UnityEngine;

public class PopupWindow_Puzzle : WYPopupWindow
{
    [Header("打开时曲线")]
    public Ease easeOpen = Ease.OutBack;
    [Header("关闭时曲线")]
    public Ease easeClose = Ease.InBack;

    public override void openWindows(WYWindow lastW = null, bool isAnimation = false, bool isRHome = true, bool isRData = true)
    {
        base.openWindows(lastW, isAnimation, isRHome, isRData);
        // Registers itself with HotKeyService on every open, animated or not.
        HotKeyService.instance.noWindows = this;

        if (isAnimation == false)
            return;

        mainObj.transform.localScale = Vector3.zero;
        mainObj.transform.DOScale(Vector3.one, .2f).SetEase(easeOpen);
    }

    public override void closeWindows(bool isAnimation = true, bool isReturnToLastWindow = true)
    {
        base.closeWindows(isAnimation, isReturnToLastWindow);

        // With animation, mainObj and zhezhaoObj are hidden only after the shrink completes.
        // Without it, they are hidden at once.
        if (isAnimation)
            mainObj.transform.DOScale(Vector3.zero, .2f).SetEase(easeClose).OnComplete(closeShow);
        else
            closeShow();
    }

    public virtual void closeShow()
    {
        if (mainObj != null)
            mainObj.SetActive(false);
        if (zhezhaoObj != null)
            zhezhaoObj.SetActive(false);
    }
}
