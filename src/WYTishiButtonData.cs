/*
 * Carries what one prompt button needs: its number, an optional label, an optional mark string and
 * one of two callback forms, either a handler delegate that takes a string or a numeric target.
 * Six constructors cover the combinations.
 */
using UnityEngine;

public class WYTishiButtonData
{
    public int buttonNumber;
    public string buttonLabel;
    public WYEventHandler.HandlerHavePremString callBackHander;
    public string callBackMark;
    /// <summary>
    /// Stays -100 when a constructor takes no numeric target. The handler constructors leave it at
    /// -100 and the numeric ones leave callBackHander null, so no constructor sets both.
    /// </summary>
    public int callBackTCNumber = -100;

    public WYTishiButtonData(int buttonNumber)
    {
        this.buttonNumber = buttonNumber;
    }
    public WYTishiButtonData(int buttonNumber,string buttonLabel)
    {
        this.buttonNumber = buttonNumber;
        this.buttonLabel = buttonLabel;
    }

    public WYTishiButtonData(int buttonNumber, WYEventHandler.HandlerHavePremString hander, string callBackMark=null)
    {
        this.buttonNumber = buttonNumber;
        this.callBackHander = hander;
        this.callBackMark = callBackMark;
    }
    public WYTishiButtonData(int buttonNumber, string buttonLabel, WYEventHandler.HandlerHavePremString hander, string callBackMark = null)
    {
        this.buttonNumber = buttonNumber;
        this.buttonLabel = buttonLabel;
        this.callBackHander = hander;
        this.callBackMark = callBackMark;
    }

    public WYTishiButtonData(int buttonNumber, int callBackTCNumber, string callBackMark = null)
    {
        this.buttonNumber = buttonNumber;
        this.callBackTCNumber = callBackTCNumber;
        this.callBackMark = callBackMark;
    }

    public WYTishiButtonData(int buttonNumber, string buttonLabel, int callBackTCNumber, string callBackMark = null)
    {
        this.buttonNumber = buttonNumber;
        this.buttonLabel = buttonLabel;
        this.callBackTCNumber = callBackTCNumber;
        this.callBackMark = callBackMark;
    }
}
