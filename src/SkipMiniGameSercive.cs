using UnityEngine.Events;

/// <summary>
/// 跳过小游戏窗口: asks before the skip button of a mini-game solves it.
/// </summary>
public class SkipMiniGameSercive : PassTishiTCService
{
    public void OpenShow(UnityAction _skipEvent)
    {
        OpenShow("确定要跳过这个小游戏吗?", _skipEvent);
    }
}
