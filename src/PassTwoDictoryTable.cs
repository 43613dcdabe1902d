/*
 * Shared integer constants: the state values 0 to 7, such as BigGirlState_Normal used by resetData
 * for huixinZiState, and the prop ids 200, 207, 213 and 214.
 */
using UnityEngine;

public class PassTwoDictoryTable  {

    //大小姐状态值
    public const int BigGirlState_Normal=0;
	public const int BigGirlState_StandUp=1;
	public const int BigGirlState_Fushen=2;
	public const int BigGirlState_Qingan=3;
	public const int BigGirlState_Small=4;
	public const int BigGirlState_TanQin=5;
    public const int BigGirlState_Xiehuixin=6;
	public const int BigGirlState_Over = 7;
    
    //道具关键词

    //书疏
    public const int Prop_qingshu=200;
    //琴碎片
    public const int Prop_qinSuipian=207;
    //泥砖块
    public const int Prop_mokuai=213;
    //木偶
    public const int Prop_muou=214;
}
