/*
 * Int codes for the settings menu actions, 0 to 6, and for the two reset styles.
 */
using UnityEngine;

//设置表
public class SettingDictoryTable{

    public const int Setting_Goon = 0;//继续游戏
    public const int Setting_Music = 1;  //音乐
    public const int Setting_Sound = 2;   //音效
    public const int Setting_Share = 3;    //分享
    public const int Setting_Reset = 4; //重置
    public const int Setting_Exit = 5; //退出游戏
    public const int Setting_Close = 6; //关闭此窗口

    /// <summary>
    /// Reset styles reuse 0 and 1, so they only have meaning where a reset style is expected.
    /// </summary>
    public const int ResetStyle_main = 0;
    public const int ResetStyle_pass = 1;

}
