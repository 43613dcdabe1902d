/*
 * Runs a puzzle where a prop is used on each tongue sprite, with progress kept in the shared
 * PassFiveData. Opening restores the tongues, prop buttons and particles from data.shetouID. Each
 * use records the prop id in data.yaoid, and from the fourth recorded tongue on CheckOver compares
 * the ids with valus, resetting the tongues on any mismatch or calling Over when all match. Over,
 * also reached through Click_Jump, raises the door over six seconds and calls service.SetClick at
 * the end.
 */
using UnityEngine;
using DG.Tweening;

/**
    * 大巨石门游戏
    * @data 2021-02-09
    */
public class BigStoneDoorService_Bigboy : ViewWindowService
{

    PassFiveData data;
    PassFiveService service;
    /// <summary>
    /// Expected prop id for each tongue, compared index by index with data.yaoid in CheckOver; only
    /// the first four entries are read.
    /// </summary>
    public int[] valus = new int[4];//4个
    public PropUseButtonService[] propUses;
    public GameObject meng;//蒙面动画
    DG.Tweening.Sequence seq;
    public UISprite[] shetou;//舌头
    public JumpGameDely jump;
    ParticleSystem[] particleSystems;//粒子特效

    private void Awake()
    {
        // Each tongue sprite must have a ParticleSystem on its first child; this array runs
        // parallel to shetou, and propUses is indexed the same way.
        particleSystems = new ParticleSystem[shetou.Length];
        for (int i = 0; i < shetou.Length; i++)
        {
            particleSystems[i] = shetou[i].transform.GetChild(0).transform.GetComponent<ParticleSystem>();

        }
    }
    int num;
    private void InitJump()
    {
        num = data.shetouID.Count;
        jump.LivingBreak();
        jump.Bron();
        // Every tongue is reset to the unused look first, then each index in data.shetouID gets
        // the used look, a hidden button and stopped particles.
        for (int i = 0; i < shetou.Length; i++)
        {
            propUses[i].gameObject.SetActive(true);
            shetou[i].spriteName = "shetou";
            particleSystems[i].Play();
            shetou[i].MakePixelPerfect();
        }
        for (int i = 0; i < data.shetouID.Count; i++)
        {
            propUses[data.shetouID[i]].gameObject.SetActive(false);
            shetou[data.shetouID[i]].spriteName = "shetou1";
            particleSystems[data.shetouID[i]].Stop();
            shetou[data.shetouID[i]].MakePixelPerfect();
        }

        // The first open plays the jump show and sets IsSheTGBT once it reports back; later opens
        // play it only while the puzzle is unsolved.
        if (!data.IsSheTGBT)
        {
            jump.PlayShow(() =>
            {
                data.IsSheTGBT = true;

            });
        }
        else
        {
            if (data.isGameOver == false)
            {
                jump.PlayShow();
            }
        }
    }

    public void Click_Jump()
    {
        jump.OverPlayshow();
        data.isGameOver = true;
        Over();
    }


    protected override void OpenInit()
    {
        base.OpenInit();
        service = PassFiveService.instance;
        data = service.data;
        // The door is put back at the origin on every open while unsolved, because Over lifts it
        // upward from here; once solved it is shown already raised.
        meng.transform.position = data.isGameOver ? new Vector3(0, 450, 0) : Vector3.zero;
        init_useprop(true);
        InitJump();
        if (data.isGameOver)
        {
            init_useprop(false);
            for (int i = 0; i < shetou.Length; i++)
            {
                shetou[i].spriteName = "shetou1";
                particleSystems[i].Stop();
                shetou[i].MakePixelPerfect();
            }
        }
    }
    public void useprop_true(int i)
    {
        shetou[i].spriteName = "shetou1";
        particleSystems[i].Stop();
        shetou[i].MakePixelPerfect();
        propUses[i].gameObject.SetActive(false);
        // Both the tongue index and the prop id used on it are stored, so a reopen can restore
        // this tongue and CheckOver can compare ids.
        data.shetouID.Add(i);
        data.yaoid[i] = propUses[i].curUsePropId;
        data.yaoCount--;
        propUses[i].init(0);
        num = data.shetouID.Count;
        if (num > 3)
        {
                CheckOver();
        }
    }

    void RestAll()
    {
        for (int i = 0; i < shetou.Length; i++)
        {
            // Only data.shetouID is cleared here; data.yaoid keeps its old ids until each tongue
            // is used again and its slot is overwritten.
            data.shetouID.Clear();
            propUses[i].gameObject.SetActive(true);
            shetou[i].spriteName = "shetou";
            particleSystems[i].Play();
            shetou[i].MakePixelPerfect();
        }
    }

    void CheckOver()
    {
        for (int i = 0; i < 4; i++)
        {
            if (data.yaoid[i] != valus[i])
            {
                RestAll();
                return;
            }
            // Reaching index 3 means indexes 0 to 3 all matched, since any mismatch returns
            // earlier.
            if (i == 3)
            {
                init_useprop(false);
                data.isGameOver = true;
                Over();
            }
        }
    }
    //游戏完成
    public void Over()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, true);
        for (int i = 0; i < shetou.Length; i++)
        {
            shetou[i].spriteName = "shetou1";
            particleSystems[i].Stop();
            shetou[i].MakePixelPerfect();
        }
        if (seq != null)
        {
            seq.Kill();
        }
        GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_one_didongshanyao, true);
        meng.transform.DOShakeRotation(0.5f, new Vector3(5, 5, 5), 20, 25, false).SetLoops(-1, LoopType.Incremental);
        service.ShowOver();
        seq = DOTween.Sequence();
        // The door moves up to y 450 over six seconds; SetClick runs as the sequence's last step,
        // and the looping rumble sound is stopped when the sequence completes.
        seq.Append(meng.transform.DOMoveY(450, 6, true)).OnComplete(() =>
        {
            GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_one_didongshanyao.name);
        }).AppendCallback(() =>
        {
            service.SetClick();
        });
    }

    public void FialdClick()
    {
        GuidanceNotesService.instance.play("可以放点什么呢?", true);
    }

    void init_useprop(bool isOpen)
    {
        for (int i = 0; i < propUses.Length; i++)
        {
            propUses[i].gameObject.SetActive(isOpen);
        }
    }

    public override void ChangeView_close()
    {
        service.SetzadiState();
        base.ChangeView_close();
    }
}
