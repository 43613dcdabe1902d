/*
 * Shows a box that opens once two pieces, props 706 and 707, are placed in it. The flags live in
 * the shared PassSevenData, so init draws either the open box or the closed box with each placed
 * piece visible. UseYu_true records whichever piece the prop-use button reports. When both are in,
 * a coroutine waits 0.5 s, plays a wood sound and calls init again, which switches to the open
 * state. Closing the window stops that coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

/******盒子/******/
public class Pass7Hezi : ViewWindowService
{
    PassSevenService service;
    PassSevenData data;

    public PropUseButtonService useprop;

    public GameObject open;
    public GameObject close;

    public GameObject yuL;
    public GameObject yuR;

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

    private void init()
    {
        // Both flags are needed; with only one set, the closed box shows just that side's piece.
        if(data.use706 && data.use707)
        {
            open.SetActive(true);
            close.SetActive(false);
            
        }
        else
        {
            open.SetActive(false);
            close.SetActive(true);

            if (data.use706)
            {
                yuL.SetActive(true);
            }
            else
            {
                yuL.SetActive(false);
            }

            if (data.use707)
            {
                yuR.SetActive(true);
            }
            else
            {
                yuR.SetActive(false);
            }
        }
    }

    public void UseYu_true()
    {
        // Ids other than 706 and 707 change nothing, though the both-placed check below still
        // runs.
        switch (useprop.curUsePropId)
        {
            case 706:
                data.use706 = true;
                yuL.SetActive(true);
                break;

            case 707:
                data.use707 = true;
                yuR.SetActive(true);
                break;
        }
        if (data.use706 && data.use707)
        {
            StartCoroutine(Openhezi());
        }
    }

    public void UseYu_false()
    {
        // Plays a fixed guidance message when the prop is rejected.
        GuidanceNotesService.instance.play("被锁住了", true);
    }

    public override void ChangeView_close()
    {
        // Stops a pending Openhezi, so it cannot call init after the window has closed.
        StopAllCoroutines();
        base.ChangeView_close();
    }


    IEnumerator Openhezi()
    {
        // The half-second delay keeps the second piece visible in place before the box switches to
        // open.
        yield return new WaitForSeconds(0.5f);
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_wood2, false, 1f);
        init();

    }
}
