/*
 * One piece of a sliding-block grid, whose cells are numbered row by row with six per row, each
 * everyGeiWidth units apart. On press the piece asks the game service to set its movement range,
 * which is given through setMoveArea as the cells it may reach at the low and high end. While
 * dragging, it follows the finger along its single axis, clamped to that range. On release it
 * snaps to the far limit if the drag exceeded half a cell, or otherwise back to its own cell, and
 * reports the resulting cell to the service.
 */
using UnityEngine;
using DG.Tweening;


public class HrdModel : RayButtonService
{
    public PolygonCollider2D polygonCollider2D;
    public string nameStr;//区分牌
    public GameObject moveObj;//移动游戏物体
    public int index;//自身的索引
    public bool isVertical;//tag方向

    public int curPosId;//当前的id
    public int size = 2;//几个格子高，默认为两个格子
    public float everyGeiWidth = 70;//每一个格子多少距离

    private HrdGameService_BigBoy hrdGameService;
    private Vector3 dragBeginV;//开始点击的点,世界坐标系
    private Vector3 dragMoveV;//移动到哪一个位置,世界坐标系
    private Vector3 dragEndV;//手指抬起时的位置，世界坐标系

    //假设只有上下左右四个区域，minPos为底边的占位机关，maxPos为顶边占位机关
    private Vector3 minPos;
    private Vector3 maxPos;

    private Vector3 curPos;//当前的位置

    private int maxPosId;//假想的占位区域
    private int minPosId;

    /// <summary>
    /// Places the piece at its cell without animation and enables input. This must run before any
    /// drag, because the service reference is set here.
    /// </summary>
    public void init(int _posId, HrdGameService_BigBoy _hrdGameService)
    {
        curPosId = _posId;
        hrdGameService = _hrdGameService;
        curPos = getPos(curPosId);
        moveObj.transform.localPosition = curPos;
        openRayButton();
    }

    public override void closeRayButton()
    {
        base.closeRayButton();
        polygonCollider2D.enabled = false;
    }

    public override void openRayButton()
    {
        base.openRayButton();
        polygonCollider2D.enabled = true;
    }

    /// <summary>
    /// Each drag handler acts only when the ray hit an object whose name contains nameStr.
    /// </summary>
    protected override void pressBeginEvent()
    {
        base.pressBeginEvent();
        if(buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            dragBeginV = touchPosition;
            hrdGameService.setMoveArea(index);
        }
    }

    protected override void pressDownEvent()
    {
        base.pressDownEvent();
        if(buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            dragMoveV = touchPosition;
            if (isVertical)
            {
                followMove(dragMoveV.y - dragBeginV.y);
            }
            else
            {
                followMove(dragMoveV.x - dragBeginV.x);
            }
        }
    }

    protected override void releaseEvent()
    {
        base.releaseEvent();
        if(buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            dragEndV = touchPosition;
            if (isVertical)
            {
                // With a 70-unit cell the threshold is 35, so a 40-unit upward drag moves to
                // maxPosId and a 20-unit drag returns to curPosId. The jump always goes to the
                // range limit, not just one cell.
                if (Mathf.Abs(dragEndV.y - dragBeginV.y) > everyGeiWidth / 2)
                {
                    if (dragEndV.y > dragBeginV.y)
                    {
                        move(maxPosId);
                    }
                    else
                    {
                        move(minPosId);
                    }
                }
                else
                {
                    move(curPosId);
                }
            }
            else
            {
                if (Mathf.Abs(dragEndV.x - dragBeginV.x) > everyGeiWidth / 2)
                {
                    if (dragEndV.x > dragBeginV.x)
                    {
                        move(maxPosId);
                    }
                    else
                    {
                        move(minPosId);
                    }
                }
                else
                {
                    move(curPosId);
                }
            }
        }
    }

    //设置移动区域
    public void setMoveArea(int _minPosId,int _maxPosId)
    {
        // A value of -1 means there is no room on that side, so the bound collapses onto the
        // current cell and followMove cannot pass it.
        if(_minPosId == -1)
        {
            minPosId = curPosId;
        }
        else
        {
            minPosId = _minPosId;
        }

        if (_maxPosId == -1)
        {
            maxPosId = curPosId;
        }
        else
        {
            maxPosId = _maxPosId;
        }
        minPos = getPos(minPosId);
        maxPos = getPos(maxPosId);
    }


    //跟随移动 过程中
    //_value是差值
    private void followMove(float _value)
    {
        // Positions are offsets from curPos, the cell where the drag started. Past a bound, the
        // whole bound position is used.
        if (isVertical)
        {
            if ((curPos.y + _value) <= minPos.y)
            {
                moveObj.transform.localPosition = minPos;
            }
            else if ((curPos.y + _value) >= maxPos.y)
            {
                moveObj.transform.localPosition = maxPos;
            }
            else
            {
                moveObj.transform.localPosition = new Vector3(curPos.x,curPos.y + _value, 0);
            }
        }
        else
        {
            if ((curPos.x + _value) <= minPos.x)
            {
                moveObj.transform.localPosition = minPos;
            }
            else if ((curPos.x + _value) >= maxPos.x)
            {
                moveObj.transform.localPosition = maxPos;
            }
            else
            {
                moveObj.transform.localPosition = new Vector3(curPos.x + _value, curPos.y, 0);
            }
        }
    }



    public void move(int _endPosId)
    {
        // curPosId and curPos are both updated before the tween starts, so the next drag measures
        // from the new cell even if the 0.1 s move is unfinished.
        curPosId = _endPosId;
        Vector3 _endPos = getPos(_endPosId);
        //如果是大少爷且为大少爷的终点位置，y轴再往下移动140
        if(index == 9 && _endPosId == 3)
        {
            _endPos = new Vector3(_endPos.x, _endPos.y - 140, 0);
            hrdGameService.setNewPos(index, curPosId,true);
        }
        else
        {
            hrdGameService.setNewPos(index, curPosId, false);
        }
        curPos = _endPos;
        moveObj.transform.DOLocalMove(_endPos, 0.1f).OnComplete(()=> 
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_mukuaiMove);
        });
    }

    /// <summary>
    /// Example: cell 14 gives column 14 % 6 = 2 and row 14 / 6 = 2, so its position is (140, 140)
    /// with 70-unit cells.
    /// </summary>
    private Vector3 getPos(int _posId)
    {
        return new Vector3((_posId % 6) * everyGeiWidth, (_posId / 6) * everyGeiWidth,0);
    }

}
