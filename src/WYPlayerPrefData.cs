/*
 * Static accessors that read and write player settings in Unity PlayerPrefs: effect and music
 * volumes, on/off switches, game choice, saved login fields and language. Each property reads or
 * writes one key on every access, with no caching, and each getter returns a fixed default when
 * its key is missing. The first five keys are fixed, and every key after them is prefixed with
 * Application.productName.
 */
using UnityEngine;

public class WYPlayerPrefData
{
    /// <summary>
    /// 设置音效大小
    /// </summary>
    public static void setYx(float f)
    {
        PlayerPrefs.SetFloat("yinxiao", f);
    }

    /// <summary>
    /// 获取音效大小
    /// </summary>
    public static float getYx()
    {
        // Returns 1 when no effect volume has been saved.
        return PlayerPrefs.GetFloat("yinxiao",1);
    }
    /// <summary>
    /// 设置音乐大小
    /// </summary>
    public static void setYy(float f1)
    {
        PlayerPrefs.SetFloat("yinyue", f1);
    }

    /// <summary>
    /// 获取音乐大小
    /// </summary>
    public static float getYy()
    {
        return PlayerPrefs.GetFloat("yinyue", 1);
    }
    public static bool Music
    {
        get
        {
            // Only a stored 1 reads as on, so 0 or any other stored number reads as off, while a
            // missing key counts as on.
            if (PlayerPrefs.GetInt("music", 1) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            // Setters write only 1 or 0, so values saved here read back unchanged.
            if (value == true)
            {
                PlayerPrefs.SetInt("music", 1);
            }
            else
            {
                PlayerPrefs.SetInt("music", 0);
            }
        }
    }
    public static bool Sound
    {
        get
        {
            if (PlayerPrefs.GetInt("sound", 1) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value == true)
            {
                PlayerPrefs.SetInt("sound", 1);
            }
            else
            {
                PlayerPrefs.SetInt("sound", 0);
            }
        }
    }
    public static bool Shake
    {
        get
        {
            // Unlike Music and Sound, a missing key reads as off here.
            if (PlayerPrefs.GetInt("shake", 0) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value == true)
            {
                PlayerPrefs.SetInt("shake", 1);
            }
            else
            {
                PlayerPrefs.SetInt("shake", 0);
            }
        }
    }
    public static int GameType
    {
        get
        {
            // The key is the product name followed by "GameType", so builds with different product
            // names keep separate values; an unset value reads as 1.
            return PlayerPrefs.GetInt(Application.productName+ "GameType", 1);
        }
        set
        {
            PlayerPrefs.SetInt(Application.productName + "GameType", value);
        }
    }
    public static string TypeChooseGame
    {
        get
        {
            return PlayerPrefs.GetString(Application.productName + "TypeChooseGame","");
        }
        set
        {
            PlayerPrefs.SetString(Application.productName + "TypeChooseGame", value);
        }
    }

    public static string GameListForPlayer
    {
        get
        {
            // No default is passed, so Unity returns an empty string when the key is missing.
            return PlayerPrefs.GetString(Application.productName + "GameListForPlayer");
        }
        set
        {
            PlayerPrefs.SetString(Application.productName + "GameListForPlayer", value);
        }
    }
    public static string Accout
    {
        get
        {
            return PlayerPrefs.GetString(Application.productName + "account");
        }
        set
        {
            PlayerPrefs.SetString(Application.productName + "account", value);
        }
    }
    public static string Password
    {
        get
        {
            return PlayerPrefs.GetString(Application.productName + "password");
        }
        set
        {
            PlayerPrefs.SetString(Application.productName + "password", value);
        }
    }
    public static int Language
    {
        get
        {
            // An unset value reads as 2, which WGameDataBufferService_Hall turns into the text "2"
            // in its Awake.
            return PlayerPrefs.GetInt(Application.productName + "language",2);
        }
        set
        {
            PlayerPrefs.SetInt(Application.productName + "language", value);
        }
    }

    /** app内账号登陆类型  */
    public static int LoginType  
    {
        get 
        {
            // -1 means no login type has been saved.
            return PlayerPrefs.GetInt(Application.productName + "logintype", -1);
        }
        set
        {
            PlayerPrefs.SetInt(Application.productName + "logintype" , value);
        }
    }

	/** 微信登陆  */
    public static string LoginValue_wx
    {
        get 
        {
            return PlayerPrefs.GetString(Application.productName + "loginValue_wx", "");
        }
        set 
        {
            PlayerPrefs.SetString(Application.productName + "loginValue_wx", value);
        }
    }

}
