/*
 * Controls a drawer window. Its left and right halves each toggle between an open and a closed
 * object with a cabinet sound, and three items stay visible only while they are not picked up.
 * OpenInit caches the service and its data once, then runs init, which reads propHadPickupDic for
 * ids 708, 709 and 710. EnterHezi opens the box window through the service.
 */
using DG.Tweening;
using UnityEngine;

/***抽屉***/
public class pass7chouti : ViewWindowService
{
    PassSevenService service;
    PassSevenData data;

    public GameObject openL;
    public GameObject closeL;

    public GameObject openR;
    public GameObject closeR;

    public GameObject tu708;
    public GameObject tu709;
    public GameObject tu710;

    protected override void OpenInit()
    {
        base.OpenInit();
        if (service == null)
        {
            service = PassSevenService.instance;
            data = service.data;
        }

        init();
    }
    /// <summary>
    /// Public, so it can be rerun after a pickup. The dictionary must hold keys 708 to 710, which
    /// resetData provides when they fall within its range.
    /// </summary>
    public void init()
    {
        tu708.SetActive(!data.propHadPickupDic[708]);
        tu709.SetActive(!data.propHadPickupDic[709]);
        tu710.SetActive(!data.propHadPickupDic[710]);

    }

    /// <summary>
    /// The open and closed states of the halves are not stored in the data.
    /// </summary>
    public void Click_OpenL()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, false, 1f);

        openL.SetActive(true);
        closeL.SetActive(false);
    }

    public void Click_CloseL()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, false, 1f);

        openL.SetActive(false);
        closeL.SetActive(true);
    }

    public void Click_OpenR()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, false, 1f);

        openR.SetActive(true);
        closeR.SetActive(false);
    }

    public void Click_closeR()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, false, 1f);

        openR.SetActive(false);
        closeR.SetActive(true);
    }

    public void EnterHezi()
    {
        service.heziService.OpenShow(null, false, true);

    }

    /// <summary>
    /// Only calls the base close; unlike the other windows, it makes no service call first.
    /// </summary>
    public override void ChangeView_close()
    {
        base.ChangeView_close();
    }

}
