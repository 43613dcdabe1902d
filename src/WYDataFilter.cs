/*
 * Strips unwanted characters from strings. stringFilter keeps a whitelist, stringFilterForNumber
 * keeps ASCII digits, and stringFilterForDataBase deletes the same barred characters that
 * WYDataCheck rejects. One method only tests for digits, '.' and '-'.
 */
using System;

public class WYDataFilter
{


    private static string[] dataBaseNotHave = { "'", "%", "\"", ";", "@", "*" , ",", "&", "#", "\"" };

    /// <summary>
    /// 字符串过滤
    /// </summary>
    /// <param name="ss"></param>
    /// <returns></returns>
    public static string stringFilter(string ss)
    {
        string back = "";
        for (int i = 0; i < ss.Length; i++)
        {
            int c = (int)ss[i];

            // Keeps ASCII '-' (45), digits (48-57) and letters (65-90, 97-122), plus every
            // character from code 128 up except 65292. Spaces and other ASCII punctuation are
            // dropped, so "a b-c!" gives "ab-c".
            if( c == 45 || (c >= 48 && c <= 57) || (c >= 65 && c <= 90) || (c >= 97 && c <= 122) || c >= 128 && c !=65292)
                {
                back += ss[i];
            }
        }
        return back;
    }


    /// <summary>
    /// 过滤出字符串的数字部分
    /// </summary>
    /// <param name="ss"></param>
    /// <returns></returns>
    public static string stringFilterForNumber(string ss)
    {

        string back = "";
        for (int i = 0; i < ss.Length; i++)
        {
            int c = (int)ss[i];

            if ((c >= 48 && c <= 57))
            {
                back += ss[i];
            }
        }
        return back;
    }


    /// <summary>
    /// 检查字符串里是否全是数字和符号
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static bool stringFilterForNumberAndSymbol(String s)
    {

        for (int i = 0; i < s.Length; i++)
        {
            if ((s[i] > '9' || s[i] < '0') && s[i] != '.' && s[i] != '-')
            {
                return false;
            }
        }
        return true;

    }

    
    public static string stringFilterForDataBase(string ss)
    {

        for(int i=0;i<dataBaseNotHave.Length;i++)
        {
            // Each entry is a single character, so the order of removal does not change the
            // result.
            ss=ss.Replace(dataBaseNotHave[i],"");
        }
       
        return ss;
    }
}
