/*
 * Runs a toggle puzzle of 12 cells per level: each click flips one flag in data.gamedata, the zhen
 * objects mirror those flags, and the flags are compared with the row of correct chosen by
 * data.gameLV. A full match disables the buttons, advances the level and clears the flags, then
 * plays the success sound and a shared show. After that the window reopens for the next board, or
 * closes after the third. Closing re-initializes the third scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections;

public class Pass15game : ViewWindowService
{
    Pass15Data data;
    Pass15Service service;

    public UIButton[] buttons;
    public GameObject[] zhen;
    public GameObject[] ban;

    /// <summary>
    /// One row per level 0..2, twelve columns lining up with gamedata; a level counts as solved
    /// only when every flag equals its column exactly.
    /// </summary>
    bool[,] correct = { { false, true, false, true, false, true,
                    true, false, false, false, false, true },
                {true, false, false, true, true, true, false, true,
                    false, false, true, false },
                {true, false, true, true, true, false, true, false, false, true,
                    false, true } };

    public override void ChangeView_close()
    {
        if (service != null)
        {
            service.scene3Service.init();
        }

        base.ChangeView_close();
    }

    /// <summary>
    /// Unlike the scene views this initializes in ChangeView_open, so the board is redrawn on every
    /// open, including the reopen after a solved level.
    /// </summary>
    public override void ChangeView_open()
    {

        base.ChangeView_open();

        if (service == null)
        {
            service = Pass15Service.instance;
            data = service.data;
        }
        init();
    }

    void init()
    {
        // Buttons are re-enabled here because solving a level leaves them disabled; ban shows the
        // current level's board, and none once the level reaches 3.
        SetButton(true);
        for (int i = 0; i < 12; i++)
        {
            zhen[i].SetActive(data.gamedata[i]);
        }

        for (int i = 0; i < 3; i++)
        {
            ban[i].SetActive(false);
        }
        if (data.gameLV >= 0 && data.gameLV < 3)
            ban[data.gameLV].SetActive(true);
    }

    /// <summary>
    /// The sound depends on the old state: banmuban when a flag turns off, the button click when it
    /// turns on. All twelve cells are redrawn after the flip.
    /// </summary>
    public void Click(int k)
    {
        if (data.gamedata[k])
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_banmuban, false, 1);
            data.gamedata[k] = false;
        }
        else
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1);
            data.gamedata[k] = true;
        }

        for (int i = 0; i < 12; i++)
        {
            zhen[i].SetActive(data.gamedata[i]);
        }

        CheckOver();
    }

    /// <summary>
    /// Returns at the first mismatch, so the i == 11 branch runs only when all twelve match.
    /// Example: at level 0, once gamedata equals row 0, buttons are disabled, gameLV becomes 1 and
    /// gamedata becomes twelve false flags before Over starts.
    /// </summary>
    void CheckOver()
    {
        if (data.gameLV < 0 || data.gameLV >= 3)
            return;
        for (int i = 0; i < 12; i++)
        {
            if (data.gamedata[i] != correct[data.gameLV, i])
                return;

            if (i == 11)
            {
                SetButton(false);
                data.gameLV++;
                data.gamedata = new bool[12];
            }
        }


        StartCoroutine(Over());

    }

    IEnumerator Over()
    {

        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1);
        yield return new WaitForSeconds(0.5f);

        // gameLV is already advanced here, so <= 2 means another board remains and the window
        // reopens to draw it; after the third board the level is 3 and the window closes.
        service.zCService.PlayShow(null, delegate ()
        {
            if (data.gameLV <= 2)
                OpenShow(null, false, true);
            else
                ButtonClick_Close();
        }, false);
    }

    void SetButton(bool _enabled)
    {
        // Only the component's enabled flag changes, which blocks clicks while the success
        // sequence plays.
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = _enabled;
        }
    }

    void Awake()
    {
        // Hierarchy contract shared with the other views: main object, then return object with
        // close button and open and close triggers.
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;

        transform.GetChild(1).GetChild(0).
            GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));

        overEvent_open = transform.GetChild(1).GetChild(1)
            .GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(ChangeView_open);

        overEvent_close = transform.GetChild(1).GetChild(2)
            .GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close);
    }
}
