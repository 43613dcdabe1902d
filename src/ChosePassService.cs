/*
 * Drives the level-select screen for one emotion. It reads which of the four passes for the
 * current emotionID are finished and marks the matching room slots. It then plays a DOTween
 * sequence that flies the last finished room's colour tile into its heiHua slot before unlocking
 * the next room. The roomID table maps an emotion and a progress step to an index shared by
 * chosePassModels and twColors. Unlocking a room through ChosePassModel.init(1) calls back into
 * setChoseLeave, which opens the description panel. buttonClick_enter then starts the first
 * unfinished pass through DeskService.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Video;

public class ChosePassService : MonoBehaviour
{
    public GameObject mainObj;
    public ChosePassModel[] chosePassModels;

    public GameObject introductionObj;
    public UILabel titleLabel;
    public UILabel introductionLabel;
    public string[] passIntroductionStrs;      //一整个地图包含的所有关卡描述
    public TypewriterEffect typewriterEffect;
    //房间号
    private int[,] roomID = new int[,] { { 1, 7, 4, 8 }, { 1, 5, 1, 8 }, { 2, 5, 1, 8 } };
    [Header("动画")]
    public TweenColor[] twColors;
    public Transform huaPar;
    public Transform[] heiHua;
    public Transform enterBT;
    public Transform tuPar;
    public TweenRotation hua_tweenRotation;
    public WYUvPlay hua_uv;

    /// <summary>
    /// Selects the roomID row and forms the base of the pass keys. It is read from DeskService in
    /// openView, so openView must run before init, setChoseLeave or GetLevelID can use the current
    /// emotion.
    /// </summary>
    private int emotionID;
    private int level;
    /// <summary>
    /// Holds the number of leading finished passes, capped at 3. The sequence callbacks read it
    /// when they fire, and setChoseLeave reads it too.
    /// </summary>
    private int finishPassCount;

    /// <summary>
    /// The running room animation. It is killed before a new one is built and again in closeShow,
    /// so its callbacks never fire after a restart or close.
    /// </summary>
    private Sequence seq;

    public void openView()
    {
        emotionID = DeskService.instance.mainData.emotionID;
        introductionObj.SetActive(false);
        init();
        mainObj.SetActive(true);
    }

    public void init()
    {
        // Puts the tiles and the enter button back in their start pose. The final-room sequence
        // later moves huaPar to the origin, shrinks tuPar and grows enterBT.
        huaPar.localPosition = new Vector3(-227.4f, -18.2f, 0);
        enterBT.localScale = Vector3.zero;
        tuPar.localScale = Vector3.one;

        hua_tweenRotation.enabled = false;
        hua_tweenRotation.ResetToBeginning();
        hua_uv.setStop(0);

        for (int i = 0; i < 3; i++)
        {
            heiHua[i].gameObject.SetActive(false);
        }

        finishPassCount = 0;
        // The loop starts at 1, so slot 0 and twColors[0] are not reset here. Every other slot
        // returns to locked.
        for (int i = 1; i < chosePassModels.Length; i++)
        {
            chosePassModels[i].init(0);
            twColors[i].gameObject.SetActive(false);
        }
        // Counts only the leading run of finished passes. Keys are 10 + emotionID * 4 + i, so
        // emotionID 1 checks 14 to 17, and the first key whose state isn't 2 stops the count. Each
        // finished step marks its room slot as finished.
        for (int i = 0; i < 4; i++)
        {
            if (DeskService.instance.mainData.passStateDic[10 + emotionID * 4 + i] != 2)
            {
                break;
            }
            finishPassCount++;
            chosePassModels[roomID[emotionID, i]].init(2);
        }
        // Four finished passes still count as 3, which is the last progress step the sequences
        // below handle.
        finishPassCount = Mathf.Min(finishPassCount, 3);
        // Slots earned before this visit appear at full size at once. With a count of 2, only
        // heiHua[0] is shown here, because heiHua[1] is animated in below.
        if (finishPassCount >= 2)    //打开了两个房间及以上
        {
            for (int i = 1; i < finishPassCount; i++)
            {
                heiHua[i - 1].localScale = Vector3.one;
                heiHua[i - 1].gameObject.SetActive(true);
            }
        }
        // When no pass is finished, this unlocks the first room, which through ChosePassModel also
        // opens its description.
        if (finishPassCount <= 0)    //当主地图第一次进来
        {
            chosePassModels[roomID[emotionID, finishPassCount]].init(1);
            return;
        }
        // For a count of 1 or 2, this animates the most recently finished room and then unlocks
        // the next one. Example: emotionID 1 with keys 14 and 15 finished sends
        // twColors[roomID[1,1]], which is twColors[5], flying to heiHua[1], then unlocks
        // chosePassModels[roomID[1,2]], which is slot 1.
        if (finishPassCount <= 2) // 打开第一个房间到第二个房间
        {
            // The lambdas read finishPassCount and emotionID when they run, not when they are
            // queued. The old sequence must therefore be killed before this run reuses those
            // fields.
            if (seq != null) { seq.Kill(); }
            twColors[roomID[emotionID, finishPassCount - 1]].transform.localPosition = Vector3.zero;
            twColors[roomID[emotionID, finishPassCount - 1]].ResetToBeginning();
            twColors[roomID[emotionID, finishPassCount - 1]].transform.localScale = Vector3.one;
            twColors[roomID[emotionID, finishPassCount - 1]].gameObject.SetActive(true);
            seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.AppendCallback(() => { twColors[roomID[emotionID, finishPassCount - 1]].PlayForward(); });
            seq.Append(twColors[roomID[emotionID, finishPassCount - 1]].transform.DOScale(0.5f, 0.5f));
            seq.AppendInterval(.2f);
            seq.Append(twColors[roomID[emotionID, finishPassCount - 1]].transform.DOMove(heiHua[finishPassCount - 1].position, 1));
            seq.AppendInterval(.2f);
            seq.Append(twColors[roomID[emotionID, finishPassCount - 1]].transform.DOScale(0, 0.5f).SetEase(Ease.InBack));
            seq.AppendCallback(() =>
            {
                heiHua[finishPassCount - 1].localScale = Vector3.zero;
                heiHua[finishPassCount - 1].gameObject.SetActive(true);
            });
            seq.AppendInterval(.1f);
            seq.Append(heiHua[finishPassCount - 1].DOScale(1, 0.5f).SetEase(Ease.OutBack));
            seq.AppendInterval(.5f);
            seq.AppendCallback(() => { hua_tweenRotation.PlayForward(); });
            seq.AppendCallback(() => { chosePassModels[roomID[emotionID, finishPassCount]].init(1); });
            return;
        }
        // For three or more, this plays the same fly-in and then adds steps. It moves huaPar to
        // the origin, hides tuPar, and marks roomID[emotionID,3] finished with _end so no
        // description opens. Finally it grows enterBT and starts hua_uv.
        if (finishPassCount >= 3)   // 打开了击杀boss关卡
        {
            if (seq != null) { seq.Kill(); }
            twColors[roomID[emotionID, finishPassCount - 1]].transform.localPosition = Vector3.zero;
            twColors[roomID[emotionID, finishPassCount - 1]].ResetToBeginning();
            twColors[roomID[emotionID, finishPassCount - 1]].transform.localScale = Vector3.one;
            twColors[roomID[emotionID, finishPassCount - 1]].gameObject.SetActive(true);
            seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.AppendCallback(() => { twColors[roomID[emotionID, finishPassCount - 1]].PlayForward(); });
            seq.Append(twColors[roomID[emotionID, finishPassCount - 1]].transform.DOScale(0.5f, 0.5f));
            seq.AppendInterval(.2f);
            seq.Append(twColors[roomID[emotionID, finishPassCount - 1]].transform.DOMove(heiHua[finishPassCount - 1].position, 1));
            seq.AppendInterval(.2f);
            seq.Append(twColors[roomID[emotionID, finishPassCount - 1]].transform.DOScale(0, 0.5f).SetEase(Ease.InBack));
            seq.AppendCallback(() =>
            {
                heiHua[finishPassCount - 1].localScale = Vector3.zero;
                heiHua[finishPassCount - 1].gameObject.SetActive(true);
            });
            seq.AppendInterval(.1f);
            seq.Append(heiHua[finishPassCount - 1].DOScale(1, 0.5f).SetEase(Ease.OutBack));
            seq.AppendInterval(.5f);
            seq.AppendCallback(() => { hua_tweenRotation.PlayForward(); });
            seq.AppendInterval(.2f);
            seq.Append(huaPar.DOLocalMove(Vector3.zero, 1));
            seq.AppendInterval(.2f);
            seq.Append(tuPar.DOScale(0, .5f).SetEase(Ease.InBack));
            seq.AppendInterval(.2f);
            seq.AppendCallback(() => { chosePassModels[roomID[emotionID, finishPassCount]].init(2, true); });
            seq.Append(enterBT.DOScale(1, .5f).SetEase(Ease.OutBack));
            seq.AppendCallback(() => { hua_uv.playRun(); });
        }
    }

    /// <summary>
    /// Opens the description for the current progress step. The text index is emotionID * 3 +
    /// finishPassCount; for example, emotionID 2 with one pass finished reads entry 7. Both labels
    /// are cleared first, which leaves the title empty.
    /// </summary>
    public void setChoseLeave(int _roomID)
    {
        level = GetLevelID();

        titleLabel.text = "";
        introductionLabel.text = "";
        introductionObj.SetActive(true);
        introductionLabel.text = passIntroductionStrs[emotionID * 3 + finishPassCount];
    }


    /// <summary>
    /// Returns the key of the first unfinished pass for this emotion, or 0 once all four are in
    /// state 2. For example, it returns 14 for emotionID 1 when nothing is finished.
    /// </summary>
    private int GetLevelID()
    {
        for (int i = 0; i < 4; i++)
        {
            if (DeskService.instance.mainData.passStateDic[10 + emotionID * 4 + i] != 2)
            {
                return 10 + emotionID * 4 + i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Recomputes the level from passStateDic at click time and passes it to DeskService.
    /// </summary>
    public void buttonClick_enter()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        introductionObj.SetActive(false);
        DeskService.instance.seChosePassToPass(GetLevelID());
    }
    public void buttonClick_cancel()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        introductionObj.SetActive(false);
    }

    public void buttonClick_return()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        DeskService.instance.setChosePassToMain();
    }

    /// <summary>
    /// Kills the running sequence before hiding, so its callbacks don't unlock slots on a hidden
    /// screen.
    /// </summary>
    public void closeShow()
    {
        if (seq != null) { seq.Kill(); }
        mainObj.SetActive(false);
    }
}
