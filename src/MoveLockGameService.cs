/*
 * Runs a lock puzzle of movable parts. Each MoveLockModel receives this service in init and
 * reports progress through setMoveEnd. Once all four slots in isMoveEnds are true, the _zc show
 * plays. The puzzle is then recorded as number 2 in PassThreeData and the window closes after 0.6
 * s. The skip button tweens every part to its end position and reports each one through the same
 * setMoveEnd path.
 */
using UnityEngine;
using DG.Tweening;

public class MoveLockGameService : ViewWindowService {

    [Header("private")]
    public GameObject showObj;

    public UISprite heidiSprite;
    [SerializeField]
    MoveLockModel[] moveLockModels;

    bool[] isMoveEnds;

    bool isLockSolved;

    PassThreeData data;

    Sequence seq_over;

    public ItemsAni _btn_jumpgame;
    protected override void OpenInit()
    {
        base.OpenInit();
        data = PassThreeService.instance.data;
        showObj.transform.localScale = new Vector3(1f, 1f, 1f);

        setHeidiAlpha(0.5f);

        // Always four entries, whatever moveLockModels.Length is, and checkResult needs all four
        // to be true.
        isMoveEnds = new bool[4];
        isLockSolved = false;
        for (int i = 0; i < moveLockModels.Length; i++) {
            isMoveEnds[i] = false;
            moveLockModels[i].init(this);
        }

        JumpBool();
    }

    public void setMoveEnd(int index,bool isMoveEnd) {
        isMoveEnds[index] = isMoveEnd;
        // isLockSolved short-circuits before checkResult is reached, so the success show and the
        // skip-button hide run once, even if more parts report afterwards.
        if (!isLockSolved && checkResult()) {
            isLockSolved = true;


            PassThreeService.instance._zc.PlayShow(()=> {
                overMiniGame();
            });

        }
    }

    void overMiniGame() {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        for (int i = 0; i < moveLockModels.Length; i++)
        {
            moveLockModels[i].closeRayButton();
        }
        PassThreeService.instance.finishiYiguiJiemi(2);

        if (seq_over != null)
        {
            seq_over.Kill();
        }
        seq_over = DOTween.Sequence();
        seq_over.AppendInterval(0.6f);
        seq_over.AppendCallback(() => {
            CloseShow ();
        });
    }

    bool checkResult()
    {
        for (int i = 0; i < isMoveEnds.Length; i++) {
            if (!isMoveEnds[i]) {
                return false;
            }
        }

        _btn_jumpgame.OverPlayshow();

        return true;
    }

    void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }


    private void JumpBool()
    {
        _btn_jumpgame.Bron();
        _btn_jumpgame.LivingBreak();
        if (data._JumpBtn_HD == false)
        {
            _btn_jumpgame.PlayShow(()=> {
                data._JumpBtn_HD = true;
            });
        }
        _btn_jumpgame.BreakGet(data._JumpBtn_HD, () => {
            _btn_jumpgame.PlayShow();
        });
    }


    //====================JumpGame
    //跳过小游戏执行；
    public void Btn_JumpGame()
    {
        _btn_jumpgame.OverPlayshow();

        for (int i = 0; i < moveLockModels.Length; i++)
        {
            // A C# for loop shares one loop variable across iterations, so each callback needs its
            // own copy; without it, every callback would see the final i.
            int xx = i;
            moveLockModels[i].moveObj.transform.DOLocalMove(moveLockModels[i].endLPos, 0.3f).OnComplete(()=> {
                setMoveEnd(xx, true);
            });

          
        }
       




    }


}
