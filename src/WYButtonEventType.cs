/// <summary>
/// Button numbers for WYTishiButtonData: Close is the dialog's close button (-1, which
/// WYTishiTCService puts in its own slot), FreeSpace the button that quits the game (3; the quit
/// question labels it "确定").
/// </summary>
public static class WYButtonEventType
{
    public const int FreeSpace = WYTishiDictoryTable.tishiButton_quiteGame;
    public const int Close = WYTishiDictoryTable.tishiButton_close;
}
