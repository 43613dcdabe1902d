/*
 * A minimal window that, when opened, only fetches the level service and its data; closing does
 * only the base close.
 */
using UnityEngine;

public class pass8shizhuo:ViewWindowService
{
    PassEightData data;
    PassEightService service;
    public override void ChangeView_close()
    {
        base.ChangeView_close();
    }
    protected override void OpenInit()
    {
        base.OpenInit();
        service = PassEightService.instance;
        data = service.data;
    }
}
