/// <summary>
/// 试玩结束提示: shown past GameConfig.maxLevel_InTaptap in the trial build; it only closes.
/// </summary>
public class TishiAfterService : PassTishiTCService
{
    public void OpenShow()
    {
        OpenShow("试玩版只开放到第" + GameConfig.instance.maxLevel_InTaptap + "关,更多关卡敬请期待正式版!", null);
    }
}
