/*
 * Two-page picture viewer: the index i flips between 0 and 1, each click slides the picture
 * sideways and back, and only then swaps in texture[i] and lights the matching arrow in jiantou.
 */
using UnityEngine;
using DG.Tweening;

public class Pass7Xing : ViewWindowService
{
    public Texture[] texture;
    int i;
    public UITexture tex;
    public GameObject[] jiantou;
    public override void ChangeView_close()
    {
        base.ChangeView_close();
    }

    protected override void OpenInit()
    {
        base.OpenInit();
        // Opening always starts on page 0 with the picture recentred, so texture and jiantou need
        // at least two entries each.
        i = 0;
        SetJiantou();
        tex.mainTexture = texture[i];
        tex.transform.parent.localPosition = Vector3.zero;
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_book, false, 1);
    }

    public void BT_click()
    {
        // Counts 0, 1, 0, 1… so a click on page 0 goes to page 1, and a click on page 1 wraps back
        // to 0.
        i++;
        if(i>1)
        {
            i = 0;
        }
         GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu, false, 1);
        // Kills any slide still running without completing it, so the interrupted click's swap
        // never fires; the new callback reads i when it completes, so the latest page wins.
        tex.transform.parent.DOKill();
        tex.transform.parent.localPosition = Vector3.zero;
        if(i==1)
        {
            // Two yoyo loops of 0.3s move the picture out by 72 and back, about 0.6s in all,
            // before the texture changes.
            tex.transform.parent.DOLocalMoveX(72, 0.3f).SetLoops(2,LoopType.Yoyo).OnComplete(()=>{
                tex.mainTexture = texture[i];
                 SetJiantou();
            });
        }
        else
        {
            tex.transform.parent.DOLocalMoveX(-72, 0.3f).SetLoops(2,LoopType.Yoyo).OnComplete(()=>{
                tex.mainTexture = texture[i];
                 SetJiantou();
            });
        }
    }
    
    public override void ButtonClick_Close()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_book, false, 1);
        base.ButtonClick_Close();
    }
    void SetJiantou()
    {
        if(i==0)
        {
            jiantou[0].SetActive(true);
            jiantou[1].SetActive(false);
        }
        else
        {
            jiantou[0].SetActive(false);
            jiantou[1].SetActive(true);
        }
    }
}
