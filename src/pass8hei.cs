/*
 * Runs a scripted dialogue. duihuaArr lists the steps, each either one line shown in that step's
 * thought bubble or a '#'-separated set of choices on three sliding buttons. PlayAnima waits 4 s
 * and then shows step 0. Picking a choice slides the buttons out and shows the chosen text, and
 * Click_duihua moves to the next step. After the last step, taohua appears and the return button
 * shows 2.2 s later. Closing through the button marks the dialogue done in data, and the close
 * resets the scene and the scroll view.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;

public class Pass8hei:ViewWindowService    
{
    PassEightData data;
    PassEightService service;

    public int one;
    public int two = 1;
    public int three = 2;

    public Pass8duihua[] duihuaArr;
    public UIButton[] duihuaBT;
    public UILabel[] labels;
    public TishiAnimation_Think thinkT;
    public TishiAnimation_Think thinkB;
    public GameObject retuenBT;
    int index;
    string[] strArr;
    Sequence btSeq;
    public GameObject taohua;
    Sequence seq;
    public override void ChangeView_close()
    {
        StopAllCoroutines();
        if (service != null)
        {
            service.init_scene();
            // The clip offset is the negated scroll view position, so content and clipping stay
            // lined up at 706.
            service.mainScrollView.transform.localPosition = new Vector3(706, 0, 0);
            service.mainPanel.clipOffset = new Vector2(-706, 0);
        }
        base.ChangeView_close();
    }
    public override void ButtonClick_Close()
    {
        if (seq != null)
        {
            seq.Kill();
        }
        if (service!=null)
        {
            // A non-null service means OpenInit ran, so data is set too.
            data.isDuihua = true;
        }
        base.ButtonClick_Close();
    }

    protected override void OpenInit()
    {
        base.OpenInit();
        service = PassEightService.instance;
        data = service.data;
        index = 0;
        SetBT(false);
        taohua.SetActive(false);
        retuenBT.SetActive(false);
    }

    void SetBT(bool _active)
    {
        if (_active)
        {
            // A choice step may split into no more parts than there are labels and buttons. The
            // tweens below also need at least three buttons.
            strArr = duihuaArr[index].str.Split('#');
            for (int i = 0; i < strArr.Length; i++)
            {
                labels[i].text = strArr[i];
                // Buttons start off-screen at x -720, and the sequence slides them to 0 at 0.2 s
                // intervals.
                duihuaBT[i].transform.localPosition = new Vector3(-720, duihuaBT[i].transform.localPosition.y);
                duihuaBT[i].gameObject.SetActive(true);
                duihuaBT[i].enabled = true;
            }
            if (btSeq != null)
            {
                btSeq.Kill();
            }
            btSeq = DOTween.Sequence();
            btSeq.Append(duihuaBT[0].transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutBack));
            btSeq.Insert(0.2f, duihuaBT[1].transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutBack));
            btSeq.Insert(0.4f, duihuaBT[2].transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutBack));
        }
        else
        {
            for (int i = 0; i < duihuaBT.Length; i++)
            {
                duihuaBT[i].gameObject.SetActive(false);
            }
        }
    }

    public void Click_BT(int _i)
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
        for (int i = 0; i < duihuaBT.Length; i++)
        {
            // Disabling every button stops a second choice while the exit tween runs.
            duihuaBT[i].enabled = false;
        }
        if (btSeq != null)
        {
            btSeq.Kill();
        }
        btSeq = DOTween.Sequence();
        // Example: with _i = 1, buttons 1, 2 and 0 leave in that order, so the clicked one goes
        // first. The modulo assumes exactly three buttons.
        btSeq.Append(duihuaBT[_i % 3].transform.DOLocalMoveX(-720, 0.5f).SetEase(Ease.InBack));
        btSeq.Insert(0.2f, duihuaBT[(1 + _i) % 3].transform.DOLocalMoveX(-720, 0.5f).SetEase(Ease.InBack));
        btSeq.Insert(0.4f, duihuaBT[(2 + _i) % 3].transform.DOLocalMoveX(-720, 0.5f).SetEase(Ease.InBack));
        btSeq.OnComplete(delegate {
            // The chosen text shows only after all buttons are out. index hasn't moved, so the
            // current step's bubble is used.
            duihuaArr[index].think.initDuihua(strArr[_i]);
        });
    }

    public void Click_duihua()
    {
        index++;
        // Once past the end, further calls keep raising index but never reach InitDuihua again.
        if (index >= duihuaArr.Length)
        {
            taohua.SetActive(true);
            if (seq != null)
            {
                seq.Kill();
            }
            seq = DOTween.Sequence();
            seq.AppendInterval(2.2f);
            seq.AppendCallback(delegate {
                retuenBT.SetActive(true);
            });
        }
        else
        {
            InitDuihua();
        }
    }

    public void InitDuihua() {
        // Both bubbles are closed first so the previous line doesn't stay on screen.
        thinkB.closeTishi(false);
        thinkT.closeTishi(false);
        if (duihuaArr[index].isBT)
        {
            SetBT(true);
        }
        else
        {
            duihuaArr[index].think.initDuihua(duihuaArr[index].str);
        }
    }

    public void PlayAnima() {
        StartCoroutine(PlayDuihua());
    }
    IEnumerator PlayDuihua() {
        yield return new WaitForSeconds(4f);

        InitDuihua();
    }
}

/// <summary>
/// One dialogue step: str is a line, or '#'-separated choices when isBT is set, and think is the
/// bubble that shows it.
/// </summary>
[Serializable]
public class Pass8duihua
{
    public string str;
    public bool isBT;
    public TishiAnimation_Think think;
}
