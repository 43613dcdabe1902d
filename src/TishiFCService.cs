/// <summary>
/// TishiManageService's floating notice: the same as WYTishiFCService.
/// </summary>
public class TishiFCService : WYTishiFCService
{
}
