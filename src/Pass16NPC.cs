/*
 * A popup for an NPC puzzle whose visible dsy and yn states come from the data flags use1604,
 * isJiao and isShixian. Use1604 plays a short state animation and then opens shifaBT, whose
 * callback opens the jiao popup. Once isJiao is set and isShixian is not, the jiemi panel and its
 * Pass16Line appear. Each shixianBT press rolls 1 to 9, and only a 9 counts. The third count marks
 * the puzzle solved, runs the line's finishing sequence and closes the window 5 s later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pass16NPC : ViewWindowService
{
    private Pass16Data data;
    private Pass16Service service;

    public GameObject[] dsyState;
    public GameObject[] ynState;
    public GameObject use1604;
    public ShifaService shifaBT;
    public GameObject jiemi;
    public Pass16Line lineService;
    public UIButton shixianBT;

    public override void ChangeView_close()
    {
        // Once the puzzle is solved, closing the window hands over to the service, which marks the
        // level as over.
        if(service != null && data.isShixian)
        {
            service.Over();
        }
        base.ChangeView_close();
    }
    protected override void OpenInit()
    {
        base.OpenInit();
        // Caches the singleton service and its data on the first opening.
        if (service == null)
        {
            service = Pass16Service.instance;
            data = service.data;
        }
        returnObj.SetActive(true);
        // Stops a DsyAnima or Over coroutine still pending from an earlier opening before the
        // state is rebuilt.
        StopAllCoroutines();
        init();
    }

    public void init()
    {
        shifaBT.CloseShow();
        jiemi.SetActive(false);

        SetDsy(0);
        SetYn(0);

        use1604.SetActive(!data.use1604);

        // Reopens the shifa button for a player who used 1604 but has not finished the jiao step.
        if (data.use1604 && !data.isJiao)
        {
            shifaBT.scenePos = PassManageService.instance_base.mainScrollView.transform.localPosition.x;
            shifaBT.OpenShow(()=> { service.jiaoService.OpenShow(); });
        }

        if (data.isJiao)
        {
            SetDsy(2);
            SetYn(1);

            if (!data.isShixian)
            {
                initjimei();
            }
        }

        // Checked last, so the solved state overrides the states set by isJiao.
        if (data.isShixian)
        {
            SetDsy(3);
            SetYn(2);
        }
    }

    public void Use1604()
    {
        data.use1604 = true;
        use1604.SetActive(!data.use1604);

        StartCoroutine(DsyAnima());
    }

    IEnumerator DsyAnima()
    {
        yield return new WaitForSeconds(.4f);
        SetDsy(1);
        yield return new WaitForSeconds(.4f);
        SetDsy(0);

        shifaBT.scenePos = PassManageService.instance_base.mainScrollView.transform.localPosition.x;
        shifaBT.OpenShow(() => { service.jiaoService.OpenShow(); });
    }

    /// <summary>
    /// state must be a valid index into dsyState; exactly one entry ends up active.
    /// </summary>
    void SetDsy(int state)
    {
        for (int i = 0; i < dsyState.Length; i++)
        {
            dsyState[i].SetActive(false);
        }
        dsyState[state].SetActive(true);
    }

    void SetYn(int state)
    {
        for (int i = 0; i < ynState.Length; i++)
        {
            ynState[i].SetActive(false);
        }
        ynState[state].SetActive(true);
    }

    void initjimei()
    {
        jiemi.SetActive(true);
        shixianBT.enabled = true;
        // shixianCount (0 to 2) picks the line's starting width, and SetLine(1) resets lineR to
        // gain 40 with gradient1.
        lineService.SetLv(data.shixianCount);
        lineService.SetLine(1);
    }

    void Start()
    {
        shixianBT.onClick.Add(new EventDelegate(() =>
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1);
            // The integer Range excludes its maximum, so values run from 1 to 9 and a hit on 9 has
            // a 1-in-9 chance.
            int i = UnityEngine.Random.Range(1, 10);
            lineService.SetLine(i);
            if (i == 9)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_dianbosheng, true, .2f);
                data.shixianCount++;
                // Locks the button until the SetLv callback re-enables it after its sequence
                // finishes.
                shixianBT.enabled = false;
                if (data.shixianCount == 3)
                {
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1);

                    data.isShixian = true;
                    SetDsy(3);
                    SetYn(2);
                    returnObj.SetActive(false);

                    lineService.SetOver();

                    StartCoroutine(Over());
                    return;
                }
                lineService.SetLv(data.shixianCount, () =>
                {
                    shixianBT.enabled = true;
                });
            }
        }));


    }

    System.Collections.IEnumerator Over()
    {
        yield return new WaitForSeconds(1.5f);

        // Stops the sound started on each hit before the final wait and close.
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_two_dianbosheng.name);

        yield return new WaitForSeconds(3.5f);

        ButtonClick_Close();
    }
}
