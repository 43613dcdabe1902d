using UnityEngine;
/// <summary>
/// Plain int codes; changing a value changes what stored codes mean.
/// </summary>
public class WAppDictoryTable
{
    //性别
    public const int Sex_WoMan=0;//女
    public const int Sex_Man=1;//男
    public const int Sex_Secrecy=2;//保密

    //App状态
    public const int AppState_Normal=0;//正常
    public const int AppState_SH=1;//审核
}
