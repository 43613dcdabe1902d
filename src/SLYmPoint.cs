/*
 * Analytics event ids sent through YMMgr.UMEvent. There are paired enter and leave ids for passes
 * 1 to 21, single ids for the opening animation, guide, buttons and resets, and a group for the
 * two-week feature. HowManyEnterTwoWeek maps an entry count onto one of three two-week ids.
 */
using UnityEngine;

public static class SLYmPoint
{
    /// <summary>
    /// Enter ids for passes 1 through 21; the number in each constant's name matches the number in
    /// its id string.
    /// </summary>
    public const string EnterPass1 = "WOpenPass1";
    public const string EnterPass2 = "WOpenPass2";
    public const string EnterPass3 = "WOpenPass3";
    public const string EnterPass4 = "WOpenPass4";
    public const string EnterPass5 = "WOpenPass5";
    public const string EnterPass6 = "WOpenPass6";
    public const string EnterPass7 = "WOpenPass7";
    public const string EnterPass8 = "WOpenPass8";
    public const string EnterPass9 = "WOpenPass9";
    public const string EnterPass10 = "WOpenPass10";
    public const string EnterPass11 = "WOpenPass11";
    public const string EnterPass12 = "WOpenPass12";
    public const string EnterPass13 = "WOpenPass13";
    public const string EnterPass14 = "WOpenPass14";
    public const string EnterPass15 = "WOpenPass15";
    public const string EnterPass16 = "WOpenPass16";
    public const string EnterPass17 = "WOpenPass17";
    public const string EnterPass18 = "WOpenPass18";
    public const string EnterPass19 = "WOpenPass19";
    public const string EnterPass20 = "WOpenPass20";
    public const string EnterPass21 = "WOpenPass21";

    /// <summary>
    /// Leave ids for the same 21 passes, numbered the same way as the enter ids.
    /// </summary>
    public const string LeavePass1 = "WLeavePass1";
    public const string LeavePass2 = "WLeavePass2";
    public const string LeavePass3 = "WLeavePass3";
    public const string LeavePass4 = "WLeavePass4";
    public const string LeavePass5 = "WLeavePass5";
    public const string LeavePass6 = "WLeavePass6";
    public const string LeavePass7 = "WLeavePass7";
    public const string LeavePass8 = "WLeavePass8";
    public const string LeavePass9 = "WLeavePass9";
    public const string LeavePass10 = "WLeavePass10";
    public const string LeavePass11 = "WLeavePass11";
    public const string LeavePass12 = "WLeavePass12";
    public const string LeavePass13 = "WLeavePass13";
    public const string LeavePass14 = "WLeavePass14";
    public const string LeavePass15 = "WLeavePass15";
    public const string LeavePass16 = "WLeavePass16";
    public const string LeavePass17 = "WLeavePass17";
    public const string LeavePass18 = "WLeavePass18";
    public const string LeavePass19 = "WLeavePass19";
    public const string LeavePass20 = "WLeavePass20";
    public const string LeavePass21 = "WLeavePass21";

    /// <summary>
    /// Single ids for the opening animation, new-player guide and several buttons;
    /// EnterOpenAnimation is sent by CheckService at startup. Each id is sent exactly as written,
    /// whatever the constant is called.
    /// </summary>
    public const string EnterOpenAnimation = "WEnterOpenAnimation";
    public const string PlayOpenAnimationLater = "WPlayOpenAnimationLater";
    public const string ClickStartGameBtn = "WClickStartGameBtn";
    public const string EnterTheNewPlayerGuide = "WEnterTheNewPlayerGuide";
    public const string ViewTheNewPlayerGuide = "WViewTheNewPlayerGuide";
    public const string JumpTheNewPlayerGuide = "WJumpTheNewPlayerGuide";
    public const string ClickTheOpenAnimationJumpBtn = "WClickTheOpenAnimationJumpBtn";
    public const string OpenThePointPal = "WOpenThePointPal";
    public const string RePlayTheGame = "WRePlayTheGame";
    public const string ClickCopyGroupNumber = "WClickCopyGroupNumber";
    public const string ClickPlayerReward = "WClickPlayerReward";
    public const string PassReset = "WPassReset";
    public const string HomeResrt = "WHomeReset";

    /// <summary>
    /// Three ids chosen by HowManyEnterTwoWeek, plus a separate id for counting clicks on the
    /// two-week button.
    /// </summary>
    public const string FirstEnterTwoWeek = "WFirstEnterTwoWeek";
    public const string SecondEnterTwoWeek = "WSecondEnterTwoWeek";
    public const string ThridEnterTwoWeek = "WThridEnterTwoWeek";
    public const string ClickTwoWeekBtnCount = "WClickTwoWeekBtnCount";

    public static void HowManyEnterTwoWeek(int _count)
    {
        // A count of 0 sends nothing, and 1 and 2 send the first and second entry ids. Every other
        // value, 3 upward and also any negative count, sends the third-entry id; for example, a
        // count of 7 sends ThridEnterTwoWeek.
        switch (_count)
        {
            case 0:
                break;
            case 1:
                YMMgr.instance.UMEvent(SLYmPoint.FirstEnterTwoWeek);
                break;
            case 2:
                YMMgr.instance.UMEvent(SLYmPoint.SecondEnterTwoWeek);
                break;
            default:
                YMMgr.instance.UMEvent(SLYmPoint.ThridEnterTwoWeek);
                break;
        }
    }
}
