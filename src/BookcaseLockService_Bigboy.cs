/*
 * Runs a rolling-digit lock whose digits live in data.bookcaseLockValues, which curValues shares
 * as the same array. Each roller change stores its digit and calls checkResult. A match with
 * endValues, with data.hkPosBi equal to 0.614f, marks the lock solved, freezes the rollers,
 * animates the panel shut and has the bookcase open its drawer.
 */
using UnityEngine;
using DG.Tweening;

/**
 * 书柜锁
 * @data 2021-02-09
 */

public class BookcaseLockService_Bigboy : ViewWindowService
{
    [Header("Private")]



    public GameObject showObj;
    public UISprite heidiSprite;

    public Vector3 showObjPos_begin;
    public RollerLockService[] rollerLockServices;//转格服务

    public int[] endValues;//最终数值

    int[] curValues;//当前转格数值   
    PassFiveData data;

    public JumpGameDely jump;
    void InitJump()
    {
        jump.LivingBreak();
        jump.Bron();

        if (!data.IsMmsTGBT)
        {
            jump.PlayShow(() =>
            {
                data.IsMmsTGBT = true;
              
            });
        }
        else
        {

            if (!data.isGameOver_bookcaseLock)
            {
                jump.PlayShow();
            }
        }


    }
    public void Click_Jump()
    {
        jump.OverPlayshow();
        data.isGameOver_bookcaseLock = true;
        GameOver_Dothings();
    }
    protected override void OpenInit()
    {
        base.OpenInit();

        data = PassFiveService.instance.data;

        curValues = data.bookcaseLockValues;

        for (int i = 0; i < rollerLockServices.Length; i++)
        {   
            rollerLockServices[i].init(curValues[i]);
            rollerLockServices[i].suo_WrapContent.transform.GetChild(data.bookcaseLockValues[i]).gameObject.SetActive(true);
            // Compares the item's world y divided by itemSize with the saved digit, e.g. digit 3
            // with itemSize 100 expects a y of 300 or -300; on a difference the item is moved to
            // the negated panel offset.
            if(Mathf.Abs(rollerLockServices[i].suo_WrapContent.transform.GetChild(data.bookcaseLockValues[i]).transform.position.y/rollerLockServices[i].suo_WrapContent.itemSize) != Mathf.Abs(data.bookcaseLockValues[i]))
            {
                rollerLockServices[i].suo_WrapContent.transform.GetChild(data.bookcaseLockValues[i]).transform.localPosition = -rollerLockServices[i].scrollViewPanel_suo.transform.localPosition;
            }
        }

        if (data.isGameOver_bookcaseLock)
        {
            closeDrag();
        }

        setHeidiAlpha(0.5f);

        showObj.transform.localScale = new Vector3(1, 1, 1);
        showObj.transform.localPosition = new Vector3(0, 0, 0);


        // Checking on open lets a saved state that already matches complete the lock without any
        // roller move.
        if (checkResult())
        {
            GameOver_Dothings();
        }
        InitJump();
    }

    public void changeValue(int _index) {

        curValues[_index] = rollerLockServices[_index].curId;

        if (checkResult())
        {
            GameOver_Dothings();
        }

        recordValue();
        
    }

    void closeDrag() {
        for (int i = 0; i < rollerLockServices.Length; i++)
        {
            rollerLockServices[i].closeDrag();
        }
    }

    protected override void SetPress() {
        setCloseShow(0.2f);
    }
    void recordValue()
    {
        // curValues was taken from data.bookcaseLockValues, so this assigns the same array back;
        // the edits from changeValue are already held there.
        data.bookcaseLockValues = curValues;
    }

    void setCloseShow(float _delayTime) {
        float alphaValue = 0.5f;
        // Tweens a local float from 0.5 to 0 over 0.3 s and copies it into the backdrop alpha on
        // each update, while the panel shrinks toward showObjPos_begin; CloseShow runs only when
        // the scale tween ends.
        DOTween.To(() => alphaValue, x => alphaValue = x, 0, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnUpdate(()=> {
            setHeidiAlpha(alphaValue);
        });
        showObj.transform.DOLocalMove(showObjPos_begin, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic);
        showObj.transform.DOScale(Vector3.zero, 0.3f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnComplete(()=> {

            CloseShow(true);
        });
    }
    void setHeidiAlpha(float _value) {

        heidiSprite.alpha = _value;
    }

    public bool checkResult() {


        // Exact float comparison: any other hkPosBi value keeps the lock unsolved.
        if (data.hkPosBi != 0.614f)
        {
            return false ;
        }



        // Only the first endValues.Length digits are compared, so curValues must be at least that
        // long.
        for (int i = 0; i < endValues.Length; i++)
        {
            if (curValues[i] != endValues[i])
            {
                return false;
            }
        }

        return true;
    }

    void GameOver_Dothings() {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openLock, true);

        data.isGameOver_bookcaseLock = true;
        closeDrag();
        setCloseShow(0.2f);

        PassFiveService.instance.bookcaseService.autoOpenGuizi();

        Debug.Log("转格游戏结束了！");
    }
}
