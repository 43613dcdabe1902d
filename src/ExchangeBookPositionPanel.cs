/*
 * Book-ordering window for the bookshelf. Only the group that the shelf service marks as current
 * is shown, with its hint animation. The outline sprites are shown full or hidden depending on
 * whether that group is already ordered. ShowLine runs when a group is finished: it fills the four
 * outlines in turn with a DOTween sequence and then checks whether every group is done.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class ExchangeBookPositionPanel : ViewWindowService
{
    public BookGroup[] bookGroups;
    public UISprite[] outlineSprites;
    public GameObject finshedMask;
    private Sequence sequence;

    public ItemsAni[] _Jumps;

    private Pass4Data data;

    /// <summary>
    /// Hint animation for each group. The first time, it plays with a callback that records it in
    /// _IsJump[i]; later opens replay it only while that group is unsolved.
    /// </summary>
    void JumpBool(int i) {

        _Jumps[i].LivingBreak();
        _Jumps[i].Bron();

        if (!data._IsJump[i]) {
            _Jumps[i].PlayShow(() => {
                data._IsJump[i] = true;
            });
        } else {
            if (!data.isOrderFinished_book[i]) {
                _Jumps[i].PlayShow();
            }
        }
    }

    protected override void OpenInit()		
	{
        data=Pass4Service.instance.data;
        base.OpenInit();
        for (int i = 0; i < bookGroups.Length; i++)
        {
            if(Pass4Service.instance.bookShelfService.curOperationGroup==i)
            {
                // The parents of the other groups are hidden as well, so only the current group's
                // hierarchy is visible.
                bookGroups[i].transform.parent.gameObject.SetActive(true);
                bookGroups[i].gameObject.SetActive(true);
                JumpBool(i);
            }
            else
            {
                bookGroups[i].gameObject.SetActive(false);
                bookGroups[i].transform.parent.gameObject.SetActive(false);
            }
        }
        // Indexing here requires curOperationGroup to be within isOrderFinished_book.
        if(Pass4Service.instance.data.isOrderFinished_book[Pass4Service.instance.bookShelfService.curOperationGroup])
        {
            for (int j = 0; j < outlineSprites.Length; j++)
            {
                outlineSprites[j].gameObject.SetActive(true);
                outlineSprites[j].fillAmount=1;
            }
            finshedMask.SetActive(true);
        }
        else
        {
            for (int j = 0; j < outlineSprites.Length; j++)
            {
                outlineSprites[j].gameObject.SetActive(false);
                outlineSprites[j].fillAmount=0;
            }
            finshedMask.SetActive(false);
        }
	}

    public void InitOrderOnGameStart()
    {
        for (int i = 0; i < bookGroups.Length; i++)
        {
            // Passes each group its array index.
            bookGroups[i].Init(i);
        }
    }

    public void ShowLine()
    {
        finshedMask.SetActive(true);
        for (int j = 0; j < outlineSprites.Length; j++)
        {
            outlineSprites[j].gameObject.SetActive(true);
            outlineSprites[j].fillAmount=0;
        }

        // Killing the earlier sequence stops a second ShowLine from running two fill chains at
        // once.
        if(sequence!=null)
        {
            sequence.Kill();
        }
        
        sequence =DOTween.Sequence();

        // Each callback is followed by a matching interval, which chains the fills: outline 0 at 0
        // s for 0.5 s, outline 1 at 0.5 s for 0.8 s, outline 2 at 1.3 s for 0.5 s, outline 3 at
        // 1.8 s for 0.8 s, for 2.6 s in total. At least four outline sprites are needed.
        sequence.AppendCallback(delegate{
            lineGoUp(outlineSprites[0],0.5f);
        });
        sequence.AppendInterval(0.5f);
        sequence.AppendCallback(delegate{
            lineGoUp(outlineSprites[1],0.8f);
        });
        sequence.AppendInterval(0.8f);

        sequence.AppendCallback(delegate{
            lineGoUp(outlineSprites[2],0.5f);
        });
        sequence.AppendInterval(0.5f);
        sequence.AppendCallback(delegate{
            lineGoUp(outlineSprites[3],0.8f);
        });
        sequence.AppendInterval(0.8f);
        
        // Runs straight away, not at the end of the sequence, so the final success can start while
        // the lines are still filling.
        CheckFinalFinish();
    }

    private void lineGoUp(UISprite _sprite,float _time)
    {
        // Both lambdas capture fill. The tween drives it from 0 to 1, and OnUpdate copies it to
        // the sprite every frame.
        float fill = 0;

        DOTween.To(() => fill, x => fill = x, 1, _time)
            .OnUpdate(() => { _sprite.fillAmount = fill; });
    }

    private void CheckFinalFinish()
    {
        // Returns at the first unfinished group. An empty array counts as all finished.
        for (int i = 0; i < Pass4Service.instance.data.isOrderFinished_book.Length; i++)
        {
            if(!Pass4Service.instance.data.isOrderFinished_book[i])
            {
                return;
            }
        }
        // On the all-done path the flag is set, then the success sound plays, then _zc's
        // animation, which starts _bookAni when it ends.
        Pass4Service.instance.data.isOrderFinished_allBook=true;
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false,1);
        Pass4Service.instance._zc.PlayShow( delegate{
            Pass4Service.instance._bookAni.PlayShow();
        });
    }
}
