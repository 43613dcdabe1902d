/*
 * A minimal popup that caches the Pass16 service and data on its first opening; closing reaches
 * the base only once that cache exists.
 */
using UnityEngine;

public class Pass16qipan : ViewWindowService
{
    private Pass16Data data;
    private Pass16Service service;

    public override void ChangeView_close()
    {
        if (service != null)
        {
            base.ChangeView_close();
        }
    }
    protected override void OpenInit()
    {
        base.OpenInit();
        if (service == null)
        {
            service = Pass16Service.instance;
            data = service.data;
        }
    }
}
