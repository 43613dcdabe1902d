using UnityEngine;

public static class MyUtils
{
    private static readonly string[] chineseNumbers = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };

    public static bool IsAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    public static bool IsiOS
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    public static bool IsEditor
    {
        get { return Application.isEditor; }
    }

    /// <summary>
    /// The Chinese numeral of 0 to 10, e.g. 3 gives "三"; larger numbers are built by the caller.
    /// </summary>
    public static string getChineseNumberical(int _number)
    {
        return chineseNumbers[_number];
    }
}
