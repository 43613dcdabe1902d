/*
 * Runs a 6×6 placement puzzle in which no two pieces may share a row, a column or either diagonal.
 * OpenInit takes the saved piece-to-cell dictionary from PassThreeData, seeding two random pieces
 * when it is empty. It then rebuilds the qipanPos occupancy grid and parents each placed piece
 * model under its cell model. A cell click either places a new piece through the prop button
 * (while fewer than six are placed) or moves the chosen piece. After each change, CheckShangshuo
 * rebuilds the list of conflicting pieces, and those pieces blink. With no conflicts and six
 * pieces, the window closes once a finish sequence runs.
 */
using DG.Tweening;
using System.Collections.Generic; 
using UnityEngine;
using UnityEngine.UI;
 

/// <summary>
/// 调麻将游戏服务
/// </summary>
public class TiaoMaqiGameService : ViewWindowService
{

    [Header("private")]
    public int index;

    public GameObject showObj;
    public UISprite heidiSprite;
    public MaqiModel[] maqiModels;
    public MaqiGeziModel[] maqiGeziModels;
    public PropUseButtonService propQzUseBtService;


  

    /// <summary>
    /// (棋子、位置更改记录) 的字典
    /// </summary>
    private Dictionary<int, int> useMaqiziDic = new Dictionary<int, int>();
    //棋子使用列表
    private List<int> useMaqiQzList = new List<int>();
    //闪烁麻将id列表
    private List<int> shanshuoPosList = new List<int>();

    /// <summary>
    /// 棋盘(6*6)
    /// </summary>
    private int[,] qipanPos = new int[6, 6];

    //结束值
    [SerializeField]
    int[] endValues;

    private PassThreeData data;

    private int curChoseQiziId;
    private int curChoseGeziId;

    private Sequence seq_over;


    public ItemsAni _btn_Jumpgame;

    protected override void OpenInit()
    {
        base.OpenInit();
        data = PassThreeService.instance.data;
        useMaqiziDic = data.useTmqQzDic;
        // Shares the saved dictionary object, so changes are written into PassThreeData directly.
        curChoseQiziId = -1;
        showObj.transform.localScale = new Vector3(1, 1, 1);
        setHeidiAlpha(0.5f);

        for (int i = 0; i < maqiGeziModels.Length; i++)
        {
            maqiGeziModels[i].Init(i, this);
        }


        // The grid is cleared before pieces are re-marked, and pieces are seeded before they are
        // shown.
        resetQipanNull();
        setPos_morenQizi();
        setState_qizi();
        recodeValue();
        setStateForIsSkip();
        // Pieces already in conflict start blinking as soon as the window opens.
        if (!CheckShangshuo()) playShanshuo();
        _btn_Jumpgame.Bron();
        _btn_Jumpgame.LivingBreak();
        // The jump button is rebuilt and given the saved _JumpBtn_TMQ flag.
        _btn_Jumpgame.BreakGet(data._JumpBtn_TMQ, () => { _btn_Jumpgame.PlayShow(); });
    }


    void JumpBool()
    {

        _btn_Jumpgame.Bron();
        _btn_Jumpgame.LivingBreak();
        if (!data._JumpBtn_TMQ)
        {
            // The first time the jump button is shown, the _JumpBtn_TMQ flag is saved.
            _btn_Jumpgame.PlayShow(() => { data._JumpBtn_TMQ = true; });
        }


    }


