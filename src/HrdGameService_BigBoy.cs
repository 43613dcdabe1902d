/*
 * Runs a sliding-block puzzle on a 6 by 6 board, storing each piece's lowest-index cell as the id
 * y*6+x in an array shared with data.qiPosIds_hrd. setQipanPoint rebuilds the occupancy grid from
 * every piece. setMoveArea asks CheckMoveEndPos for the farthest free cell each way along the
 * piece's axis, and setNewPos stores a piece's new cell and rebuilds the grid. A finishing move
 * hands overMiniGame to ZCServices.PlayShow, and overMiniGame marks the game solved, tells the
 * pass service and closes the window after half a second.
 */
using UnityEngine;
using DG.Tweening;

/**
    * 华客多游戏
    * @data 2021-02-09
    * */
public class HrdGameService_BigBoy : ViewWindowService
{

    public HrdModel[] hrdModels;

    public string _init_str;

    int[] curPosIds;

    /// <summary>
    /// Occupancy grid indexed [x, y], holding 1 where any piece covers a cell and 0 elsewhere.
    /// </summary>
    public int[,] qipanPos = new int[6, 6];

    PassFiveData data;

    DG.Tweening.Sequence seq_over;//游戏结束的序列

    public JumpGameDely Jump;


    void InitBt()
    {
        PassFiveService.instance.ZCServices.Init();
        Jump.LivingBreak();
        Jump.Bron();

        if (!data.IsHrdTGBT)
        {
            Jump.PlayShow(() =>
            {
                data.IsHrdTGBT = true;

            });
        }
        else
        {
            if (!data.isGameOver_hrd)
            {
                Jump.PlayShow();
            }
        }
    }
    public void Click_Jump()
    {
        Jump.OverPlayshow();
        data.isGameOver_hrd = true;
       overMiniGame();
    }
    protected override void OpenInit()
    {
        base.OpenInit();
        data = PassFiveService.instance.data;

        InitGame();
        InitBt();
    }

    void InitGame() {


        // A reset parses _init_str as comma-separated cell ids, one per piece in hrdModels order,
        // and saves that array into data; otherwise the saved array is reused. Either way
        // curPosIds and data.qiPosIds_hrd are the same array.
        if (data.isResetGame_hrd)
        {
            data.isResetGame_hrd = false;
            curPosIds = WYDataConversion.stringToIntArr(_init_str,',');
            data.qiPosIds_hrd = curPosIds;
        }
        else {
            curPosIds = data.qiPosIds_hrd;
        }

        for (int i = 0; i < hrdModels.Length; i++)
        {
            hrdModels[i].init(curPosIds[i],this);
        }

        setQipanPoint();
    }
    
