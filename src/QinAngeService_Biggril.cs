/*
 * Runs the instrument-lid lock window for the big girl scene. Its roller lock values, lid state
 * and hidden-item flag live in PassTwoData and are restored on open. Solving the rollers sets
 * isOpenAnge and slides the lid down. Using the hide prop then puts the items under the lid,
 * closes the lid and shuts the window. The hide button is shown only while the lid is open and the
 * items are not yet hidden, and checkAngeBtState refreshes it after each lid tween.
 */
using DG.Tweening;
using Excel;
using UnityEngine;

public class QinAngeService_Biggril : ViewWindowService
{
    /// <summary>
    /// 显示的实例物体
    /// </summary>
    [Header("Private")]
    public GameObject showObj;
    /// <summary>
    /// 黑背景
    /// </summary>
    public UISprite heidiSprite;

    /// <summary>
    /// 本地坐标位置存储
    /// </summary>
    public Vector3 showObjPos_begin;




    /// <summary>
    /// 辖使用按钮
    /// </summary>
    public GameObject hideQsAndZcObj;
    /// <summary>
    /// Texture of the hidden items: alpha 1 when they are already hidden, 0 otherwise.
    /// </summary>
    public UITexture hideZcAndQs_Texture;
    /// <summary>
    /// The lid. Local y 0 is closed and y -300 is open.
    /// </summary>
    public Transform gaiMoveTransform;


    /// <summary>
    /// 辖的道具使用组件
    /// </summary>
    public PropUseButtonService propUseService_hideZcAndQs;

    /// <summary>
    /// 齿轮
    /// </summary>
    public RollerLockService[] rollerLockServices;

    /// <summary>
    /// Target roller values. checkResult compares only this many leading entries of curValues.
    /// </summary>
    public int[] endValues;
    /// <summary>
    /// 玩家记录后变化修改暂存齿轮锁值 页面释放时保存
    /// </summary>
    private int[] curValues;

    private PassTwoData data;
    protected override void OpenInit()
    {
        base.OpenInit();

        data = PassTwoService.instance.data;

        curValues = data.qinLockValues;
        
        hideZcAndQs_Texture.alpha = data.isHideZcAndQs ? 1 : 0;
        hideZcAndQs_Texture.transform.localPosition = Vector3.zero;
        // The prop use component is started with a use count of 1 when the items are already
        // hidden, otherwise 0.
        propUseService_hideZcAndQs.init(data.isHideZcAndQs ? 1 : 0);
        
        // Restores the lid open (y = -300) or closed (y = 0) from the saved flag.
        gaiMoveTransform.localPosition = data.isOpenAnge ? new Vector3(0, -300, 0) : new Vector3(0, 0, 0);

        for (int i = 0; i < rollerLockServices.Length; i++)
        {
            rollerLockServices[i].init(curValues[i]);
        }

        // A solved lock is frozen on reopen so its rollers cannot be dragged.
        if (data.isGameOver_qinLock)
        {
            closeDrag();
        }

        setHeidiAlpha(0.5f);
        showObj.transform.localScale = Vector3.one;
        showObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 齿轮滑动后回调  0为顶部序列
    /// </summary>
    /// <param name="_index"></param>
    public void changeValue(int _index)
    {
        curValues[_index] = rollerLockServices[_index].curId;
        // Logs each roller change, e.g. "_index = 2  value = 7".
        Debug.Log("_index = "+ _index +"  value = "+ curValues[_index]);
        if (checkResult())
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, true, 1f);
            data.isGameOver_qinLock = true;
            // Sets the lid-open flag before the tween so checkAngeBtState, run when the lid tween
            // completes, sees the lid as open.
            data.isOpenAnge = true;//解开后就需要开启
            closeDrag();

            PassTwoService.instance.zCService.PlayShow(null, delegate {
                // The lid slides to y = -300 over 0.8 s after 0.2 s. The move sound plays when the
                // tween starts, and the hide button state is refreshed at the end.
                gaiMoveTransform.DOLocalMoveY(-300, 0.8f).SetDelay(0.2f).OnPlay(playMoveAudio).OnComplete(checkAngeBtState);
                
            }, false);

        }
        // Saves the roller values on every move, whether or not the lock is solved.
        recordValue();
    }

    
    /// <summary>
    /// 点击琴盖置顶
    /// </summary>
    public void finishEvent_successUseHideXin()
    {
        // Sets the flag before the tween, so the checkAngeBtState call in the completion hides the
        // hide button.
        data.isHideZcAndQs = true;
        hideZcAndQs_Texture.alpha = 1;
        // The texture starts offset at (30, 90) and slides to the origin over 0.4 s after a 0.2 s
        // delay.
        hideZcAndQs_Texture.transform.localPosition = new Vector3(30, 90, 0);
        hideZcAndQs_Texture.transform.DOLocalMove(Vector3.zero, 0.4f).SetDelay(0.2f).OnComplete(delegate {
            checkAngeBtState();
            buttonClick_closeAnge();
            });
    }
    /// <summary>
    /// Closes the lid and then the window. overCloseAnge is told right away, the lid returns to y =
    /// 0 over 0.8 s, and then the button is refreshed (hidden, since the flag is now false) and the
    /// window close tweens start after another 0.8 s.
    /// </summary>
    public void buttonClick_closeAnge()
    {
        data.isOpenAnge = false;
        PassTwoService.instance.overCloseAnge();
        playMoveAudio();
        gaiMoveTransform.DOLocalMoveY(0, 0.8f).OnComplete(delegate {
            checkAngeBtState();
            setCloseShow(0.8f);});
    }

    /// <summary>
    /// 检查盖子或者琴弦按钮状态
    /// </summary>
    private void checkAngeBtState()
    {
        // Button truth table: lid open and items not hidden shows it; every other combination
        // hides it.
        if (data.isOpenAnge)
        {
            hideQsAndZcObj.SetActive(!data.isHideZcAndQs);
        }
        else
        {
            hideQsAndZcObj.SetActive(false);
        }
    }
    private void playMoveAudio()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_angeMove, true, 1f);
    }

    private void closeDrag()
    {
        for (int i = 0; i < rollerLockServices.Length; i++)
        {
            rollerLockServices[i].closeDrag();
        }
    }

    protected override void SetPress()
    {
        setCloseShow(0.2f);
    }
    
    private void recordValue()
    {
        data.qinLockValues = curValues;
    }

    /// <summary>
    /// Same close sequence as the pearl hairpin window but with 0.3 s tweens. The background fades
    /// 0.5 to 0 while showObj moves to showObjPos_begin and shrinks, then CloseShow(true) runs.
    /// </summary>
    private void setCloseShow(float _delayTime)
    {
        float alphaValue = 0.5f;
        DOTween.To(() => alphaValue, x => alphaValue = x, 0f, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnUpdate(delegate
        {
            setHeidiAlpha(alphaValue);
        });
        showObj.transform.DOLocalMove(showObjPos_begin, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic);
        showObj.transform.DOScale(Vector3.zero, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnComplete(delegate {


            CloseShow(true);
        });
    }

    private void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }

    /// <summary>
    /// True only when each of the first endValues.Length entries of curValues matches its target.
    /// </summary>
    public bool checkResult()
    {
        for(int i = 0; i < endValues.Length; i++)
        {
            if (curValues[i] != endValues[i])
            {
                return false;
            }
        }
        return true;
    }
}