    private void resetQipanNull()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                qipanPos[i, j] = 0;
            }
        }

    }

    private void setPos_morenQizi()
    {
        if (useMaqiziDic.Count == 0)
        {
            for (int i = 0; i < 2; i++)
            {
                // With an int range the upper bound is excluded: piece 0 lands in cells 0–17 (rows
                // y 0–2) and piece 1 in cells 18–35.
                int _mapPos = Random.Range(i * 18, (i + 1) * 18);
                useMaqiziDic.Add(i, _mapPos);
            }
        }
    }

    private void setState_qizi()
    {
        useMaqiQzList.Clear();
        for (int i = 0; i < maqiModels.Length; i++)
        {
            // Every model is initialised, but only pieces in the dictionary are marked, parented
            // and shown.
            maqiModels[i].init(this);

            if (useMaqiziDic.ContainsKey(i))
            {
                useMaqiQzList.Add(i);
                int pos = useMaqiziDic[i];
                int gezi_x = pos % 6;
                int gezi_y = pos / 6;
                qipanPos[gezi_x, gezi_y] = 1;

                setMaqiParentTransform(i);

                maqiModels[i].show();
            }
        }
    }

    public void finishEvent_failureUseQizi()
    {
        // When the prop fails to place a new piece, the chosen piece is moved to the clicked cell
        // instead.
        changeQiziPos();
    }

    public void finishEvent_successUseQizi()
    {
        // A new piece takes the id equal to the current count; e.g. with pieces 0 and 1 placed,
        // the next is 2.
        int _curIndex = useMaqiQzList.Count;
        useMaqiQzList.Add(_curIndex);
        useMaqiziDic.Add(_curIndex, curChoseGeziId);
        int gezi_x = curChoseGeziId % 6;
        int gezi_y = curChoseGeziId / 6;
        qipanPos[gezi_x, gezi_y] = 1;

        setMaqiParentTransform(_curIndex);

        maqiModels[_curIndex].show();

        recodeValue();
        setStateForIsSkip();
    }

    private void setStateForIsSkip()
    {

        // With no conflicts the result is worked out. Otherwise, once six pieces are placed on an
        // unfinished game, the jump button is offered.
        if (CheckShangshuo())
        {
            workoutResult();
        }
        else
        {
            if (useMaqiQzList.Count == 6)
            {
                if (!data.isGameOver_Yigijiemis[index])
                {
                    JumpBool();
                }
            }
        }
    }

    /// <summary>
    /// 跳过小游戏
    /// </summary>
    private void SkipMiniGame()
    {
        // Clears the grid and moves pieces 0–5 onto the endValues cells, so endValues needs at
        // least six entries. workoutResult then finishes the game when it finds no conflicts.
        resetQipanNull();
        for (int i = 0; i < 6; i++)
        {
            useMaqiziDic[i] = endValues[i];

            qipanPos[endValues[i] % 6, endValues[i] / 6] = 1;


            setMaqiParentTransform(i);
        }
        recodeValue();
        workoutResult();
    }



    //被持有
    public void setChoseQizi(int _id, bool _isChose)
    {
        // A different previously chosen piece is unchosen first. Passing false clears the choice
        // to -1.
        if (curChoseQiziId != -1 && curChoseQiziId != _id)
        {

            maqiModels[curChoseQiziId].UnChose();

        }
        curChoseQiziId = _isChose ? _id : -1;


    }

    //被持有
    public void setChoseGezi(int _posId)
    {
        curChoseGeziId = _posId;
        // Once six pieces are placed, a cell click moves the chosen piece. Before that, it starts
        // the prop use, whose finishEvent callbacks continue the flow.
        if (useMaqiQzList.Count >= 6)
        {
            changeQiziPos();
        }
        else
        {
            propQzUseBtService.buttonClick_use();
        }
    }



    private void changeQiziPos()
    {


        // Does nothing unless a piece is chosen. The old cell is freed before the new cell is
        // marked.
        if (curChoseQiziId == -1) return;
        if (useMaqiziDic.ContainsKey(curChoseQiziId))
        {
            int oldPos = useMaqiziDic[curChoseQiziId];
            qipanPos[oldPos % 6, oldPos / 6] = 0;

            useMaqiziDic[curChoseQiziId] = curChoseGeziId;
        }
        else
        {
            useMaqiziDic.Add(curChoseQiziId, curChoseGeziId);
            useMaqiQzList.Add(curChoseQiziId);
        }

        qipanPos[curChoseGeziId % 6, curChoseGeziId / 6] = 1;

        setMaqiParentTransform(curChoseQiziId);

        recodeValue();
        workoutResult();


    }

    private void workoutResult()
    {
        if (CheckShangshuo())
        {
            // With no conflicts all blinking stops, but the game finishes only with six pieces
            // placed.
            for (int i = 0; i < useMaqiQzList.Count; i++)
            {
                maqiModels[useMaqiQzList[i]].StopShanshuo();

            }
            if (useMaqiQzList.Count == 6)
            {

                // overMiniGame runs from the callback passed to _zc.PlayShow.
                PassThreeService.instance._zc.PlayShow(() => overMiniGame());

            }
        }
        else
        {
            playShanshuo();
        }
    }

    private void playShanshuo()
    {
        // Uses shanshuoPosList as filled by the last CheckShangshuo call.
        for (int i = 0; i < useMaqiQzList.Count; i++)
        {
            if (shanshuoPosList.Contains(useMaqiQzList[i]))
            {
                maqiModels[useMaqiQzList[i]].PlayShanshuo();
            }
            else
            {
                maqiModels[useMaqiQzList[i]].StopShanshuo();
            }
        }
    }

    private void overMiniGame()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);

        for (int i = 0; i < maqiModels.Length; i++)
        {
            maqiModels[i].CloseButton();
        }

        for (int i = 0; i < maqiGeziModels.Length; i++)
        {
            maqiGeziModels[i].CloseButton();
        }

        ReduceSkipAction();
        PassThreeService.instance.finishiYiguiJiemi(index);


        // Any earlier close sequence is killed; the window closes after 0.8 s.
        if (seq_over != null) seq_over.Kill();
        seq_over = DOTween.Sequence();
        seq_over.AppendInterval(0.8f);
        seq_over.AppendCallback(() =>
        {
            CloseShow(true);
        });
    }

    private void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }

    private void setMaqiParentTransform(int _curMaqiId)
    {

        // Cell models are indexed by cell id. A zero local position centres the piece on its cell.
        maqiModels[_curMaqiId].transform.parent = maqiGeziModels[useMaqiziDic[_curMaqiId]].transform;
        maqiModels[_curMaqiId].transform.localPosition = Vector3.zero;
        maqiModels[_curMaqiId].UnChose();
    }


    private void recodeValue()
    {
        data.useTmqQzDic = useMaqiziDic;
    }



    private bool CheckResult()
    {
        // True only when every cell listed in endValues is occupied.
        for (int i = 0; i < endValues.Length; i++)
        {
            int pos = endValues[i];
            int posX = pos % 6;
            int posY = pos / 6;
            if (qipanPos[posX, posY] == 0)
            {

                return false;
            }

        }

        return true;
    }

    /// <summary>
    /// 检测是否互不影响吗
    /// </summary>
    private bool CheckShangshuo()
    {
        // For each placed piece, scans its column, its row and both diagonals for another occupied
        // cell and records the piece once if one is found. Returns true when no piece is recorded,
        // and in that case also finishes the jump button.
        shanshuoPosList.Clear();
        for (int i = 0; i < useMaqiQzList.Count; i++)
        {
            int curId = useMaqiQzList[i];
            int pos = useMaqiziDic[curId];
            int x = pos % 6;
            int y = pos / 6;

            int qzAddX, qzReducedY, qzLeftDownY, qzRightDownX, qzShowTime;

            //横棋子检测
            for (int j = 0; j < 6; j++)
            {
                if (j != y)
                {
                    if (qipanPos[x, j] == 1)
                    {
                        if (!shanshuoPosList.Contains(curId))
                        {
                            shanshuoPosList.Add(curId);
                        }
                    }
                }
            }


            //竖棋子检测
            for (int j = 0; j < 6; j++)
            {
                if (j != x)
                {
                    if (qipanPos[j, y] == 1)
                    {
                        if (!shanshuoPosList.Contains(curId))
                        {
                            shanshuoPosList.Add(curId);

                        }
                    }
                }
            }

            //左到右下检测
            {

                // Walks the x+y diagonal from its smallest-x end. Example: x 4, y 3 gives sum 7 ≥
                // 5, so the walk starts at (2,5) and visits (3,4), (4,3) and (5,2). Along a
                // diagonal x is unique, so skipping x skips the piece's own cell.
                if (x < 5 - y)//靠近左边墙壁
                {
                    qzAddX = 0;
                    qzReducedY = y + x;
                    qzShowTime = x + y;
                }
                else//靠近右边墙壁
                {
                    qzAddX = x - (5 - y);
                    qzReducedY = 5;
                    qzShowTime = 5;
                }

                while (qzAddX <= qzShowTime)
                {
                    if (qzAddX != x)
                    {

                        if (qipanPos[qzAddX, qzReducedY] == 1)
                        {
                            if (!shanshuoPosList.Contains(curId))
                            {
                                shanshuoPosList.Add(curId);

                            }
                        }
                    }
                    qzAddX++;
                    qzReducedY--;
                }
            }

            //左到右上检测
            {

                // Walks the x−y diagonal from its smallest-x end. Example: x 1, y 3 starts at
                // (0,2) and runs to x 1+(5−3)=3, visiting (1,3), (2,4) and (3,5).
                if (x < y)//靠近上边墙壁
                {
                    qzAddX = 0;
                    qzLeftDownY = y - x;
                    qzShowTime = x + (5 - y);
                }
                else //靠近下边墙壁
                {
                    qzAddX = x - y;
                    qzShowTime = 5;
                    qzLeftDownY = 0;
                }
                while (qzAddX <= qzShowTime)
                {
                    if (qzAddX != x)
                    {

                        if (qipanPos[qzAddX, qzLeftDownY] == 1)
                        {
                            if (!shanshuoPosList.Contains(curId))
                            {
                                shanshuoPosList.Add(curId);

                            }
                        }
                    }
                    qzAddX++;
                    qzLeftDownY++;
                }
            }
        }

        if (shanshuoPosList.Count > 0) { return false; }
        else
        {
            _btn_Jumpgame.OverPlayshow();
            return true; 
        }

    }

    protected override void SetPress()
    {
        base.SetPress();
        ReduceSkipAction();
    }



    private void AddSkipAction()
    {
    }

    private void ReduceSkipAction()
    {
    }

    public void Btn_JumpGame()
    {
        // The jump button's handler skips straight to the end layout.
        SkipMiniGame();
    }

}
