using UnityEngine;

/// <summary>
/// Camera-switch type ids compared as plain ints, so each value must stay distinct.
/// </summary>
public class PassEightDictoryTable : MonoBehaviour
{
    /// <summary>
    /// 切换镜头类型 抢
    /// </summary>
    public const int ChangeView_qiang = 0;
    /// <summary>
    /// 切换镜头类型 柱子
    /// </summary>
    public const int ChangeView_zhuzi = 1;
}