    void setQipanPoint() {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                qipanPos[i, j] = 0;
            }
        }
        for (int i = 0; i < hrdModels.Length; i++)
        {
            // Cell id 14 gives x 2 and y 2; a vertical piece of size 2 there marks [2,2] and
            // [2,3].
            int x = hrdModels[i].curPosId % 6;
            int y = hrdModels[i].curPosId / 6;

            if (hrdModels[i].isVertical) {

                for (int j = y; j < (y + hrdModels[i].size); j++) {
                    qipanPos[x, j] = 1;
                }
            }
            else
            {
                for (int j = x; j < (x + hrdModels[i].size); j++)
                {
                    qipanPos[j, y] = 1;
                }
            }

        }
    }

    public void setMoveArea(int _index) {
        int forwardPosId = CheckMoveEndPos(_index,false);
        int nextPosId = CheckMoveEndPos(_index, true);

        hrdModels[_index].setMoveArea(forwardPosId,nextPosId);

    }

    public void setNewPos(int _index, int _endPosId,bool _isGameOver = false) {
        curPosIds[_index] = _endPosId;
        data.qiPosIds_hrd[_index] = curPosIds[_index];
        // The grid must be rebuilt after every move, since the next setMoveArea reads it.
        setQipanPoint();

        if (_isGameOver) {
            PassFiveService.instance.ZCServices.PlayShow(null, overMiniGame);
        }
    }

    void overMiniGame()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, true);
        for (int i = 0; i < hrdModels.Length; i++)
        {
            hrdModels[i].closeRayButton();
        }
        data.isGameOver_hrd = true;
        PassFiveService.instance.overGame_hrd();

        // A previous close sequence is killed so only the newest one runs.
        if (seq_over != null) {
            seq_over.Kill();
        }

        seq_over = DOTween.Sequence();
        seq_over.AppendInterval(0.5f);
        seq_over.AppendCallback(() =>
        {
            CloseShow(true);
        });
    }

    /// <summary>
    /// 检测最终移动到的格子
    /// </summary>
    /// <param name="_isForward">为真时检测朝5方向（nextPosId），否则检测朝0方向（forwardPosId）</param>
    /// <returns></returns>
    int CheckMoveEndPos(int _index,bool _isForward) {

        // Returns -1 when the piece cannot move that way, either because it already touches the
        // board edge or because the first cell past it is occupied.
        int result = -1;




        int posId_x = hrdModels[_index].curPosId % 6;
        int posId_y = hrdModels[_index].curPosId / 6;

        if (hrdModels[_index].isVertical) {

            int tempPoint = -1;


            if (!_isForward)//朝0方向检测
            {
                if (posId_y > 0)
                {

                    // Scans from the row just before the piece toward row 0 and keeps the last
                    // free row seen, so the first occupied cell stops the slide; the piece's own
                    // cells are marked in the grid but never scanned.
                    for (int i = posId_y - 1; i >= 0; i--)
                    {
                        if (qipanPos[posId_x, i] != 0)
                        {
                            break;

                        }
                        else
                        {
                            tempPoint = i;
                        }
                    }

                    if (tempPoint != -1)
                    {
                        result = tempPoint * 6 + posId_x;
                        return result;
                    }
                }
            }
            else//朝5方向检测
            {

                if (posId_y + hrdModels[_index].size - 1 < 5)
                {

                    for (int i = posId_y + hrdModels[_index].size; i < 6; i++)
                    {
                        if (qipanPos[posId_x, i] != 0)
                        {
                            break;

                        }
                        else
                        {
                            // tempPoint is the piece's new first row, the free row reached minus
                            // size plus one: size 2 at row 1 in column 3, with rows 3 and 4 free
                            // and row 5 filled, ends at row 3, id 3*6+3 = 21.
                            tempPoint = i - hrdModels[_index].size + 1;
                        }
                    }

                    if (tempPoint != -1)
                    {
                        result = tempPoint * 6 + posId_x;
                        return result;
                    }
                }
            }


            return result;
        }
        else
        {

            int tempPoint = -1;


            if (!_isForward)//朝0方向检测
            {
                if (posId_x > 0)
                {

                    for (int i = posId_x - 1; i >= 0; i--)
                    {
                        if (qipanPos[i, posId_y] != 0)
                        {
                            break;

                        }
                        else
                        {
                            tempPoint = i;
                        }
                    }

                    if (tempPoint != -1)
                    {
                        result = posId_y * 6 + tempPoint;
                        return result;
                    }
                }
            }
            else//朝5方向检测
            {

                // Same as the vertical case along x: the id keeps y and takes the new first
                // column.
                if (posId_x + hrdModels[_index].size - 1 < 5)
                {

                    for (int i = posId_x + hrdModels[_index].size; i < 6; i++)
                    {
                        if (qipanPos[i, posId_y] != 0)
                        {
                            break;

                        }
                        else
                        {
                            tempPoint = i - hrdModels[_index].size + 1;
                        }
                    }

                    if (tempPoint != -1)
                    {
                        result = posId_y * 6 + tempPoint;
                        return result;
                    }
                }
            }


            return result;
        }
    }

}
