/*
 * Runs the pearl hairpin roller-lock puzzle window, restoring its state from the shared
 * PassTwoData each time it opens. Each roller reports a move through changeValue, which copies the
 * roller's value into curValues and checks all positions against endValues; a full match marks the
 * puzzle solved, locks the rollers and reveals the qinshu icon after the zCService show finishes.
 * Closing fades the dark background and shrinks showObj. The auto-close path, reached from the
 * qinshu view, then starts the big girl view's hint animation.
 */
using DG.Tweening;
using Excel;
using UnityEngine;

public class PearlHairpinGameService : ViewWindowService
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
    /// 琴书拿起来时图标
    /// </summary>
    public GameObject qinshuMoveObj;


    /// <summary>
    /// 使用琴书的按钮
    /// </summary>
    public PropButtonService propQsAndZcBtService;

    /// <summary>
    /// 齿轮
    /// </summary>
    public RollerLockService[] rollerLockServices;

    /// <summary>
    /// Target roller values. Only its first Length entries are compared, so curValues and
    /// rollerLockServices must be at least this long.
    /// </summary>
    public int[] endValues;

    /// <summary>
    /// Points at the same array object as data.pearlHairpinValues after OpenInit, so roller changes
    /// also show up in the saved data.
    /// </summary>
    public int[] curValues;

    private PassTwoData data;
    protected override void OpenInit()
    {
        base.OpenInit();

        data = PassTwoService.instance.data;

        // When solved, the icon is restored at its lowered resting place (y = -200), where the
        // success tween in changeValue leaves it.
        qinshuMoveObj.transform.localPosition = data.isGameOver_pearlHairpin ? new Vector3(0, -200, 0) : new Vector3(0, 0, 0);
        qinshuMoveObj.SetActive(data.isGameOver_pearlHairpin);

        propQsAndZcBtService.init(data.propHadPickupDic[propQsAndZcBtService.propId]);
        curValues = data.pearlHairpinValues;
        
        // Roller i takes saved value i, so the saved array needs one entry per roller.
        for (int i = 0; i < rollerLockServices.Length; i++)
        {
            rollerLockServices[i].init(curValues[i]);
        }

        // A solved lock is reopened frozen so the rollers can no longer be dragged.
        if (data.isGameOver_pearlHairpin)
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
        // Reads the value the roller snapped to; _index must match the roller's position in
        // rollerLockServices.
        curValues[_index] = rollerLockServices[_index].curId;
        if (checkResult())
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, true, 1f);
            data.isGameOver_pearlHairpin = true;
            closeDrag();

            // The qinshu icon is shown and slid down to y = -200 only once the zCService show
            // reports completion, 0.3 s after that callback.
            PassTwoService.instance.zCService.PlayShow(null, delegate {
                qinshuMoveObj.SetActive(data.isGameOver_pearlHairpin);
                qinshuMoveObj.transform.DOLocalMoveY(-200, 0.5f).SetDelay(0.3f).SetEase(Ease.OutCubic);
            }, false);
        }
        // Runs on every move, solved or not, so the latest roller values stay stored.
        recordValue();
    }
    /// <summary>
    /// 拿起琴书
    /// </summary>
    public void pickUpQs()
    {
        // Opening the qinshu view with animation on makes its close button later call
        // closeShow_auto here, which leads on to the hint animation.
        PassTwoService.instance.getQingshuService().OpenShow(null, true, true);
        PassTwoService.instance.getBigGirlViewService().closeZhuchai();
        PassTwoService.instance.setState_Zhuchai();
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
        // Normal close: the close tweens begin after 0.2 s.
        setCloseShow(0.2f);
    }

    public void closeShow_auto()
    {
        // Close path used after the qinshu view; the near-zero delay starts the tweens at once,
        // and _isOver sends showObj to the centre and then calls autoOverAnimation.
        setCloseShow(0.01f, true);
    }
    
    private void recordValue()
    {
        data.pearlHairpinValues = curValues;
    }

    /// <summary>
    /// Alpha is tweened from 0.5 to 0 over 0.5 s through a local variable, and each update pushes
    /// it to the sprite. The move and scale tweens share the same delay. CloseShow(true) runs when
    /// the scale reaches zero.
    /// </summary>
    private void setCloseShow(float _delayTime, bool _isOver = false)
    {
        float alphaValue = 0.5f;
        DOTween.To(() => alphaValue, x => alphaValue = x, 0f, 0.5f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnUpdate(delegate
        {
            setHeidiAlpha(alphaValue);
        });
        if (_isOver)
        {
            //开始移动自动演示动画
            showObj.transform.DOLocalMove(Vector3.zero, 0.5f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnComplete(autoOverAnimation);
        }
        else
        {
            showObj.transform.DOLocalMove(showObjPos_begin, 0.5f).SetDelay(_delayTime).SetEase(Ease.OutCubic);
        }
        showObj.transform.DOScale(Vector3.zero, 0.5f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnComplete(delegate { CloseShow(true); });
    }

    private void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }

    private void autoOverAnimation()
    {
        PassTwoService.instance.getBigGirlViewService().autoOpenTishi();
    }

    /// <summary>
    /// Returns true only if every target entry matches; e.g. endValues {3,1,4} against curValues
    /// {3,1,0} fails at i = 2.
    /// </summary>
    public bool checkResult()
    {
        for (int i = 0; i < endValues.Length; i++)
        {
            if (curValues[i] != endValues[i])
            {
                return false;
            }
        }
        return true;
    }
}
