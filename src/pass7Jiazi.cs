/*
 * Puzzle window tracking props 708, 709, 710 and 702 in the shared level-seven data. init redraws
 * everything from those flags. The use callbacks set a flag, fade in the new image, and after 0.9s
 * call init again, which shows the settled state and swaps which prop button is offered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pass7Jiazi : ViewWindowService
{
    PassSevenService service;
    PassSevenData data;
    public PropUseButtonService usefeng;
    public PropUseButtonService useshoupa;
    public UITexture bai, hong, feng;
    public TweenAlpha baiT, hongT, fengT;
    public GameObject spbai, spfeng;
    public TweenColor spColor;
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
    /// Red shows for 708 and white for 709; the combined image needs both. Alpha is forced to 1
    /// because the fade tweens may have left it partway.
    /// </summary>
    private void init()
    {
        if (data.use708)
        {
            hong.enabled = true;
            hong.alpha = 1;
        }
        else
        {
            hong.enabled = false;
        }
        if (data.use709)
        {
            bai.enabled = true;
            bai.alpha = 1;
        }
        else
        {
            bai.enabled = false;
        }
        if (data.use708 && data.use709)
        {
            feng.enabled = true;
            feng.alpha = 1;
        }
        else
        {
            feng.enabled = false;
        }

        // The second prop button appears only once 708, 709 and 710 are all used. After 702 it is
        // hidden again, whatever the other flags.
        if (data.use708 && data.use709 && data.use710)
        {
            usefeng.gameObject.SetActive(false);
            useshoupa.gameObject.SetActive(true);
        }
        else
        {
            usefeng.gameObject.SetActive(true);
            useshoupa.gameObject.SetActive(false);
        }

        if (data.use702)
        {
            spfeng.SetActive(true);
            useshoupa.gameObject.SetActive(false);
        }
        else
        {
            spfeng.SetActive(false);
        }
        spbai.SetActive(false);
    }

    /// <summary>
    /// Ids other than 708, 709 or 710 change nothing. Example: 709 already used, 708 arrives, so
    /// the combined image fades in; 0.9s later init shows red, white and combined at full alpha.
    /// </summary>
    public void Usefeng_true()
    {
        switch (usefeng.curUsePropId)
        {
            case 708:
                data.use708 = true;
                if (data.use709)
                {
                    feng.enabled = true;
                    fengT.ResetToBeginning();
                    fengT.PlayForward();
                }
                else
                {
                    hong.enabled = true;
                    hongT.ResetToBeginning();
                    hongT.PlayForward();
                }
                StartCoroutine(ShowInit());
                break;
            case 709:
                data.use709 = true;
                if (data.use708)
                {
                    feng.enabled = true;
                    fengT.ResetToBeginning();
                    fengT.PlayForward();
                }
                else
                {
                    bai.enabled = true;
                    baiT.ResetToBeginning();
                    baiT.PlayForward();
                }
                StartCoroutine(ShowInit());
                break;
            case 710:
                data.use710 = true;
                init();
                break;
        }
    }

    /// <summary>
    /// The 0.9s wait lets the fade tweens play before init snaps the images to their final state.
    /// </summary>
    IEnumerator ShowInit()
    {
        yield return new WaitForSeconds(0.9f);
        if (data.use708 && data.use709 && data.use710)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess,false,1);
        }
        init();
    }

    public void Usesp_true()
    {
        data.use702 = true;
        spbai.SetActive(true);
        spColor.PlayForward();
        StartCoroutine(ShowInit());
    }

    public override void ChangeView_close()
    {
        // Stopping coroutines keeps a pending ShowInit from redrawing or playing the success sound
        // after the window closes.
        StopAllCoroutines();
        base.ChangeView_close();
    }
}
