/*
 * Reads the current time, either as Unix milliseconds or as local-time text in a fixed or
 * caller-given format.
 */
using UnityEngine;
using System;


public class WYTimeChange
{
    /// <summary>
    /// 指示返回的时间类型，年月日
    /// </summary>
    public const int timeType_YYMMDD = 0;

    /// <summary>
    /// 指示返回的时间类型，时分秒
    /// </summary>
    public const int timeType_HHMMSS = 1;

    //获取系统时间1
    public static long getNowTimeMilliseconds()
    {

        // Counts milliseconds since the Unix epoch in UTC; the cast truncates the fraction.
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

    }

    //获取系统时间2(按格式字符串)
    public static string getNowTimeDate(string type)
    {

        return DateTime.Now.ToString(type);

    }

    //获取系统时间3
    public static string getNowTimeDate(int type)
    {
        if (type == timeType_YYMMDD)
        {

            return DateTime.Now.ToString("yyyy-MM-dd");
        }
        else if (type == timeType_HHMMSS)
        {

            // The colons in these formats are full-width characters, so they appear literally
            // rather than as the culture's time separator. A type other than 0 or 1 falls through
            // to the full stamp with four fractional-second digits.
            return DateTime.Now.ToString("HH：mm：ss");

        }
        else
        {

            return DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff");

        }

    }
}
