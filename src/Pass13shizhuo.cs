/*
 * Table pop-up that mirrors five placement flags in Pass13Data. Each Use_ method sets one flag and
 * refreshes the images; the use spots for the two side items hide once those items are placed.
 * Closing refreshes the table in the main scene. If all five flags are then set, it marks the
 * level over and starts the closing sequence through the service.
 */
using UnityEngine;

public class Pass13shizhuo : ViewWindowService
{

    private Pass13Data data;
    private Pass13Service service;

    public GameObject lzL, lzR;
    public GameObject tu1302, tu1303, tu1304;
    public GameObject useL, useR;

    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.init_shizhuo();
        }
        base.ChangeView_close();

        // Before the first open, data is still null, so the completion check is skipped.
        if (data != null && data.useLZL && data.useLZR && data.use1302 && data.use1303 && data.use1304)
        {
            data.isGameOver = true;
            service.Over();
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
        init();
    }

    void init()
    {
        lzL.SetActive(data.useLZL);
        useL.SetActive(!data.useLZL);
        lzR.SetActive(data.useLZR);
        useR.SetActive(!data.useLZR);
        tu1302.SetActive(data.use1302);
        tu1303.SetActive(data.use1303);
        tu1304.SetActive(data.use1304);
    }

    public void Use_lzL()
    {
        data.useLZL = true;
        init();
    }

    public void Use_lzR()
    {
        data.useLZR = true;
        init();
    }

    public void Use_1302()
    {
        data.use1302 = true;
        init();
    }

    public void Use_1303()
    {
        data.use1303 = true;
        init();
    }

    public void Use_1304()
    {
        data.use1304 = true;
        init();
    }
}
