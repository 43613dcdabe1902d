/*
 * Shows one picture out of hua, chosen by data.clickHua; each click moves to the next one until
 * the third (index 2), where it stays. Data is fetched from Pass16Service when the window first
 * opens.
 */
using UnityEngine;

public class Pass16hua : ViewWindowService
{
    Pass16Data data;
    Pass16Service service;

    public GameObject[] hua;
    /// <summary>
    /// service is only set in OpenInit, so closing does nothing until the window has been opened at
    /// least once.
    /// </summary>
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
        init();
    }
    void init()
    {
        for (int i = 0; i < hua.Length; i++)
        {
            hua[i].SetActive(false);
        }
        hua[data.clickHua].SetActive(true);
    }
    public void Click_hua()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
        // Clamping keeps the index at 0, 1 or 2, so hua needs at least three entries.
        data.clickHua++;
        if (data.clickHua > 2)
        {
            data.clickHua = 2;
        }
        init();
    }
}
