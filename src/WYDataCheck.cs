/*
 * Validates user-entered strings with static yes/no checks: barred database characters, phone
 * numbers, digit and alphanumeric strings, IPv4 addresses, 15- and 18-digit ID numbers, six-digit
 * codes, and runs of repeated or consecutive characters. The class keeps no state beyond a fixed
 * list of barred characters. checkPhone and checkVcode build on checkNumber, and checkSeriesNumber
 * reads character values through WYDataConversion. Apart from StringToLong, each method reads its
 * argument directly, so a null argument throws instead of returning false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WYDataCheck
{
    /// <summary>
    /// 检查一个字符串是否合规
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private static string[] dataBaseNotHave = { "'", "%", "\"", ";", "@", "*", ",", "&", "#", "\"" };
    /// <summary>
    /// Returns false as soon as the string contains any entry of dataBaseNotHave, and true
    /// otherwise, so an empty string passes. The test is a substring match and position does not
    /// matter: "a@b" fails because of "@".
    /// </summary>
    public static bool checkForDataBase(String ss)
    {

        for (int i = 0; i < dataBaseNotHave.Length;i++ )
        {
            if(ss.Contains(dataBaseNotHave[i]))
            {
                return false;
            }
        }


        return true;
    }


    /// <summary>
    /// An accepted number has exactly 11 characters, starts with '1' and is all ASCII digits:
    /// "10000000000" passes, while a 14-character form with a "+" prefix fails on length before any
    /// digit test.
    /// </summary>
    public static bool checkPhone(String ph)
    {
        if(ph.Length!=11)
        {
            return false;
        }
        if (ph[0] != '1')
        {
            return false;
        }
        return checkNumber(ph);
    }

    /// <summary>
    /// 检查字符串里是否全是数字
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static bool checkNumber(String s)
    {

        // Compares each char against '0'..'9', so only ASCII digits count. An empty string returns
        // true because the loop never runs, so callers that need a non-empty value pair this with
        // a length test, as checkPhone and checkVcode do.
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] > '9' || s[i] < '0')
            {
                return false;
            }
        }
        return true;

    }

    /// <summary>
    /// 检查字符串里是否全是数字和符号
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static bool checkNumberAndSymbol(String s)
    {

        // Allows ASCII digits, '.' and '-' in any count and order, so "1.2.3", "--" and "" all
        // pass. It tests the character set only, not whether the text is a number.
        for (int i = 0; i < s.Length; i++)
        {
            if ((s[i] > '9' || s[i] < '0') && s[i] != '.' && s[i] != '-')
            {
                return false;
            }
        }
        return true;

    }


     /// <summary>
     /// 检查字符串里是否全是数字或者英文
     /// </summary>
     /// <param name="s"></param>
     /// <returns></returns>
     public static bool checkNumberOrAlphabet(String s)
    {

         // A character fails only when it lies outside all three ranges '0'-'9', 'A'-'Z' and
         // 'a'-'z'. Letters outside ASCII, spaces and punctuation make the result false.
         for (int i = 0; i < s.Length; i++)
         {
             if (s[i] > '9' || s[i] < '0')
             {
                 if(s[i]>'Z'||s[i]<'A')
                 {
                     if(s[i]>'z'||s[i]<'a')
                     {
                         return false;
                     }
                 }
             }
         }
        return true;

    }

     /// <summary>
    /// 检查字符串长度
     /// </summary>
     /// <param name="s"></param>
     /// <returns></returns>
     public static int getStringLength(string s)
     {

         // Counts display width: a character with code below 127 counts 1 and any other counts 2,
         // so "ab中" gives 1 + 1 + 2 = 4. WYDataFormat.cutString uses the same rule.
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

         return n;

     }

     /// <summary>
     /// 检查IP地址是否合法
     /// </summary>
     /// <param name="ss"></param>
     /// <returns></returns>
     public static bool checkFoIp(string ss)
     {
         int n = 0;
         // The first pass rejects any character other than a digit or '.', and counts the dots.
         // Only a string with exactly three dots goes on to the per-part check.
         for (int i = 0; i < ss.Length; i++)
         {
             if (ss[i] > '9' || ss[i] < '0')
             {
                 if (ss[i] != '.')
                 {
                     return false;
                 }
             }
             if (ss[i] == '.')
             {
                 n++;
             }
         }
         if (n == 3)
         {
             foreach (string part in ss.Split('.'))
             {
                 string v = part.TrimStart('0');
                 // The length test runs before int.Parse, so a part of many digits is rejected
                 // without being parsed at all.
                 if (part.Length == 0 || v.Length > 3 || (v.Length > 0 && int.Parse(v) > 255))
                 {
                     return false;
                 }
             }
             return true;
         }

         return false;

     }

    /// <summary>
     /// 功能：身份证的有效验证
     /// </summary>
     /// <param name="id">身份证号</param>
     /// <returns>有效：返回true 无效：返回false</returns>
     public static bool CheckIDCard(string id)
     {
         // Chooses the check by length alone: 18 characters go to CheckIDCard18, 15 go to
         // CheckIDCard15, and any other length returns false.
         bool name = false;
         if (id.Length == 18)
         {
             name = CheckIDCard18(id);
         }
         else if (id.Length == 15)
         {

             name = CheckIDCard15(id);
         }
         return name;
     }



    /// <summary>
     /// 18位身份证号码验证
     /// </summary>
     /// <param name="idNumber">身份证号码</param>
     /// <returns></returns>
     private static bool CheckIDCard18(string idNumber)
     {
         long n = 0;
         // The first 17 characters must parse as a 64-bit integer of at least 10^16. That rules
         // out a sign, a space or a leading zero among them. The whole 18 characters, with 'x' or
         // 'X' turned into '0', must then parse as well.
         if (Int64.TryParse(idNumber.Remove(17), out n) == false || n < Math.Pow(10, 16) || Int64.TryParse(idNumber.Replace('x', '0').Replace('X', '0'), out n) == false)
         {
             return  false;//数字验证
         }
         // Holds the allowed two-digit prefixes, separated by 'x'. The first two characters are
         // already known to be digits, so a match can only land on a whole listed pair, never
         // across a separator.
         string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
         if (address.IndexOf(idNumber.Remove(2)) == -1)
         {
             return false;//省份验证
         }
         // Turns the eight birth digits at index 6 into yyyy-MM-dd. The dash at 6 goes in first so
         // that index 4 still points into the year: "19900115" → "199001-15" → "1990-01-15".
         // DateTime.TryParse then rejects impossible dates such as month 13.
         string birth = idNumber.Substring(6, 8).Insert(6, "-").Insert(4, "-");
         DateTime time = new DateTime();
         if (DateTime.TryParse(birth, out time) == false)
         {
             return false;//生日验证
         }
         // The check character comes from a weighted sum of the first 17 digits. Each digit is
         // multiplied by the Wi entry at the same position, and the remainder of the sum divided
         // by 11 indexes arrVarifyCode. A sum of 200 leaves 2, so the last character must be "x",
         // matched case-insensitively through ToLower.
         string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');
         string[] Wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');
         char[] Ai = idNumber.Remove(17).ToCharArray();
         int sum = 0;
         for (int i = 0; i < 17; i++)
         {
             sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
         }
         int y = -1;
         // Math.DivRem returns the quotient, which is discarded; only the remainder written to y
         // is used. The sum is never negative, so y stays within the 11 entries of arrVarifyCode.
         Math.DivRem(sum, 11, out y);
         if (arrVarifyCode[y] != idNumber.Substring(17, 1).ToLower())
         {
             return false;//校验码验证
         }
         return true;//符合GB11643-1999标准
     }

    /// <summary>
     /// 功能：15位身份证验证
     /// </summary>
     /// <param name="idNumber">身份证号</param>
     /// <returns></returns>
     private static bool CheckIDCard15(string idNumber)
     {
         long n = 0;
         // All 15 characters must parse as an integer of at least 10^14, so they are all digits
         // and the first is non-zero. This format has no check character.
         if (Int64.TryParse(idNumber, out n) == false || n < Math.Pow(10, 14))
         {
             return false;//数字验证
         }

         string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
         if (address.IndexOf(idNumber.Remove(2)) == -1)
         {
             return false;//省份验证
         }
         // The six birth digits at index 6 become yy-MM-dd, with the dash at 4 inserted before the
         // one at 2: "900115" → "9001-15" → "90-01-15". DateTime.TryParse decides how the
         // two-digit year is read.
         string birth = idNumber.Substring(6, 6).Insert(4, "-").Insert(2, "-");
         DateTime time = new DateTime();
         if (DateTime.TryParse(birth, out time) == false)
         {
             return false;//生日验证
         }
         return true;//符合15位身份证标准
     }



     /// <summary>
     /// Returns 0 for null, empty or unparsable text and for values beyond the long range, so a
     /// stored 0 looks the same as a failure. It behaves like WYDataConversion.StringToLong.
     /// </summary>
     public static long StringToLong(string ss)
     {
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


     /// <summary>
     /// 检查序列号牌是否合规
     /// </summary>
     /// <param name="str"></param>
     /// <returns></returns>
     public static bool checkSeriesNumber(string str)
     {

         // count3 counts consecutive equal pairs, count1 steps of exactly +1 and count2 steps of
         // exactly -1. Each count resets when its run breaks, and reaching 3 (four characters in a
         // row) returns true at once. "aaaa", "1234" and "dcba" return true, while "aaab" and
         // "1235" do not.
         int count1 = 0;
         int count2 = 0;
         int count3 = 0;
         bool isNo = false;
         // Looks at pairs (i, i+1), so a string shorter than two characters never enters the loop
         // and returns false.
         for (int i = 0; i < str.Length - 1; i++)
         {

             if (str[i].Equals( str[i + 1] ))
             {
                 count3++;
             }
             else
             {
                 count3 = 0;
             }
             if (count3 >= 3)
             {
                 isNo = true;
                 return isNo;
             }


             int x1 = 0;
             int x2 = 0;

             try
             {
                 // ASCII letters are compared by character code and everything else goes through
                 // stringToInt. A digit gives its value, and any other character gives 0 because
                 // stringToInt returns 0 on a failed parse, so "#123" counts as the ascending run
                 // 0,1,2,3. Letters and digits never chain, since 'a' is 97 while digits are 0 to
                 // 9.
                 if ((str[i] >= 'a' && str[i] <= 'z') || (str[i] >= 'A' && str[i] <= 'Z'))
                 {
                     x1 = WYDataConversion.stringToAscII(str[i].ToString() + "");
                     Debug.Log(x1);
                 }
                 else
                 {

                     x1 = WYDataConversion.stringToInt(str[i].ToString() + "");
                 }
                 if ((str[i + 1] >= 'a' && str[i + 1] <= 'z') || (str[i + 1] >= 'A' && str[i + 1] <= 'Z'))
                 {
                     x2 = WYDataConversion.stringToAscII(str[i + 1].ToString());
                 }
                 else
                 {
                     x2 = WYDataConversion.stringToInt(str[i + 1].ToString() + "");
                 }
             }
             catch(Exception)
             {
                 continue;
             }
             
             if (x1 == x2 + 1)
             {
                 count2++;
             }
             else
             {
                 count2 = 0;
             }
             if (x1 == x2 - 1)
             {
                 count1++;
             }
             else
             {
                 count1 = 0;
             }

             if (count1 >= 3 || count2 >= 3)
             {
                 isNo = true;
                 return isNo;
             }
         }
         return isNo;
     }

     /// <summary>
     /// Accepts a verification code only as exactly six ASCII digits.
     /// </summary>
     public static bool checkVcode(string str)
     {

         return str.Length == 6&&checkNumber(str);
         

     }

}
