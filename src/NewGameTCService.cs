/// <summary>
/// 新游戏确认: sure clears every record and starts over from the main menu.
/// </summary>
public class NewGameTCService : PassTishiTCService
{
    public void OpenShow()
    {
        OpenShow("开始新游戏将清除当前进度,确定吗?", DeskService.instance.setNewGame);
    }
}
