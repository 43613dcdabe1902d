/*
 * Formats strings and numbers for display. It cuts text to a width where non-ASCII characters
 * count double, adds ellipses, thousands separators and signs, truncates decimals, scales numbers
 * into units such as 万 and 亿, and handles literal "\n" markers. saveDecimal is the shared core of
 * the decimal and percentage helpers, which first turn a number into a plain decimal string. Every
 * method is static and keeps no state.
 */
using System;
using UnityEngine;

public class WYDataFormat
{
    /// <summary>
    /// 根据单位长度切割字符串
    /// </summary>
    /// <param name="s"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public static string cutString(string s, int length)
    {
        // Adds up widths (1 below code 127, 2 otherwise) and returns the longest prefix that fits
        // length. For "ab中文" with length 3, a and b make 2 and 中 would make 4, so "ab" is
        // returned. A zero or negative length returns "".
        int n = 0;

        string result = "";

        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] < 127)
            {
                n += 1;
            }
            else
            {
                n += 2;
            }

            if (n > length)
            {
                return result;
            }

            result += s[i];
            if (n == length)
            {
                return result;
            }

        }

        return result;
    }

    /// <summary>
    /// 根据单位长度切割字符串，多余的部分用"..."来代替
    /// </summary>
    /// <param name="s"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public static string shengluehaoString(string s, int length)
    {
        int n = 0;

        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] < 127)
            {
                n += 1;
            }
            else
            {
                n += 2;
            }

        }

        // Text wider than length is cut to length - 2 and "..." is appended: "abcdef" with length
        // 5 has width 6, so the result is "abc...". Text that fits is returned unchanged.
        if (n > length)
        {
            return cutString(s,length-2)+ "...";
        }


        return s;
    }


    /// <summary>
    /// 将一个科学计数法的数字转换成正常的数字
    /// </summary>
    /// <param name="f"></param>
    /// <returns></returns>
    public static string scientificNotationToDecimal(float f)
    {
        // Widens to double and formats with "0." followed by 339 optional digits. The output never
        // uses exponent notation, and a whole number prints without a decimal point, as "5" for
        // 5f. Formatting follows the current culture.
        return ((double)f).ToString("0." + new string('#', 339));
    }


    /// <summary>
    /// 将一个科学计数法的数字转换成正常的数字
    /// </summary>
    /// <param name="f"></param>
    /// <returns></returns>
    public static string scientificNotationToDecimal(string f)
    {
        // Parses with stringToFloat first, so text that does not parse formats as "0".
        return ((double)WYDataConversion.stringToFloat(f)).ToString("0." + new string('#', 339));
    }



    /// <summary>
    /// 将一个数字转换成比较好看的格式.以三个数为一组.返回一个字符串
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string returnNumerical(string s)
    {
        string s1 = "";
        int n = 0;



        string flage = "";
        // Sets a leading '-' aside and puts it back in front of the result.
        if (s[0] == '-')
        {
            flage = "-";
            s = s.Substring(1, s.Length - 1);
        }

        // The first len % 3 digits form a short leading group followed by a comma; after that a
        // comma follows every three digits except at the end. "-1234567" gives "1," then
        // "234,567", so "-1,234,567", and "123456" gives "123,456".
        if (s.Length > 3)
        {
            n = s.Length;
            n %= 3;
            if (n != 0)
            {
                for (int i = 0; i < n; i++)
                {
                    s1 += s[i];
                }
                s1 += ",";
            }
        }

        int m = 0;
        for (int i = n; i < s.Length; i++)
        {
            s1 += s[i];
            m++;
            if (m == 3)
            {
                if (i != s.Length - 1)
                {
                    s1 += ",";
                    m = 0;
                }

            }
        }
        return flage + s1;
    }

    /// <summary>
    /// 给字符串前加上正负号
    /// </summary>
    /// <returns></returns>
    static public string addMinusSign(string s)
    {

        // Leaves "0" unsigned and a string already starting with '-' unchanged. Everything else
        // gets a leading '+', including "0.0", and an empty string throws on s[0].
        if (s.Equals("0"))
        {
            return s;
        }
        if (s[0] == '-')
        {
            return s;
        }
        else
        {
            return "+" + s;
        }


    }


    
        /// <summary>
        /// 保留几位小数
        /// </summary>
        /// <param name="s"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static string saveDecimal(int count,string s,bool isNeedBuqi=false)
        {
            // Copies characters up to '.', then the '.' and at most count characters after it.
            // count only goes down for characters after the point, so the value is truncated,
            // never rounded: saveDecimal(2, "3.14159") gives "3.14". With count 0 the point is
            // dropped, so "3.7" gives "3".
            string result = "";
            bool start = false;
            string temp = "";
            bool isJiaXioashudian = false;
            for (int i = 0; i < s.Length; i++)
            {
                if (start)
                {
                    count--;
                }
                
                if (s[i] == '.')
                {
                    isJiaXioashudian = true;
                    start = true;
                    if (count == 0)
                    {
                        break;
                    }
                }
                if (!start)
                {
                    result += s[i];
                }
                else
                {
                    temp += s[i];
                    if (count == 0)
                    {
                        break;
                    }
                }
            }
            
            // With isNeedBuqi, the count still left becomes trailing zeros, with a '.' added first
            // if the input had none. saveDecimal(3, "2.5", true) gives "2.500" and saveDecimal(2,
            // "7", true) gives "7.00".
            if (isNeedBuqi)
            {
                if (!isJiaXioashudian)
                {
                    temp += ".";
                }
                for (int i = 0; i < count; i++)
                {
                    temp += "0";
                }
                
            }

            result += temp;
            return result;
        }


        /// <summary>
        /// 直接返回一个数字变成的百分比
        /// </summary>
        /// <param name="f"></param>
        /// <param name="isNeedBuqi"></param>
        /// <returns></returns>
        public static string returnScoreForPercentage(float f,  bool isNeedBuqi = true)
        {
            // Multiplies by 100, writes the value without exponent notation, keeps two decimals
            // (padded by default) and appends "%": 0.5f gives "50.00%".
            return saveDecimal(2, scientificNotationToDecimal(f * 100),isNeedBuqi) + "%";
        }

        /// <summary>
        /// 使用绝对的整数（没有小数点）,来转换成新的数据和单位,最后返回一个string
        /// 如果传递进来的数据小于unit，那么智能返回原来数

        /// 这个接口只对于那种没有小数点的计算有用
        /// </summary>
        /// <param name="l">长整形</param>
        /// <param name="unit">单位</param>
        /// <param name="unitStr">单位的string</param>
        /// <returns></returns>
        public static string returnNumericalForNewUnit(int l,int unit,string unitStr)
        {
            // A value below unit is returned as it is, negatives included. A larger value is
            // divided with integer division, dropping the remainder: 15000 with unit 10000 and "万"
            // gives "1万".
            if(l<unit)
            {
                return l + "";
            }
            return (l / unit) + unitStr;
        }


        /// <summary>
        /// 使用绝对的整数（没有小数点）,来转换成新的数据和单位,最后返回一个string
        /// 如果传递进来的数据小于unit，那么智能返回原来数

        /// 这个接口只对于那种没有小数点的计算有用
        /// </summary>
        /// <param name="l">长整形</param>
        /// <param name="unit">单位</param>
        /// <param name="unitStr">单位的string</param>
        /// <returns></returns>
        public static string returnNumericalForNewUnit(long l, int unit, string unitStr)
        {
            // Long version, with the same rule and truncation.
            if (l < unit)
            {
                return l + "";
            }
            return (l / unit) + unitStr;
        }



        /// <summary>
        /// 使用绝对的整数（没有小数点）,来转换成新的数据和单位,最后返回一个string

        /// 这个接口对于占数量有用.会保留小数。可以传递保留小数点位数
        /// </summary>
        /// <param name="l">长整形</param>
        /// <param name="unit">单位</param>
        /// <param name="unitStr">单位的string</param>
        /// <param name="count">保留小数点后几位</param>
        /// <param name="isNeedBuqi">占位数是否以0补齐</param>
        /// <returns></returns>
        public static string returnNumericalForNewUnit(int l, int unit, string unitStr,int count, bool isNeedBuqi = false)
        {
            if (l < unit)
            {
                return l + "";
            }
            
            // Divides in float and keeps count decimals through saveDecimal. 15000 with unit
            // 10000, "万" and count 1 gives "1.5万", and 12000 with count 2 and padding gives
            // "1.20万".
            return saveDecimal(count,(l / (unit * 1.0f))+"",isNeedBuqi) + unitStr;


        }



        /// <summary>
        /// 使用绝对的长整数(没有小数点）,来转换成新的数据和单位,最后返回一个string
        /// 如果传递进来的数据小于unit，那么智能返回原来数

        /// 这个接口对于占数量有用.会保留小数。可以传递保留小数点位数
        /// </summary>
        /// <param name="l">长整形</param>
        /// <param name="unit">单位</param>
        /// <param name="unitStr">单位的string</param>
        /// <param name="count">保留小数点后几位</param>
        /// <param name="isNeedBuqi">占位数是否以0补齐</param>
        /// <returns></returns>
        public static string returnNumericalForNewUnit(long l, int unit, string unitStr,int count, bool isNeedBuqi = false)
        {
            if (l < unit)
            {
                return l + "";
            }

            // Long version of the decimal form; the division is done in float.
            return saveDecimal(count, (l / (unit * 1.0f)) + "", isNeedBuqi) + unitStr;


        }


        /// <summary>
        /// 使用科学计算法进行表示,来转换成新的数据和单位,最后返回一个string
        /// 如果传递进来的数据小于unit，那么智能返回原来数
        /// 
        /// 这个接口对于占数量有用.会保留小数。可以传递保留小数点位数
        /// </summary>
        /// <param name="d">浮点数</param>
        /// <param name="unit">单位</param>
        /// <param name="saveDecimalCount">保留小数点后几位</param>
        /// <param name="isNeedBuqi">占位数是否以0补齐</param>
        /// <returns></returns>
        public static string returnNumericalForNewUnit(float d, long unit, int saveDecimalCount, bool isNeedBuqi = true)
        {

            // Adds no suffix. A value below unit is formatted as it is, and a larger one is
            // divided by unit; both go through saveDecimal, with padding on by default.
            if (d < unit)
            {
                return saveDecimal(saveDecimalCount, d + "", isNeedBuqi);
            }
            else
            {
                return saveDecimal(saveDecimalCount, (d / unit) + "", isNeedBuqi);
            }
        }


        /// <summary>
        /// 将一个整数，转换成以千、万、百万、千万、亿为单位的字符串
        /// 如果只需要万、千万、圆圆这样这样单位的，请使用带wbwqWY的方法
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public static string returnNumericalForUnitAsQWBWQWY(long l)
        {
            // Picks the largest threshold the value reaches and divides by it with integer
            // division: 2,500,000 gives "2百万", 35,000,000 gives "3千万" and 1,500 gives "1千". A
            // value under 1,000, negatives included, is returned as digits.
            if (l >= 100000000)
            {
                return l / 100000000 + "亿";
            }
            else if (l >= 10000000)
            {
                return l / 10000000 + "千万";
            }
            else if (l >= 1000000)
            {
                return l / 1000000 + "百万";
            }
            else if (l >= 10000)
            {
                return l / 10000 + "万";
            }
            else if (l >= 1000)
            {
                return l / 1000 + "千";
            }
            else
            {
                return "" + l;
            }
        }

        /// <summary>
        /// 将一个整数，转换成单位为万、千万、百万、亿为单位的字符串
        /// 如果需要更加完整的单位请使用带QWBWQWY的同名方法
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public static string returnNumericalForUnitAsWBWQWY(long l)
        {
            // Uses the same tiers without 千, so 1,500 stays "1500" and 25,000 gives "2万".
            if (l >= 100000000)
            {
                return l / 100000000 + "亿";
            }
            else if (l >= 10000000)
            {
                return l / 10000000 + "千万";
            }
            else if (l >= 1000000)
            {
                return l / 1000000 + "百万";
            }
            else if (l >= 10000)
            {
                return l / 10000 + "万";
            }
            else
            {
                return "" + l;
            }
        }



        /// <summary>
        /// 将一个整数转换成以单位为万、亿的字符串
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public static string returnNumericalForUnitAsWY(long l)
        {
            // Uses only 亿 and 万, so 2,500,000 gives "250万".
            if (l >= 100000000)
            {
                return l / 100000000 + "亿";
            }
            else if (l >= 10000)
            {
                return l / 10000 + "万";
            }
            else
            {
                return "" + l;
            }
        }



        /// <summary>
        /// 转换成中文的数据
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static string getChineseNumerical(int i)
        {
            // Maps 0 to 9 to the Chinese numeral; any other value, including 10 or a negative,
            // returns 零.
            switch (i)
            {
                case 0:
                    return "零";
                case 1:
                    return "一";
                case 2:
                    return "二";
                case 3:
                    return "三";
                case 4:
                    return "四";
                case 5:
                    return "五";
                case 6:
                    return "六";
                case 7:
                    return "七";
                case 8:
                    return "八";
                case 9:
                    return "九";
                default:
                    return "零";
            }
        }



        /// <summary>
        /// 去掉字符串里的\n\\n
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string filterXN(string str)
        {

            string b = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (i < str.Length - 1)
                {
                    // Removes each two-character sequence of a backslash followed by 'n' (a
                    // literal "\n" typed in text), not real newline characters. A backslash at the
                    // very end is kept.
                    if (str[i] == '\\' && str[i + 1] == 'n')
                    {
                        ++i;
                        continue;
                    }
                }
                b += str[i];
            }

            return b;
        }

        /// <summary>
        /// 实现换行的隔空标签
        /// </summary>
        /// <param name="str"></param>
        /// <param name="flage"></param>
        /// <returns></returns>
        public static string labelChange(string str, string flage)
        {

            string b = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (i < str.Length - 1)
                {
                    if (str[i] == '\\' && str[i + 1] == 'n')
                    {
                        // Turns the literal "\n" into a real newline and puts flage before every
                        // other character: "ab\nc" (with a literal backslash-n) and "|" give
                        // "|a|b", a newline, then "|c".
                        b += "\n";
                        ++i;
                        continue;
                    }
                }

                b += flage + str[i];
            }

            return b;

        }



}
