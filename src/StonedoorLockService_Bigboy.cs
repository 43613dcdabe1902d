/*
 * Roller lock window that loads its roller values from PassFiveData when opened and writes each
 * change back. It is solved only when every roller matches endValues and useSuccessYaoList holds
 * at least four entries. Solving freezes the rollers and animates the window shut.
 */
using DG.Tweening;
using UnityEngine;

public class StonedoorLockService_Bigboy : ViewWindowService
{
    [Header("Private")]
    public GameObject showObj;
    public UISprite heidiSprite;
    public Vector3 showObjPos_begin;

    public RollerLockService[] rollerLockServices;
    public int[] endValues;
    int[] curValues;

    PassFiveData data;

    //初始化显示状态
    protected override void OpenInit()
    {
        base.OpenInit();

        data = PassFiveService.instance.data;

        // An int[] assignment shares the array, so curValues and data.stoneLockValues are the same
        // storage and changes reach the record directly.
        curValues = data.stoneLockValues;

        for (int i = 0; i < rollerLockServices.Length; i++)
        {
            rollerLockServices[i].init(curValues[i]);
        }

        // A solved lock reopens with dragging turned off.
        if (data.isGameOver_stoneLock)
        {
            closeDrag();
        }
        setHeidiAlpha(0.5f);
        showObj.transform.localScale = new Vector3(1, 1, 1);
        showObj.transform.localPosition = new Vector3(0, 0, 0);
    }

    //更新新数值
    public void changeValue(int _index)
    {
        // The roller's value is stored before the check, and recordValue runs whether or not the
        // lock is solved.
        curValues[_index] = rollerLockServices[_index].curId;

        if (checkResult())
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);

            data.isGameOver_stoneLock = true;
            closeDrag();
            setCloseShow(0.2f);
        }

        recordValue();

    }
    //关闭拖动
    void closeDrag()
    {
        int _num = rollerLockServices.Length;
        for (int i = 0; i < _num; i++)
        {
            rollerLockServices[i].closeDrag();
        }
    }

    //点击蒙板， 关闭
    protected override void SetPress()
    {
        setCloseShow(0.2f);
    }

    void recordValue()
    {
        data.stoneLockValues = curValues;
    }

    //表现关闭的一系列表现
    void setCloseShow(float _delayTime)
    {
        float alphaValue = 0.5f;
        DOTween.To(() => alphaValue, x => alphaValue = x, 0, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnUpdate(() =>
        {
            setHeidiAlpha(alphaValue);
        });
        showObj.transform.DOLocalMove(showObjPos_begin, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic);
        showObj.transform.DOScale(Vector3.zero, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnComplete(() =>
         {
             CloseShow(true);
         });
    }

    void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }

    //核对数值是否正确  返回true 正确
    public bool checkResult()
    {
        // Matching values never solve the lock while fewer than 4 entries exist; endValues' length
        // sets how many rollers are compared.
        if (data.useSuccessYaoList.Count < 4)
        {
            return false;
        }
        int _num = endValues.Length;
        for (int i = 0; i < _num; i++)
        {

            if (curValues[i] != endValues[i])
            {
                return false;
            }
        }
        return true;
    }

}
