/*
 * Runs a 3 by 3 sliding-tile puzzle whose progress lives in PassTwoService.instance.data. OpenInit
 * lays the tiles out from saved or freshly shuffled positions, hides tiles whose pieces have not
 * been placed, and sets up the skip button. A click on a tile next to tile 8, which acts as the
 * gap, swaps their positions, and moveEnd checks the result. On a win it plays the completion
 * show, slides the special piece into the centre, closes the window and opens the bookcase drawer.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuipianPuzzleServie : ViewWindowService
{
    /// <summary>
    /// 碎片格距离
    /// </summary>
    public float modelHight = 148f;

    [Header("private")]
    public GameObject showObj;
    public UISprite heidiSprite;
    public PropUseButtonService propUseService_suipian;
    public SuipianModel[] suipianObj;

    [SerializeField]
    private GameObject specialSuipianObj;

    List<SuipianModel> suipianObjList = new List<SuipianModel>();
    List<int> useSuipianList = new List<int>();
    public int[] endValues;
    public int[] closeShowId;
    //数字板 开始动画终止坐标
    public Vector3 showObjPos_begin;
    PassTwoData data;
    Vector3[] spPos;
    int[] curPosId;
    int nullPosId;

    bool isFinishPtGame = false;
    public JumpGameDely jump;
    /// <summary>
    /// 跳过初始化按钮
    /// </summary>
    void initBT()
    {
        jump.LivingBreak();
        jump.Bron();
        // The skip button is first offered only once at least two pieces have been used, and its
        // show callback sets isJumpSuipian; later opens offer it again until the puzzle is solved.
        if (!data.isJumpSuipian)
        {
            if (data.useSuipianList.Count >= 2)
            {
                jump.PlayShow(() => { data.isJumpSuipian = true; });
            }
        }
        else
        {
            if (!data.isGameOver_suipian) jump.PlayShow();
        }
    }
    /// <summary>
    /// 点击跳过游戏按钮
    /// </summary>
    public void Click_jump()
    {
        jump.OverPlayshow();
        setState_suipianBt(false);
        // Copies the solved order into curPosId and places every tile there, so moveEnd takes the
        // winning path, because checkResult then compares equal arrays.
        for (int i = 0; i < curPosId.Length; i++)
        {
            curPosId[i] = endValues[i];
        }
        for (int i = 0; i < suipianObjList.Count; i++)
        {
            suipianObjList[i].posId = curPosId[i];
            suipianObjList[i].transform.localPosition = spPos[curPosId[i]];
        }
        moveEnd();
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
        useSuipianList = data.useSuipianList;
        isFinishPtGame = data.isGameOver_suipian;

        setHeidiAlpha(0.5f);

        setSpecialSuipianPos();

        propUseService_suipian.init(useSuipianList.Count);

        suipianObjList.Clear();
        // A new game draws arrangements until CheckRenew accepts one and stores that same array in
        // data, so later swaps in curPosId also change data.suipianPosIDValues.
        if (data.isNewGame_suipian)
        {
            while (true)
            {
                curPosId = RandomSequence.GetRandomSequence(9, 9, true);
                if (CheckRenew(curPosId)) break;
            }
            isFinishPtGame = false;
            data.isGameOver_suipian = isFinishPtGame;
            data.suipianPosIDValues = curPosId;
            data.isNewGame_suipian = false;
        }
        else
        {
            curPosId = data.suipianPosIDValues;
        }

        spPos = new Vector3[suipianObj.Length];
        for (int i = 0; i < spPos.Length; i++)
        {
            // Grid slot i sits at column i % 3 and row i / 3, centred on slot 4: with the default
            // spacing slot 0 is (-148, 148), slot 4 is (0, 0) and slot 8 is (148, -148).
            spPos[i] = new Vector3((i % 3 - 1) * modelHight, (1 - i / 3) * modelHight, 0);
        }
        for (int i = 0; i < curPosId.Length; i++)
        {
            suipianObjList.Add(suipianObj[i]);
            suipianObjList[i].init(curPosId[i], isFinishPtGame, this);
            suipianObjList[i].transform.localPosition = spPos[suipianObjList[i].posId];
        }
        // Tiles listed in closeShowId stay hidden until their id is in useSuipianList.
        for (int i = 0; i < closeShowId.Length; i++)
        {
            if (!useSuipianList.Contains(closeShowId[i]))
            {
                suipianObjList[closeShowId[i]].closeShow();
            }
        }


        // Undoes the shrink and move that setCloseShow applied on the last close.
        showObj.transform.localScale = new Vector3(1, 1, 1);

        showObj.transform.localPosition = new Vector3(0f, 0f, 0);
    }

    public void finishEvent_failureUseSuipian()
    {

    }

    public void finishEvent_successUseSuipian()
    {
        // Prop 207 reveals tile 6; any other successful prop reveals tile 7. initBT runs again so
        // the skip button can appear once two pieces are in.
        if (propUseService_suipian.curUsePropId == 207)
        {
            useSuipianList.Add(6);
            addShowSuipian(6);
        }
        else
        {
            useSuipianList.Add(7);
            addShowSuipian(7);
        }
        data.useSuipianList = useSuipianList;
        initBT();
    }
    public void addShowSuipian(int _suipianId)
    {
        suipianObjList[_suipianId].openShow();
    }

    public void changeValue(int _suipianId)
    {
        // Buttons are disabled for the move and re-enabled either in the else branch below or in
        // moveEnd.
        setState_suipianBt(false);
        // A distance of at most one spacing means the tile is directly beside tile 8; a diagonal
        // neighbour is about 209 units away and is refused.
        if (Vector3.Distance(suipianObjList[_suipianId].transform.localPosition, suipianObjList[8].transform.localPosition) <= modelHight)
        {
            {
                // Swaps the slot ids of the clicked tile and tile 8 through nullPosId, then copies
                // both into curPosId.
                nullPosId = suipianObjList[_suipianId].posId;

                suipianObjList[_suipianId].posId = suipianObjList[8].posId;
                suipianObjList[8].posId = nullPosId;

                curPosId[_suipianId] = suipianObjList[_suipianId].posId;
                curPosId[8] = suipianObjList[8].posId;


                suipianObjList[8].transform.localPosition = spPos[curPosId[8]];
                suipianObjList[_suipianId].transform.localPosition = spPos[curPosId[_suipianId]];
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_mukuaiMove);
                suipianObjList[8].transform.DOLocalMove(spPos[curPosId[8]], 0.1f).SetEase(Ease.InCubic);
                suipianObjList[_suipianId].transform.DOLocalMove(spPos[curPosId[_suipianId]], 0.1f).SetEase(Ease.InCubic).OnComplete(moveEnd);
            }
        }
        else
        {
            setState_suipianBt(true);
        }
    }


    void moveEnd()
    {
        // The result is written to data on both paths, so a failed check also clears
        // isGameOver_suipian.
        if (checkResult())
        {
            isFinishPtGame = true;
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
            PassTwoService.instance.zCService.PlayShow(null, () =>
            {

                StartCoroutine(openBookcaseDrawer1());
            });

        }
        else
        {
            setState_suipianBt(true);
            isFinishPtGame = false;
        }
        data.isGameOver_suipian = isFinishPtGame;
    }

    void setState_suipianBt(bool isOpen)
    {
        if (isOpen)
        {

            for (int i = 0; i < suipianObjList.Count; i++)
            {
                suipianObjList[i].openButton();
            }
        }
        else
        {

            for (int i = 0; i < suipianObjList.Count; i++)
            {
                suipianObjList[i].closeButton();
            }
        }
    }

    /// <summary>
    /// 设置打开碎片框的位置
    /// </summary>
    void setSpecialSuipianPos()
    {
        if (data.isGameOver_suipian)
        {
            specialSuipianObj.transform.localPosition = Vector3.zero;
        }
        else
        {
            // Unsolved, the special piece waits at slot 8's position, (148, -148); once solved it
            // sits at the centre.
            specialSuipianObj.transform.localPosition = new Vector3(148f, -148f, 0);
        }
    }

    IEnumerator openBookcaseDrawer1()
    {
        // Timing: the piece slides for 1 second, the window starts closing 1.4 seconds in, and the
        // drawer opens 0.8 seconds after that.
        specialSuipianObj.transform.DOLocalMove(Vector3.zero, 1f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(1.4f);
        SetPress();
        yield return new WaitForSeconds(0.8f);
        PassTwoService.instance.getBookcaseService().autoOpenGuizi1();
    }

    /// <summary>
    /// 检查 摆乱能否正确的方法
    /// </summary>
    bool CheckRenew(int[] tmpArr)
    {
        // Adds the number of out-of-order pairs to the row plus column of tile 8's slot and
        // accepts an even total. Example: the ordered arrangement 0 to 8 has no inversions, and
        // tile 8 at slot 8 adds 2 + 2, giving 4, which is accepted.
        int count = 0;
        for (int i = 0; i < tmpArr.Length - 1; i++)
        {
            for (int j = i + 1; j < tmpArr.Length; j++)
            {
                if (tmpArr[i] > tmpArr[j])
                {
                    count++;
                }
            }
        }
        count = count + tmpArr[8] % 3 + tmpArr[8] / 3;
        if (count % 2 == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    bool checkResult()
    {
        // Solved only when every tile's slot equals its entry in endValues.
        for (int i = 0; i < curPosId.Length; i++)
        {
            if (curPosId[i] != endValues[i])
            {
                return false;
            }
        }

        return true;
    }

    public override void ButtonClick_Close()
    {
        base.ButtonClick_Close();
    }

    protected override void SetPress()
    {
        setCloseShow(0.2f);
    }
    void setCloseShow(float _delayTime)
    {
        // Fades the backdrop from 0.5 to 0 while the panel moves to showObjPos_begin and shrinks
        // to zero, all over 0.5 seconds after the delay; CloseShow(true) runs when the shrink
        // ends.
        float alphaValue = 0.5f;
        DOTween.To(() => alphaValue, (x) => alphaValue = x, 0f, 0.5f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnUpdate(() =>
         {
             setHeidiAlpha(alphaValue);
         });
        showObj.transform.DOLocalMove(showObjPos_begin, 0.5f).SetDelay(_delayTime).SetEase(Ease.OutCubic);
        showObj.transform.DOScale(Vector3.zero, 0.5f).SetDelay(_delayTime).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            CloseShow(true);
        });
    }

    void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }
}
