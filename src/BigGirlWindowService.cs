/*
 * Runs the window scene in which a pigeon is sent off. On open it decides which bird objects show
 * from the tanqin and whole-game flags, and resets the prop button and tube. A failed prop use
 * only makes the bird coo and animate. A successful use marks the game over and plays one long
 * DOTween sequence: the tube grows in, its plug comes out, the huixin slides into place, the plug
 * goes back, the tube shrinks and the bird flies. After that, overGame asks PassTwoService to move
 * to the end position.
 */
using DG.Tweening;
using UnityEngine;
//推开窗户的，去老妇人的窗户
public class BigGirlWindowService : ViewWindowService {
    [Header("private")]
    public GameObject birdObj;
    public GameObject standBirdObj;
    public PropUseButtonService propUseHxBtService;
    public GameObject zhutongObj;
    public GameObject zhutongScaleObj;
    public GameObject ztSaiziObj;
    public GameObject huixinObj;
    public WYUvPlay wyUvPlay_bird;
    public WYUvPlay wyUvPlay_flybird;
    public Transform xinBeginTransform;
    public Transform xinEndTransform;
    public Transform saiBeginTransform;
    public Transform saiEndTransform;
    public Transform saiQiTransform;
    public GameObject anima;
    private PassTwoData data;
    Sequence seq;

    protected override void OpenInit () {
        base.OpenInit();
        data = PassTwoService.instance.data;
       
        anima.SetActive(false);
        // The sitting bird appears only after the tanqin game and before the whole game is over.
        if (data.isGameOver) {
            birdObj.SetActive(false);
        } else {
            birdObj.SetActive(data.isGameOver_tanqin);
        }
        standBirdObj.SetActive(data.isGameOver_tanqin);
        propUseHxBtService.init(0);
        zhutongObj.SetActive(false);
        // Kill(true) completes a still-running sequence before killing it, so a reopened window
        // starts from its end state rather than halfway.
        if (seq != null) {
            seq.Kill(true);
        }
    }

    public void finishEvent_failureUseHx() {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_geziGugu, true, 1);
        wyUvPlay_bird.playRun();
    }
    public void finishEvent_successUseHx() {
        data.isGameOver = true;
        CloseShowReturnBt();
        wyUvPlay_bird.playRun();
		// These lines set the start pose: the tube at zero scale, the huixin hidden at xinBegin,
		// and the plug at its closed end position.
		zhutongScaleObj.transform.localScale = Vector3.zero;
        zhutongObj.SetActive(true);
        huixinObj.transform.localPosition = xinBeginTransform.localPosition;
        huixinObj.transform.localEulerAngles = xinBeginTransform.localEulerAngles;
        huixinObj.SetActive(false);
        ztSaiziObj.transform.localPosition = saiEndTransform.localPosition;
        ztSaiziObj.transform.localEulerAngles = saiEndTransform.localEulerAngles;
        if (seq!= null) {
            // Kill(false) stops any earlier sequence where it stands, so it cannot overwrite the
            // start pose set above.
            seq.Kill(false);
        }
        seq = DOTween.Sequence();
        // Append steps run one after another, while each Join runs alongside the step before it.
        // The whole timeline lasts about 7.8 s: 0.5 + 0.3 + 0.5 + 0.5 + 0.5 + 0.5 + 0.5 + 0.4 +
        // 0.4 + 0.5 + 0.2 + 3.
        seq.Append(zhutongScaleObj.transform.DOScale(Vector3.one,0.5f).SetEase(Ease.OutCubic));
        seq.AppendInterval(0.3f);
        // The plug is pulled out to saiQi, then moved and rotated to saiBegin, before the huixin
        // is made visible.
        seq.Append(ztSaiziObj.transform.DOLocalMove(saiQiTransform.localPosition,0.5f));
        seq.Append(ztSaiziObj.transform.DOLocalMove(saiBeginTransform.localPosition,0.5f));
        seq.Join(ztSaiziObj.transform.DOLocalRotate(saiBeginTransform.localEulerAngles,0.5f));
        seq.AppendCallback(() => {
            huixinObj.SetActive(true);
        });
        seq.AppendInterval(0.5f);
        seq.Append(huixinObj.transform.DOLocalMove(xinEndTransform.localPosition,0.5f).SetEase(Ease.OutCubic));
        seq.Join(huixinObj.transform.DOLocalRotate(xinEndTransform.localEulerAngles,.4f));
        seq.AppendInterval(0.5f);
        // The plug returns through saiQi to its end position before the tube shrinks away.
        seq.Append(ztSaiziObj.transform.DOLocalMove(saiQiTransform.localPosition,0.4f));
        seq.Join(ztSaiziObj.transform.DOLocalRotate(saiQiTransform.localEulerAngles,0.3f));
        seq.Append(ztSaiziObj.transform.DOLocalMove(saiEndTransform.localPosition,0.4f));
        seq.Append(zhutongScaleObj.transform.DOScale(Vector3.zero,0.5f));
        seq.AppendInterval(.2f);
        // The stand bird is swapped for the flying animation, and the 3 s interval lets the flight
        // play before completion.
        seq.AppendCallback(() => {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_geziFly,true,1);
            standBirdObj.SetActive(false);
            anima.SetActive(true);
            wyUvPlay_flybird.playRun();
        });
        seq.AppendInterval(3);
        seq.OnComplete(overGame);

    }

    private void overGame() {
        data.isGameOver = true;
        // This runs only from the sequence's completion, so the move to the end position waits for
        // the whole animation.
        PassTwoService.instance.playMoveToEndPos();
    }
}
