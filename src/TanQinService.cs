/*
 * Runs a zither puzzle. After a short hand animation enables the string buttons, each press plays
 * that string's sound, shows a text bubble and moves the finger sprite, and its button name is
 * appended to tanStr. Once tanStr reaches the length of endValueStr the two are compared. A match
 * disables the buttons, records the win in PassTwoService.instance.data and closes the view.
 */
using DG.Tweening;
using UnityEngine;

public class TanQinService : ViewWindowService
{

    [Header("Private")]
    public GameObject handObj;
    public GameObject[] figerObjs;
    public string[] ziStrs;
    public Transform qipaoParentTrans;
    public Transform beginPos;
    public Transform endPos;
    public UIButton[] tanButtons;


    public string endValueStr = "13468";
    /// <summary>
    /// Holds the most recent presses, trimmed to endValueStr's length, assuming each button name is
    /// one character.
    /// </summary>
    private string tanStr = "";
    int nextClickId;
    Tween beginAnimationTween = null;
    PassTwoData data;
    Sequence seq_tan = null;
    public JumpGameDely jump;
    /// <summary>
    /// 跳过初始化按钮
    /// </summary>
    void initBT()
    {
        jump.LivingBreak();
        jump.Bron();
        // Unlike the tile puzzle, the skip button is offered on the very first open; its show
        // callback sets isJumpTanqin.
        if (!data.isJumpTanqin)
        {
            jump.PlayShow(() => { data.isJumpTanqin = true; });
        }
        else
        {
            if (!data.isGameOver_tanqin) jump.PlayShow();
        }

    }
    /// <summary>
    /// 点击跳过游戏按钮
    /// </summary>
    public void Click_jump()
    {
        jump.OverPlayshow();
        // Putting the answer into tanStr makes checkResult pass, so workoutResult runs the normal
        // win path.
        tanStr = endValueStr;
        workoutResult();
    }

    protected override void OpenInit()
    {
        base.OpenInit();
        initGame();
        initBT();
    }
    void initGame()
    {
        data = PassTwoService.instance.data;
        tanStr = "";
        nextClickId = 0;
        figerObjs[0].SetActive(true);
        for (int i = 1; i < figerObjs.Length; i++)
        {
            figerObjs[i].SetActive(false);
        }

        for (int i = 0; i < tanButtons.Length; i++)
        {
            // Strings stay disabled until the hand tween finishes and overBeginAnimation
            // re-enables them.
            tanButtons[i].enabled = false;
        }
        // An intro tween left from an earlier open is killed, so only the new tween's completion
        // re-enables the buttons.
        if (beginAnimationTween != null)
        {
            beginAnimationTween.Kill();
        }
        handObj.transform.localPosition = beginPos.localPosition;
        beginAnimationTween = handObj.transform.DOLocalMove(endPos.localPosition, 0.5f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(overBeginAnimation);
    }


    void overBeginAnimation()
    {
        for (int i = 0; i < tanButtons.Length; i++)
        {
            tanButtons[i].enabled = true;
        }
    }


    public void buttonClick_tan(GameObject _obj)
    {
        tanStr += _obj.name;
        // Button names are parsed as string ids; playSound handles 1 to 8 and the bubble reads
        // ziStrs[id - 1].
        int _tanId = WYDataConversion.stringToInt(_obj.name);
        playSound(_tanId);
        showQipaoTishi(_tanId);
        figerObjs[_tanId].SetActive(true);
        // Lights the pressed finger and hides the previous one, unless the same string was pressed
        // twice.
        if (nextClickId != _tanId)
        {
            figerObjs[nextClickId].SetActive(false);
        }
        nextClickId = _tanId;
        if (tanStr.Length < endValueStr.Length) return;
        // Sliding window: with answer 13468, presses 2, 1, 3, 4, 6 give 21346 and fail; pressing 8
        // makes 213468, which is trimmed to 13468 and matches.
        if (tanStr.Length > endValueStr.Length)
        {
            tanStr = tanStr.Substring(1);
        }
        workoutResult();
    }

    void workoutResult()
    {
        if (checkResult())
        {
            for (int i = 0; i < tanButtons.Length; i++)
            {
                tanButtons[i].enabled = false;
            }
            // Records the win, tells PassTwoService, closes the zither's other view with false,
            // then plays the completion show, which calls overTanqin.
            data.isGameOver_tanqin = true;
            PassTwoService.instance.overTanqin();
            PassTwoService.instance.getQinFushiService().CloseShow(false);
            PassTwoService.instance.zCService.PlayShow(null, overTanqin);
        }
    }

    void overTanqin()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        lastView = null;
        SetPress();
    }
    void playSound(int _id)
    {
        switch (_id)
        {
            case 1:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_tanqin_Tuo, false, 1f);
                break;
            case 2:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_tanqin_Pi, false, 1f);
                break;
            case 3:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_tanqin_Tiao, false, 1f);
                break;
            case 4:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_tanqin_Mo, false, 1f);
                break;
            case 5:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_tanqin_Ti, false, 1f);
                break;
            case 6:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_tanqin_Gou, false, 1f);
                break;
            case 7:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_tanqin_Zhai, false, 1f);
                break;
            case 8:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_tanqin_Da, false, 1f);
                break;
        }
    }

    void showQipaoTishi(int _id)
    {
        QinqipaoModel _qipaoModel = ObjPoolService.instance.qinqipaoModelPool.wInstantiate() as QinqipaoModel;
        _qipaoModel.transform.parent = qipaoParentTrans;
        // ziStrs is indexed from 0, so string 1 uses ziStrs[0].
        _qipaoModel.init(ziStrs[_id - 1]);
    }
    bool checkResult()
    {
        if (tanStr.Equals(endValueStr))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected override void SetPress()
    {
        base.SetPress();
    }
}
