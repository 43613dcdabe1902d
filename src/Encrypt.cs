/*
 * Static helpers for hashing, RSA and DES encryption, timestamps and random codes. GetMD5 turns a
 * string's UTF-8 bytes into a lowercase hex digest. RSAGenerateKey produces XML key strings, which
 * RSAEncrypt and RSADecrypt load. DESEncrypt and DataDecrypt are a matched pair: both use
 * desByteArr as key and IV, with Base64 text in between. GetRandomString and GenerateCheckCode
 * build short strings from System.Random.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class Encrypt
{


    public static long GetTimeStamp()
    {
		// ToLocalTime treats the epoch date as UTC and shifts it to local time, so subtracting it
		// from local DateTime.Now gives milliseconds since the Unix epoch.
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		return (long)(DateTime.Now - startTime).TotalMilliseconds;
    }


    public static string GetMD5(string sDataIn)
    {
        MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
        byte[] bytValue, bytHash;
        bytValue = Encoding.UTF8.GetBytes(sDataIn);
        bytHash = md5Provider.ComputeHash(bytValue);
        md5Provider.Clear();
        string sTemp = "";
        for (int i = 0; i < bytHash.Length; i++)
        {
            // Format "X" drops leading zeros, so PadLeft keeps every byte two digits wide: 0x0A
            // gives "A", padded to "0A". The 16 MD5 bytes therefore give 32 characters, which are
            // lowercased on return.
            sTemp += bytHash[i].ToString("X").PadLeft(2, '0');
        }
        return sTemp.ToLower();
    }

    public static void RSAGenerateKey(ref string privateKey, ref string publicKey)
    {
        RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
        // true exports the private parameters as well; false exports only the modulus and
        // exponent, which is all RSAEncrypt needs.
        privateKey = provider.ToXmlString(true);
        publicKey = provider.ToXmlString(false);
    }

    public static byte[] RSAEncrypt(byte[] data, string publicKey)
    {
        RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
        provider.FromXmlString(publicKey);
        // false selects PKCS#1 v1.5 padding rather than OAEP, so RSADecrypt must pass the same
        // flag. The input length is limited by the key size.
        return provider.Encrypt(data, false);
    }

    public static byte[] RSADecrypt(byte[] data, string privateKey)
    {
        RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
        provider.FromXmlString(privateKey);
        return provider.Decrypt(data, false);
    }


    public static string DESEncrypt(string strData)
    {
        byte[] bytData = System.Text.Encoding.UTF8.GetBytes(strData);
        MemoryStream mStream = new MemoryStream();
        DESCryptoServiceProvider dsp = new DESCryptoServiceProvider();
        // desByteArr serves as both the key and the IV, which is what lets DataDecrypt reverse
        // this output.
        CryptoStream cStream = new CryptoStream(mStream, dsp.CreateEncryptor(desByteArr, desByteArr), CryptoStreamMode.Write);
        cStream.Write(bytData, 0, bytData.Length);
        // FlushFinalBlock writes the last padded block. Without it, mStream would lack the final
        // block and the Base64 text would be cut short.
        cStream.FlushFinalBlock();
        return Convert.ToBase64String(mStream.ToArray());
    }

    public static byte[] DESDecrypt(byte[] data, byte[] desrgbKey, byte[] desrgbIV)
    {
        DESCryptoServiceProvider dsp = new DESCryptoServiceProvider();
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, dsp.CreateDecryptor(desrgbKey, desrgbIV), CryptoStreamMode.Write);
        cStream.Write(data, 0, data.Length);
        // FlushFinalBlock checks and strips the padding here; input that was not produced with the
        // same key and IV throws a CryptographicException.
        cStream.FlushFinalBlock();
        return mStream.ToArray();
    }


    /// <summary>
    /// 生成随机字符串字符串
    /// </summary>
    /// <param name="length">目标长度</param>
    /// <param name="availableChars">允许出现的字符(不传将有默认字符表)</param>
    /// <returns>生成的随机字符串</returns>
    public static string GetRandomString(int length, string availableChars = null)
    {
        if (availableChars == null)
        {
            availableChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        }
        char[] chars = new char[length];
        System.Random random = new System.Random();
        for (int i = 0; i < length; i++)
        {
            // Next's upper bound is exclusive, so every index stays within availableChars. A
            // length of 0 returns an empty string.
            chars[i] = availableChars[random.Next(0, availableChars.Length)];
        }

        return new string(chars);
    }



    /**数据解密**/
    public static readonly byte[] desByteArr = System.Text.Encoding.UTF8.GetBytes("12345678");


    public static string DataDecrypt(string dataStr)
    {
        // Reverses DESEncrypt: Base64 decode, DES decrypt with the same key and IV, then UTF-8
        // decode.
        byte[] utf8BtyArr = DESDecrypt(Convert.FromBase64String(dataStr), desByteArr, desByteArr);
        return Encoding.UTF8.GetString(utf8BtyArr);
    }

    //产生验证码(统一用这个就可以了)(codeCount为位数)
    public static string GenerateCheckCode(int codeCount)
    {
        int rep = 0;
        string str = string.Empty;
        long num2 = DateTime.Now.Ticks + rep;
        rep++;
        // rep is 1 by this point, so the seed ORs the low 32 bits of the tick count with the ticks
        // shifted right by one, truncated to int.
        System.Random random = new System.Random((((int)(((ulong)num2) & 0xffffffffL)) | ((int)(num2 >> rep))));
        for (int i = 0; i < codeCount; i++)
        {
            char ch;
            int num = random.Next();
            if ((num % 2) == 0)
            {
                // An even num picks a character counted from '0'; for example, num 14 gives 14 %
                // 10 = 4, so the character is '4'.
                ch = (char)(0x30 + ((ushort)(num % 10)));
            }
            else              //如果num是单数则将num除以26并将余数加65（因为大写英文字母的ASCII码是从65开始的）
            {
                // For example, num 27 gives 27 % 26 = 1, so the character is 'B'.
                ch = (char)(0x41 + ((ushort)(num % 0x1a)));
            }
            str = str + ch.ToString();
        }
        return str;
    }
}
