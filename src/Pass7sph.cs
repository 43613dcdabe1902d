/*
 * Window that caches the level-seven service on first open and, on close, calls init on its
 * choutiService, which is skipped if the window never opened.
 */
using UnityEngine;
using UnityEngine.Video;

public class Pass7sph : ViewWindowService
{
    PassSevenService service;
    PassSevenData data;
    protected override void OpenInit()
    {
        base.OpenInit();
        if (service == null)
        {
            service = PassSevenService.instance;
            data = service.data;
        }
    }

    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.choutiService.init();
        }
        base.ChangeView_close();
    }
}
