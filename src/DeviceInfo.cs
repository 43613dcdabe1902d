/*
 * Static helpers that match the device model string reported by Unity against fixed model
 * identifiers, and compute the screen's height-to-width ratio as an integer.
 */
using UnityEngine;

public static class DeviceInfo
{

    public static string CurrentDeviceModel()
    {
        return SystemInfo.deviceModel;
    }

    //刘海屏
    public static bool Flag_ExternScreen()
    {
        // True only for an exact match with one of these three model strings.
        if (CurrentDeviceModel().CompareTo("iPhone10,3") == 0 ||
            CurrentDeviceModel().CompareTo("iPhone10,6") == 0 ||
            CurrentDeviceModel().CompareTo("vivo vivo Y85A") == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// iphoneXR
    /// </summary>
    /// <returns></returns>
    public static bool IS_iphoneXR()
    {
        if (CurrentDeviceModel().CompareTo("iPhone11,8") == 0) { return true; }
        return false;
    }
    public static bool IS_iphoneX()
    {
        if (CurrentDeviceModel().CompareTo("iPhone10,3") == 0) { return true; }
        return false;
    }
    public static bool IS_iphoneXS()
    {
        if (CurrentDeviceModel().CompareTo("iPhone11,2") == 0) { return true; }
        return false;
    }
    public static bool IS_iphoneXSMax()
    {
        if (CurrentDeviceModel().CompareTo("iPhone11,6") == 0) { return true; }
        return false;
    }


    public static int CurrentScreenRatio()
    {
        // Height over width times 100, truncated: a 1125x2436 screen gives 2436/1125*100 = 216.5,
        // returned as 216.
        return (int)((float)Screen.height / (float)Screen.width * 100f);
    }
}
