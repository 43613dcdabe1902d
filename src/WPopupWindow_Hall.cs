/*
 * Opens the window through the base class, then, only when animation is requested, grows mainObj
 * from zero scale to full size over 0.2 seconds using the configurable ease.
 */
using UnityEngine;
using DG.Tweening;
public class WPopupWindow_Hall : WYPopupWindow {
    public Ease ease = Ease.OutBack;
    public override void openWindows(WYWindow lastW = null, bool isAnimation = false,bool isRHome=true,bool isRData=true)
    {
        base.openWindows(lastW,isAnimation,isRHome,isRData);
        if (isAnimation == false) return;
        mainObj.transform.localScale = Vector3.zero;
        mainObj.transform.DOScale(Vector3.one, 0.2f).SetEase(ease);
    }
}
