/*
 * Ends the pick-up animation by marking the prop picked up and showing it, running the over-event
 * only in Normal style.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 特殊的道具按钮
/// </summary>
public class PassTL3_propbutton : PropButtonService
{
    protected override void overAnimation()
    {
        isPickUp = true;
        showProp();
        if (excuteOverEventStyle == ExcuteOverEventStyle.Normal)
        {
            checkOverEvent();
        }
    }
}
