/// <summary>
/// Button numbers for WYTishiButtonData: Close is the dialog's close button (-1, which
/// WYTishiTCService puts in its own slot), FreeSpace a plain button with no built-in action (0, "确定").
/// </summary>
public static class WYButtonEventType
{
    public const int FreeSpace = WYTishiDictoryTable.tishiButton_ok;
    public const int Close = WYTishiDictoryTable.tishiButton_close;
}
