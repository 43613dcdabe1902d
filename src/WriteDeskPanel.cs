/*
 * Runs the writing-desk view. Water and then an ink block are added to the slab from the
 * inventory, after which the pen can write once _is_pintuGameOver is set. OpenInit rebuilds the
 * visuals from the flags in Pass4Data, so the view matches saved progress on each open. Adding
 * water or ink starts an animation, and AddWaterFinish and AddInkBlockFinish then unlock the next
 * step. After writing, ShowLabel and ShowBrush_putdown, which WriteHand calls, finish the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class WriteDeskPanel : ViewWindowService
{
    public Animator lotusAnim, inkBlockAnim, handAnim;
    public AnimationClip animation;
    public TweenAlpha waterTweenA, inkTweenA;
    public TypewriterEffect label1, label2;
    public GameObject Brush_putdownObj;
    /// <summary>
    /// These runtime gates are seeded from data on open and opened by the finish callbacks, so they
    /// can lag behind the data flags while an animation plays.
    /// </summary>
    private bool canUseInkBlock, canWrite;

    private Pass4Data data;
    public LetterService letterService;

    public ItemsAni _letterani;

    public ItemsAni _Jump;
    [Space(30)]
    public GameControl_ _gamecontrol_pass4BreakPaper;
    public int lotusId = 401, inkBlockId = 402, normalBrushId = 403;

    public UISprite _shi;

    [Header("新增内容")]
    [Space(50)]
    public GameObject _pen_new;

    protected override void OpenInit()
    {
        base.OpenInit();
        data = Pass4Service.instance.data;
        waterTweenA.gameObject.SetActive(data.isAddWaterToSlab);
        inkTweenA.gameObject.SetActive(data.isAddInkBlockToSlab);
        if (data.isAddWaterToSlab)
        {
            waterTweenA.Finish();
        }
        if (data.isAddInkBlockToSlab)
        {
            inkTweenA.Finish();
        }
        // Ink counts as obtained exactly when the ink block is on the slab.
        data.isGetInk = data.isAddInkBlockToSlab;
        lotusAnim.gameObject.SetActive(!data.isAddWaterToSlab);
        inkBlockAnim.gameObject.SetActive(!data.isAddInkBlockToSlab);
        handAnim.gameObject.SetActive(!data.isWritten);
        Brush_putdownObj.SetActive(data.isWritten);
        canUseInkBlock = data.isAddWaterToSlab;
        canWrite = data.isAddInkBlockToSlab;

        _pen_new.transform.localScale = Vector3.one;
        _shi.fillAmount = 0;
        letterService.Init();
        if (!data._is_use_604)
        {
            _letterani.Bron();
        }

        if (data.isWritten)
        {
            _pen_new.transform.localScale = Vector3.zero;
            _shi.fillAmount = 1;
            _letterani.PlayShow();
        }
        _gamecontrol_pass4BreakPaper.StartGame();

        JumpBool();
    }

    /// <summary>
    /// The first call ever plays with a callback that records the flag at index 5. After that, it
    /// replays only until _is_pintuGameOver is true.
    /// </summary>
    void JumpBool()
    {
        _Jump.LivingBreak();
        _Jump.Bron();
        if (!data._IsJump[5])
        {
            _Jump.PlayShow(delegate { data._IsJump[5] = true; });
        }
        else if (!data._is_pintuGameOver)
        {
            _Jump.PlayShow();
        }
    }

    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        data = Pass4Service.instance.data;
        // Sets the chat state and reinitialises the chat service only while _is_lookTheLetter is
        // true and _is_think2over is false.
        if (data._is_lookTheLetter && !data._is_think2over)
        {
            data._chatstate = 1;
            Pass4Service.instance._Pass2_chatService.init();
        }
    }

    public void ClickInkSlab()
    {
        InventoryItem curItem = InventoryManager.instance.curChooseItem;
        // Rejects with the error sound when nothing is chosen, the inventory is empty, or the item
        // has none of the three accepted ids. The dryness hint appears only before water has been
        // added.
        if (curItem == null || InventoryManager.instance.inventoryItemList.Count == 0 || (curItem.Inventory.Id != lotusId && curItem.Inventory.Id != inkBlockId && curItem.Inventory.Id != normalBrushId))
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
            if (!data.isAddWaterToSlab)
            {
                GuidanceNotesService.instance.play("太干了", true);
            }
            return;
        } 

        if (curItem.Inventory.Id == inkBlockId)
        {
            if (!data.isAddWaterToSlab)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
                GuidanceNotesService.instance.play("太干了", true);
                return;
            }
            // Right after water is added, canUseInkBlock stays false until AddWaterFinish runs, so
            // the ink block is refused with no hint.
            if (!canUseInkBlock)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
                return;
            }
            data.isAddInkBlockToSlab = true;
            inkBlockAnim.SetTrigger("addInkBlock");
            inkTweenA.gameObject.SetActive(true);
            inkTweenA.ResetToBeginning();
            inkTweenA.PlayForward();
        }
        if (curItem.Inventory.Id == lotusId)
        {
            data.isAddWaterToSlab = true;
            lotusAnim.SetTrigger("addWater");
            waterTweenA.gameObject.SetActive(true);
            waterTweenA.ResetToBeginning();
            waterTweenA.PlayForward();
        }

        // The brush is an accepted id but is never consumed here; it only gives the error sound.
        if (curItem.Inventory.Id == normalBrushId)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
            return;
        }

        // Only the lotus and the ink block reach this point, so only they leave the inventory and
        // propList.
        InventoryManager.instance.RemoveInventoryItem(curItem);
        data.propList.Remove(curItem.Inventory.Id);
    }

    public void Btn_UsePen()
    {
        // There are three gates in order: ink obtained, canWrite set by the finish callback, and
        // _is_pintuGameOver.
        if (!Pass4Service.instance.data.isGetInk)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
            return;
        }
        if (!canWrite)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
            return;
        }

        if (!data._is_pintuGameOver)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError);
            GuidanceNotesService.instance.play("画还没有拼好", true);
            return;
        }

        // Raises the pen 50 units in 0.3 s, then shrinks it to zero in 0.3 s. isWritten is set at
        // once, not after the tween.
        _pen_new.transform.DOLocalMoveY(_pen_new.transform.localPosition.y + 50, 0.3f).OnComplete(delegate { _pen_new.transform.DOScale(0, 0.3f); });

        data.isWritten = true;
        handAnim.SetTrigger("write");

    }

    public void AddWaterFinish()
    {
        canUseInkBlock = true;
    }

    public void AddInkBlockFinish()
    {
        data.isGetInk = true;
        canWrite = true;
    }

    public void ShowLabel()
    {
        // Tweens the fill from its current value to 1 over 5 seconds.
        DOTween.To(() => _shi.fillAmount, delegate (float yuye) { _shi.fillAmount = yuye; }, 1, 5);

    }

    public void ShowBrush_putdown()
    {
        _letterani.PlayShow();
        Brush_putdownObj.SetActive(true);
    }
}
