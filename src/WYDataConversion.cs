/*
 * Converts loosely typed values into typed ones without letting exceptions escape. Readers pull a
 * key from an IDictionary or a Hashtable and parse it, string parsers return 0 on bad input, and
 * split and join helpers move between delimited text and arrays. chineseCapital spells a digit
 * string in Chinese numerals by splitting it into groups of four, converting each group with
 * chineseChange and trimming zeros around the joins with quling. Most failures are caught, logged
 * with Debug.LogWarning and replaced by a default value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class WYDataConversion
{

    /// <summary>
    /// Holds the digit numerals, indexed by digit value, so strChnNames[7] is the numeral for 7.
    /// </summary>
    private static string strChnNames = "零一二三四五六七八九";
    /// <summary>
    /// Holds the place units, indexed by position from the right within a four-digit group. Index 0
    /// is never read, because chineseChange adds no unit to the last digit.
    /// </summary>
    private static string strDanwei = "个十百千";//权位


    /// <summary>
    /// Returns moren when the key is absent or its value is null, and otherwise the value's
    /// ToString(). The catch covers a null dictionary or a null key; it logs the error and returns
    /// moren.
    /// </summary>
    public static string dictionaryToString(IDictionary dictionary, string name, string moren = "")
    {
        try
        {
            if (!dictionary.Contains(name))
            {
                return moren;
            }
            if (dictionary[name] == null)
            {
                return moren;
            }
            return dictionary[name].ToString();
        }
        catch (Exception e)
        {
            Debug.LogWarning("dictionaryToString:" + e.ToString());
            return moren;
        }
        
    }


    /// <summary>
    /// Uses the same lookup as dictionaryToString, then stringToInt. A value that is present but
    /// not a valid int yields 0, not moren, because stringToInt handles the failure itself: with
    /// {"lv": "abc"} and moren 5 the result is 0 and a warning is logged.
    /// </summary>
    public static int dictionaryToInt(IDictionary dictionary, string name, int moren = 0)
    {
        try
        {
            if (!dictionary.Contains(name))
            {
                return moren;
            }
            if (dictionary[name] == null)
            {
                return moren;
            }
            return stringToInt(dictionary[name].ToString());
        }
        catch (Exception e)
        {
            Debug.LogWarning("dictionaryToInt:" + e.ToString());
            return moren;
        }
        
    }


    /// <summary>
    /// Float counterpart of dictionaryToInt; an unparsable value gives 0 rather than moren.
    /// </summary>
    public static float dictionaryToFloat(IDictionary dictionary, string name, float moren = 0)
    {
        try
        {
            if (!dictionary.Contains(name))
            {
                return moren;
            }
            if (dictionary[name] == null)
            {
                return moren;
            }
            return stringToFloat(dictionary[name].ToString());
        }
        catch (Exception e)
        {
            Debug.LogWarning("dictionaryToFloat:" + e.ToString());
            return moren;
        }
        
    }



    /// <summary>
    /// Long counterpart; the same 0-not-moren rule applies when the text is not a valid long.
    /// </summary>
    public static long dictionaryToLong(IDictionary dictionary, string name, long moren = 0)
    {
        try
        {
            if (!dictionary.Contains(name))
            {
                return moren;
            }
            if (dictionary[name] == null)
            {
                return moren;
            }
            return stringToLong(dictionary[name].ToString());
        }
        catch (Exception e)
        {
            Debug.LogWarning("dictionaryToLong:" + e.ToString());
            return moren;
        }
        
    }



    /// <summary>
    /// Converts through stringToBool, so only "1", "true" and "True" give true. A present value
    /// such as "TRUE" or "yes" returns false, not moren.
    /// </summary>
    public static bool dictionaryToBool(IDictionary dictionary, string name, bool moren = false)
    {
        try
        {
            if (!dictionary.Contains(name ))
            {
                return moren;
            }
            if (dictionary[name] == null)
            {
                return moren;
            }
            return stringToBool(dictionary[name].ToString());
        }
        catch (Exception e)
        {
            Debug.LogWarning("dictionaryToBool:" + e.ToString());
            return moren;
        }
        
    }


    /// <summary>
    /// Casts the value with as, so a value of another type also gives null. Callers cannot tell a
    /// missing key from a wrong type.
    /// </summary>
    public static IDictionary dictionaryTodictionary(IDictionary dictionary, string name)
    {
        try
        {
            if (!dictionary.Contains(name))
            {
                return null;
            }
            if (dictionary[name] == null)
            {
                return null;
            }
            return dictionary[name] as IDictionary;
        }
        catch (Exception e)
        {
            Debug.LogWarning("dictionaryTodictionary:" + e.ToString());
            return null;
        }
        
    }

    /// <summary>
    /// List counterpart of dictionaryTodictionary: a missing key, a null value and a non-IList
    /// value all give null.
    /// </summary>
    public static IList dictionaryTodictionaryList(IDictionary dictionary, string name)
    {
        try
        {
            if (!dictionary.Contains(name))
            {
                return null;
            }
            if (dictionary[name] == null)
            {
                return null;
            }
            return dictionary[name] as IList;
        }
        catch (Exception e)
        {
            Debug.LogWarning("dictionaryTodictionaryList:" + e.ToString());
            return null;
        }
        
    }



    /// <summary>
    /// Null or empty input returns 0 without logging. Any other text goes to float.Parse, which
    /// uses the current culture's number format, and a failed parse is logged and also gives 0.
    /// </summary>
    public static float stringToFloat(string ss)
    {
        try
        {
            if (ss == "" || ss == null)
            {
                return 0;
            }
            return float.Parse(ss);
        }
        catch (Exception e)
        {
            Debug.LogWarning("stringToFloat:" + e.ToString());
            return 0;
        }
        
    }


    /// <summary>
    /// Double version of stringToFloat, with the same rules for empty input and failures.
    /// </summary>
    public static double stringToDouble(string ss)
    {
        try
        {
            if (ss == "" || ss == null)
            {
                return 0;
            }
            return double.Parse(ss);
        }
        catch (Exception e)
        {
            Debug.LogWarning("stringToDouble:" + e.ToString());
            return 0;
        }

    }

    /// <summary>
    /// 64-bit version. Text outside the long range throws inside long.Parse and comes back as 0
    /// with a warning, as does any non-numeric text.
    /// </summary>
    public static long stringToLong(string ss)
    {
        try
        {
            if (ss == "" || ss == null)
            {
                return 0;
            }
            return long.Parse(ss);
        }
        catch (Exception e)
        {
            Debug.LogWarning("stringToLong:" + e.ToString());
            return 0;
        }
        
    }



    /// <summary>
    /// Int version, used by most readers here. "2147483648" exceeds the int range and gives 0,
    /// while leading or trailing spaces are accepted by int.Parse.
    /// </summary>
    public static int stringToInt(string ss)
    {
        try
        {
            if(ss=="" || ss==null)
            {
                return 0;
            }
            return int.Parse(ss);
        }
        catch (Exception e)
        {
            Debug.LogWarning("stringToInt:" + e.ToString());
            return 0;
        }
        
    }


    /// <summary>
    /// Compares exactly and case-sensitively against three spellings. A null string throws inside
    /// the try, is logged and returns false.
    /// </summary>
    public static bool stringToBool(string s)
    {
        try
        {
            if (s.Equals("1") || s.Equals("true") || s.Equals("True"))
            {
                return true;
            }
            return false;
        }
        catch (Exception e)
        {
            Debug.LogWarning("stringToBool:" + e.ToString());
            return false;
        }
        
    }

    /// <summary>
    /// Only 1 maps to true; 0, 2 and negative numbers all give false.
    /// </summary>
    public static bool intToBool(int n)
    {
        try
        {
            if (n == 1)
            {
                return true;
            }
            return false;
        }
        catch (Exception e)
        {
            Debug.LogWarning("intToBool:" + e.ToString());
            return false;
        }

    }


    public static int boolToInt(bool n)
    {
        try
        {
            if (n == true)
            {
                return 1;
            }
            return 0;
        }
        catch (Exception e)
        {
            Debug.LogWarning("intToBool:" + e.ToString());
            return 0;
        }

    }


    /// <summary>
    /// stringToIntArray
    /// </summary>
    /// <param name="s"></param>
    /// <param name="splitStr">最后一个不允许是分割符号</param>
    /// <returns></returns>
    public static int[] stringToIntArr(string s,char splitStr)
    {
        try
        {
            // Splits on the single separator, then drops the last piece only if it is empty:
            // "1,2,3," gives {1,2,3} and "" gives an empty array. Only one trailing empty piece is
            // dropped, so "1,2,," gives {1,2,0}, and an empty middle piece, as in "1,,3", parses
            // as 0. A null s is caught and returns null.
            string[] result = s.Split(new char[] { splitStr });
            int[] resultInt;
            if (result[result.Length - 1].Length > 0)
            {
                resultInt = new int[result.Length];
            }
            else
            {
                resultInt = new int[result.Length - 1];
            }
            for (int i = 0; i < resultInt.Length; i++)
            {
                resultInt[i] = stringToInt(result[i]);
            }
            return resultInt;
        }
        catch (Exception e)
        {
            Debug.LogWarning("stringToIntArr:" + e.ToString());
            return null;
        }
    }


    /// <summary>
    /// stringToFloatArr
    /// </summary>
    /// <param name="s"></param>
    /// <param name="splitStr">最后一个不允许是分割符号</param>
    /// <returns></returns>
    public static float[] stringToFloatArr(string s, char splitStr)
    {
        try
        {
            // Uses the same splitting rule as stringToIntArr, reading each piece with
            // stringToFloat.
            string[] result = s.Split(new char[] { splitStr });
            float[] resultInt;
            if (result[result.Length - 1].Length > 0)
            {
                resultInt = new float[result.Length];
            }
            else
            {
                resultInt = new float[result.Length - 1];
            }
            for (int i = 0; i < resultInt.Length; i++)
            {
                resultInt[i] = stringToFloat(result[i]);
            }
            return resultInt;
        }
        catch (Exception e)
        {
            Debug.LogWarning("stringToFloatArr:" + e.ToString());
            return null;
        }
    }


    /// <summary>
    /// stringToLongArr
    /// </summary>
    /// <param name="s"></param>
    /// <param name="splitStr">最后一个不允许是分割符号</param>
    /// <returns></returns>
    public static long[] stringToLongArr(string s, char splitStr)
    {
        try
        {
            // Uses the same splitting rule, reading each piece with stringToLong.
            string[] result = s.Split(new char[] { splitStr });
            long[] resultInt;
            if (result[result.Length - 1].Length > 0)
            {
                resultInt = new long[result.Length];
            }
            else
            {
                resultInt = new long[result.Length - 1];
            }
            for (int i = 0; i < resultInt.Length; i++)
            {
                resultInt[i] = stringToLong(result[i]);
            }
            return resultInt;
        }
        catch (Exception e)
        {
            Debug.LogWarning("stringToLongArr:" + e.ToString());
            return null;
        }
    }


    public static string arrToString(object[] arr ,string splitStr)
    {
        try
        {
            // Puts the separator between items but not after the last: {1, 2, 3} with "-" gives
            // "1-2-3". A null element adds nothing, an empty array gives "", and a null array is
            // caught and returns null.
            string s = "";
            for (int i = 0; i < arr.Length; i++)
            {
                s += arr[i];
                if (i < arr.Length - 1)
                {
                    s += splitStr;
                }
            }
            return s;
        }
        catch (Exception e)
        {
            Debug.LogWarning("arrToString:" + e.ToString());
            return null;
        }

    }



    public static string listToString(List<object> arr, string splitStr)
    {
        try
        {
            // Joins a List<object> by the same rule as arrToString.
            string s = "";
            for (int i = 0; i < arr.Count; i++)
            {
                s += arr[i];
                if (i < arr.Count - 1)
                {
                    s += splitStr;
                }
            }
            return s;
        }
        catch (Exception e)
        {
            Debug.LogWarning("listToString:" + e.ToString());
            return null;
        }

    }


    /// <summary>
    /// 转换小写数字用作显示
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string chineseCapital(string s)
    {

        // Expects a string of digits. Anything longer than 12 returns "--", because only three
        // four-digit groups are handled: units, 万 and 亿.
        if (s.Length > 12)//solved the bug of overflow
        {
            return "--";
        }

        string result = "";

        string result11 = "";
        string result2 = "";
        if (s.Length <= 4)
        {//IF the length is less than 4,then it means the first "wan" layer, we just transfer to chinese
            result = chineseChange(s, 1, 1);

        }
        else if (s.Length <= 8)
        {//IF the length is less than 8,then it means the  "yi"  layer,we need to transfer., in this great layer, we need to define the "wan" layer,and "yi"  layer

            // For 5 to 8 digits, the last four form the lower group and the rest form the upper
            // one. When the upper group ends in 零, its trailing zeros are trimmed and the join
            // becomes 万零, with the lower group's leading zeros removed. Tracing "10005": the lower
            // "0005" gives "零五" and the upper "1" gives "一", which does not end in 零, so the
            // result is "一万零五".
            result11 = chineseChange(s.Substring(s.Length - 4, 4), 1, 2);

            result2 = chineseChange(s.Substring(0, s.Length - 4), 2, 2);

            if (result2[result2.Length-1].Equals('零'))
            {
                result = quling(result2, false, true, false) + "万零" + quling(result11, true, false, false);
            }else
            {
                result = result2 + "万" + result11; 
            }
        }
        else if (s.Length <= 12)
        {//IF the length is less than 12,then it means the  "zhao"  layer,we need to transfer., in this great layer, we need to define the  "yi"  layer.

            // For 9 to 12 digits, the lower eight are first combined into result11 by the same 万
            // rule, with one more case: a middle group of all zeros becomes a single 零 before the
            // lowest group. The top group is then joined with 亿, or with 亿零 when it ends in 零.
            // Tracing "100000000": both lower groups give "零" and the top gives "一", making "一亿零",
            // which the final quling trims to "一亿".
            result11 = chineseChange(s.Substring(s.Length - 4, 4), 1, 3);

            result2 = chineseChange(s.Substring(s.Length - 8, 4), 2, 3);
            if (result2.Equals("零"))
            {
                //the huge number of thi layer will be the same.so, we could stop before the first result11 is 0, except the result11=="零"

                if (!result11.Equals("零"))
                {
                    result11 = "零" + quling(result11, true, false, false);
                }
            }
            else if (result2[result2.Length-1].Equals('零'))
            {
                result11 = quling(result2, false, true, false) + "万零" + quling(result11, true, false, false);
            }
            else
            {
                result11 = result2 + "万" + result11; 
            }

            result2 = chineseChange(s.Substring(0, s.Length - 8), 3, 3);
            if (result2[result2.Length-1].Equals('零'))
            {
                result = quling(result2, false, true, false) + "亿零" + quling(result11, true, false, false);
            }
            else
            {
                result = result2 +"亿"+ result11; 
            }


        }
        // The final pass trims leading and trailing 零 from the whole text and may drop a final 十,
        // 百 or 千, as described in quling.
        result = quling(result, true, true, true);
        return result;

    }


    /// <summary>
    /// 去除字符串收尾的零
    /// 
    /// </summary>
    /// <param name="s"></param>
    /// <param name="isQ"></param>
    /// <param name="isH"></param>
    /// <param name="isQudanwei"></param>
    /// <returns></returns>
    protected static string quling(string s, bool isQ, bool isH, bool isQudanwei = false)
    {

        // With isQ, leading 零 are trimmed by moving n forward; with isH, trailing 零 are trimmed by
        // moving m back. isL starts true and is cleared only when a scan meets a character other
        // than 零, so an all-零 or empty string returns a single "零".
        int n = 0;
        int m = s.Length - 1;
        bool isL = true;
        if (isQ)
        {
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i].Equals('零'))
                {
                    n++;
                }
                else
                {
                    isL = false;
                    break;
                }
            }
        }

        if (isH)
        {
            for (int i = s.Length - 1; i >= 0; i--)
            {
                if (s[i].Equals('零'))
                {
                    m--;
                }
                else
                {
                    isL = false;
                    break;
                }
            }
        }

        if (isL == true)
        {
            return "零";
        }

        s = s.Substring(n, m - n + 1);

        // With isQudanwei, a trailing 十, 百 or 千 is dropped unless the character three from the end
        // is 零. So "250" becomes 二百五十 and then 二百五, while "2050" stays 二千零五十 because 零 stands
        // before 五十.
        if (isQudanwei && s.Length > 2)
        {
            if (!s[s.Length - 3].Equals('零'))
            {
                if (s[s.Length - 1].Equals('十') || s[s.Length - 1].Equals('百') || s[s.Length - 1].Equals('千'))
                {
                    s = s.Substring(0, s.Length - 1);
                }
            }
        }

        return s;

    }

    /// <summary>
    /// //数字一千起各数字所表示的值
    /// </summary>
    /// <param name="s"></param>
    /// <param name="nowP"></param>
    /// <param name="allP"></param>
    /// <returns></returns>
    protected static string chineseChange(string s,int nowP,int allP)
    {

        // Converts one group of at most four digits; chineseCapital never passes more, which keeps
        // the unit index within strDanwei. A group whose value is zero returns "零" at once.
        int x = stringToInt(s);
        if (x == 0)
        {
            return "零";
        }
        string[] result1 = new string[s.Length];
        string[] result2 = new string[s.Length];
        int n = 0;

        // First pass, right to left: result1 gets each digit's numeral, and result2 gets the place
        // unit of each non-zero digit above the units place. Zero digits and the last digit keep a
        // null unit, which later concatenates as empty.
        for (int i = s.Length - 1; i >= 0; i--)
        {
            x = stringToInt(s[i] + "");
            result1[i] = strChnNames[x] + "";

            if (n > 0 && x != 0)
            {
                result2[i] = strDanwei[n] + "";
            }

            n++;
        }
        string back = "";
        n = 0;
        bool flage = false;
        // Second pass, left to right: a run of zeros emits one 零 and skips the rest, and each
        // non-zero digit emits its numeral plus its unit. For "2050" this gives 二千, 零, 五十, 零, so
        // "二千零五十零", and callers trim the trailing 零 with quling.
        for (int i = 0; i < s.Length; i++)
        {

            if (flage && result1[i].Equals("零"))
            {

            }
            else
            {
                if (result1[i].Equals("零"))
                {
                    flage = true;
                    back += result1[i];
                }
                else
                {
                    flage = false;
                    if (result1[i] == "一")
                    {
                        if (result2[i] == "十")
                        {
                            // In the highest group (nowP equals allP), a two-digit group starting
                            // with 1 is written as 十 without 一. So "15" gives "十五", and "10" gives
                            // "十零" before trimming. Three- and four-digit groups keep 一十, as in
                            // 一百一十.
                            if ((allP == 1 && nowP == 1) || (allP == 2 && nowP == 2) || (allP == 3 && nowP == 3))
                            {
                                if (s.Length == 2)
                                {
                                    back += "十";
                                    continue;
                                }
                            }
                        }
                    }

                    back += result1[i] + "" + result2[i];

                }
            }



        }

        return back;

    }


    /// <summary>
    /// Hashtable version of dictionaryToString, with the same default and error rules.
    /// </summary>
    public static string hashtableToString(Hashtable table, string name, string moren = "")
    {
        try
        {
            if (!table.Contains(name))
            {
                return moren;
            }
            if (table[name] == null)
            {
                return moren;
            }
            return table[name].ToString();
        }
        catch (Exception e)
        {
            Debug.LogWarning("HashtableToString:" + e.ToString());
            return moren;
        }
        
    }

    /// <summary>
    /// Hashtable version of dictionaryToInt; an unparsable value gives 0, not moren.
    /// </summary>
    public static int hashtableToInt(Hashtable table, string name, int moren = 0)
    {
        try
        {
            if (!table.Contains(name))
            {
                return moren;
            }
            if (table[name] == null)
            {
                return moren;
            }
            return stringToInt(table[name].ToString());
        }
        catch (Exception e)
        {
            Debug.LogWarning("hashtableToInt:" + e.ToString());
            return moren;
        }
        
    }

    /// <summary>
    /// Hashtable version of dictionaryToFloat; an unparsable value gives 0, not moren.
    /// </summary>
    public static float hashtableToFloat(Hashtable table, string name, float moren = 0)
    {
        try
        {
            if (!table.Contains(name))
            {
                return moren;
            }
            if (table[name] == null)
            {
                return moren;
            }
            return stringToFloat(table[name].ToString());
        }
        catch (Exception e)
        {
            Debug.LogWarning("hashtableToFloat:" + e.ToString());
            return moren;
        }
        
    }

    /// <summary>
    /// Hashtable version of dictionaryToLong; an unparsable value gives 0, not moren.
    /// </summary>
    public static long hashtableToLong(Hashtable table, string name, long moren = 0)
    {
        try
        {
            if (!table.Contains(name))
            {
                return moren;
            }
            if (table[name] == null)
            {
                return moren;
            }
            return stringToLong(table[name].ToString());
        }
        catch (Exception e)
        {
            Debug.LogWarning("hashtableToLong:" + e.ToString());
            return moren;
        }
        
    }

    /// <summary>
    /// Hashtable version of dictionaryToBool; only "1", "true" and "True" give true.
    /// </summary>
    public static bool hashtableToBool(Hashtable table, string name, bool moren = false)
    {
        try
        {
            if (!table.Contains(name))
            {
                return moren;
            }
            if (table[name] == null)
            {
                return moren;
            }
            return stringToBool(table[name].ToString());
        }
        catch (Exception e)
        {
            Debug.LogWarning("hashtableToBool:" + e.ToString());
            return moren;
        }
        
    }



    /// <summary>
    /// 字符串分割,可直接作用于大写字母
    /// </summary>
    /// <param name="s"></param>
    /// <param name="splitF"></param>
    /// <returns></returns>
    public static string[] splitByString(string s,string splitF)
    {
        // splitF is a regular-expression pattern matched case-insensitively, so splitting "aXbxc"
        // by "x" gives {"a", "b", "c"}. Characters such as '.' or '|' act as regex operators, not
        // literal separators.
        return Regex.Split(s, splitF, RegexOptions.IgnoreCase);
    }
    /// <summary>
    /// 字符串转换int
    /// </summary>
    /// <param name="ss"></param>
    /// <returns></returns>
    public static int StringToInt(string ss)
    {
        // Gives the same result as stringToInt, without the warning log.
        try
        {
            if (ss == "" || ss == null)
            {
                return 0;
            }
            return Int32.Parse(ss);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public static int stringToAscII(string str1)
    {
        // Encodes with ASCII and returns the first byte. A non-ASCII character encodes as '?'
        // (63), and an empty string throws because there is no first byte.
        byte[] bytestr = System.Text.Encoding.ASCII.GetBytes(str1);
        return bytestr[0];
    }

    public static long StringToLong(string ss)
    {
        // Gives the same result as stringToLong, without the warning log.
        try
        {
            if (ss == "" || ss == null)
            {
                return 0;
            }
            return Int64.Parse(ss);
        }
        catch (Exception)
        {
            return 0;
        }
    }
}
