/// <summary>
/// TishiManageService's dialog: the same window as WYTishiTCService.
/// </summary>
public class TishiTCService : WYTishiTCService
{
}
