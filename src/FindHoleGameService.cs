/*
 * Runs a wheel-turning puzzle. Each wheel button turns one wheel by one step of
 * everyChangeEulerAngle. When every wheel is back at step 0, a ball is tweened along the path
 * points and the puzzle is recorded as finished in the shared PassThreeData under index. The skip
 * button reaches the same end by zeroing the wheels and placing the ball at the path end. Both
 * routes finish in overMiniGame, which closes the window after a short delay.
 */
using UnityEngine;
using DG.Tweening;

public class FindHoleGameService : ViewWindowService {

    [Header("private")]
    public int index = 1;
    public GameObject showObj;

    public UISprite heidiSprite;
    [SerializeField]
    Transform danzhuTransform;
    [SerializeField]
    Transform[] rotationTransforms;

    [SerializeField]
    Transform[] pathTransforms;
    

    [SerializeField]
    UIButton[] zhuanpanBtns;

    [SerializeField]
    float everyChangeEulerAngle = -60f;


    [SerializeField]
    float speed = 1000f;

    /// <summary>
    /// Holds the same array as data.findHoleValues, not a copy, so every turn written here is also
    /// kept in the shared data between openings.
    /// </summary>
    int[] curValues;

    PassThreeData data;


    Sequence seq_danzhu;
    Sequence seq_over;

    public ItemsAni _btn_jumpgame;
    protected override void OpenInit ()
    {
        base.OpenInit ();
        data = PassThreeService.instance.data;
        curValues = data.findHoleValues;

        setHeidiAlpha(0.5f);
        // A finished puzzle reopens with the ball already at the last path point; an unfinished
        // one starts it at the first point.
        danzhuTransform.localPosition = data.isGameOver_Yigijiemis[index] ? pathTransforms[pathTransforms.Length-1].localPosition : pathTransforms[0].localPosition;
        for (int i = 0; i < rotationTransforms.Length; i++) {
            rotationTransforms[i].localEulerAngles = new Vector3(0f, 0f, everyChangeEulerAngle * curValues[i]);
        }

        // Wheel buttons stay enabled only while this puzzle is unfinished, so a solved puzzle
        // cannot be turned again.
        setStateBtn(!data.isGameOver_Yigijiemis[index]);
        if (!data.isGameOver_Yigijiemis[index]) {
            AddSkipAction();
        }

        JumpBool();
    }

    //破解键。
    private void JumpBool()
    {
        _btn_jumpgame.Bron();
        _btn_jumpgame.LivingBreak();
        // The first showing passes a callback that sets the flag, so later openings take the plain
        // PlayShow call below.
        if (data._JumpBtn_ZQQ==false)
        {
            _btn_jumpgame.PlayShow(() => {
                data._JumpBtn_ZQQ = true;
            });
            return;
        }
        _btn_jumpgame.PlayShow();
    }
    private void SkipMiniGame()
    {//破解键执行






        // Forces the solved state directly: every step becomes 0 and every wheel unrotated, which
        // is exactly what checkResult treats as solved.
        for (int i = 0; i < curValues.Length; i++)
        {
            curValues[i] = 0;
            rotationTransforms[i].localEulerAngles = Vector3.zero;
        }
        danzhuTransform.localPosition = pathTransforms[pathTransforms.Length - 1].localPosition;

        setStateBtn(false);

        //通关条件；
        CloseShowReturnBt();


        overMiniGame();
    }
    void setStateBtn(bool isOpen) {
        for (int i = 0; i < zhuanpanBtns.Length; i++) {
            zhuanpanBtns[i].enabled = isOpen;
        }
    }

    public void buttonClick_zhuan(GameObject obj) {
        // The wheel is picked by parsing the clicked button's GameObject name as an integer, so
        // button names must match positions in rotationTransforms and curValues.
        int index = WYDataConversion.stringToInt(obj.name);
        // With the default -60 the divisor is 360 / -60 = -6. The C# remainder takes the
        // dividend's sign, so non-negative steps cycle through 0..5; for example, step 5 becomes 6
        // % -6 = 0.
        curValues[index] = (curValues[index] + 1) % (360 / (int)everyChangeEulerAngle);
        Vector3 targetEulerAngle = new Vector3(0f, 0f, everyChangeEulerAngle * curValues[index]);

        // The result is checked only after the 0.3 s rotation finishes.
        rotationTransforms[index].DOLocalRotate(targetEulerAngle, 0.3f).OnComplete(workoutResult);
    }

    void workoutResult() {
        

        // On success the buttons are locked at once, but the ball only rolls after the _zc show
        // completes.
        if (checkResult()) {
            setStateBtn(false);
            PassThreeService.instance._zc.PlayShow(() =>
            {
                CloseShowReturnBt();
                ReduceSkipAction();
                playDanzhuAnimation();
            });
        }

    }

    void playDanzhuAnimation() {
        if (seq_danzhu != null) {
            seq_danzhu.Kill();
        }
        seq_danzhu = DOTween.Sequence();

        for (int i = 1; i < pathTransforms.Length; i++) {
            // Each leg lasts its length divided by 618, a constant speed of 618 units per second;
            // for example, a 309-unit leg takes 0.5 s.
            seq_danzhu.Append(danzhuTransform.DOLocalMove(pathTransforms[i].localPosition, Vector3.Distance(pathTransforms[i].localPosition, pathTransforms[i - 1].localPosition) / 618f).SetEase(Ease.Linear));
        }
        // The end of the ball run calls overMiniGame, joining the skip route at the same finish.
        seq_danzhu.OnComplete(overMiniGame);
    }
    /// <summary>
    /// A true result also plays the success sound and hides the skip button. It is only called from
    /// workoutResult.
    /// </summary>
    bool checkResult() {
        for (int i = 0; i < rotationTransforms.Length; i++) {
            if (curValues[i] != 0) {
                return false;
            }
        }

        //通关条件；
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        _btn_jumpgame.OverPlayshow();

        return true;
    }

    void overMiniGame() {
        // Records completion under this window's index. It then kills any pending close sequence,
        // so a second call restarts the 0.8 s wait instead of queuing another close.
        PassThreeService.instance.finishiYiguiJiemi(index);

        if (seq_over != null) {
            seq_over.Kill();
        }
        seq_over = DOTween.Sequence();
        seq_over.AppendInterval(0.8f);
        seq_over.AppendCallback(() => {
            CloseShow ();
        });
    }
    void setHeidiAlpha(float _value) {
        heidiSprite.alpha = _value;
    }

    protected override void SetPress ()
    {
        base.SetPress ();

        ReduceSkipAction ();
    }

    void AddSkipAction() {
    }

    void ReduceSkipAction() {
    }

    //点击跳过小游戏执行；
    public void Btn_JumpGame()
    {
        // Plays the same success sound and skip-button hide as checkResult, then waits for the _zc
        // show before SkipMiniGame sets the solved state.
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        _btn_jumpgame.OverPlayshow();

        PassThreeService.instance._zc.PlayShow(() =>
        {
            SkipMiniGame();
        });
    }
}
