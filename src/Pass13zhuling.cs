/*
 * Pop-up that caches the level service and its data on the first open; a close reaches the base
 * only once that has happened.
 */
using UnityEngine;

public class Pass13zhuling : ViewWindowService
{
    private Pass13Data data;
    private Pass13Service service;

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
            service = Pass13Service.instance;
            data = service.data;
        }
    }
}
