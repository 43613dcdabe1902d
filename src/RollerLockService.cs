/*
 * Turns an NGUI scroll view into a snapping roller that holds an integer value from 0 to itemCount
 * - 1. init sets the value, moves the panel there and hooks the drag start and finish callbacks.
 * When a drag ends, momentumMoveStop works out the new value from the panel offset and drag
 * distance, snaps the panel to it and invokes overEvent. closeDrag and openDrag switch dragging by
 * disabling or enabling the scroll view.
 */
using UnityEngine;
using UnityEngine.Events;

public class RollerLockService : MonoBehaviour
{

    [HideInInspector]
    public int curId;
    public int itemCount = 10;

    public enum RollerStyle
    {
        MovingDirection, //移动方向
        MostAreas,       //哪头移动的面积多
    }

    [SerializeField]
    public int index;
    bool isMoveUp = true;
    bool isMoveRight = true;
    /// <summary>
    /// MovingDirection always rounds a partial step in the drag direction. MostAreas does that only
    /// for drags of one item or less, and otherwise rounds by how far into the last item the drag
    /// went.
    /// </summary>
    public RollerStyle rollerStyle = RollerStyle.MostAreas;     //滚动风格

    [SerializeField]
    private bool isVertical = true;    //是否垂直滚动
    public UnityEngine.Events.UnityEvent overEvent = new UnityEngine.Events.UnityEvent();
    
    public UIPanel scrollViewPanel_suo;             //子物体
    public UIScrollView suo_scrollView;               //锁列表 scrollView
    public UIWrapContent suo_WrapContent;             //锁列表的 WrapContent  用锁滚动的item的高度


    public Vector3 initPos;                          //初始化的位置
    private Vector3 beginMovePos;                    //开始移动的初始位置
    private Vector3 endMovePos;                      //结束移动之后的位置
    private Vector3 targetPos;                       //设置的目标位置

    private float suoItemHigh;          //每个item长度
    private float offsetValue;          //滚轮间隔


    public void init(int _curId)
    {
        // The item size comes from the wrap content, and all offsets are converted to values by
        // dividing by it.
        suoItemHigh = suo_WrapContent.itemSize;
        curId = _curId;
        setLocalPos();

        //注册滚动("语法糖")   滚动条停止和开始拖动注册的回调
        suo_scrollView.onDragStarted = momentumMoveStart;
        suo_scrollView.onDragFinished = momentumMoveStop;
        suo_WrapContent.ResetChildPositions();
        openDrag();
    }

    public void momentumMoveStart()
    {
        // Recorded so momentumMoveStop can measure the drag direction and distance.
        beginMovePos = scrollViewPanel_suo.transform.localPosition;
    }

    public void momentumMoveStop()
    {
        endMovePos = scrollViewPanel_suo.transform.localPosition;


        if (isVertical)
        {
            isMoveUp = endMovePos.y > beginMovePos.y ? true : false;
            // Adding itemCount * suoItemHigh keeps the numerator positive for offsets down to
            // minus one full turn, so the int cast floors the value. E.g. itemCount 10, size 50,
            // init.y 0, end.y 120 gives 620 / 50 = 12.4, then 12, then 2. End.y -30 gives 470 / 50
            // = 9.4, so 9.
            int tempValueInt = (int)((endMovePos.y - initPos.y + itemCount * suoItemHigh) / suoItemHigh) % itemCount;

            if (rollerStyle == RollerStyle.MostAreas)
            {
                float tempDistance = Mathf.Abs(endMovePos.y - beginMovePos.y);

                // Short drag: an upward move of 40 that ends at y = 120 gives value 2, rounded up
                // to 3. A downward move keeps the floored value.
                if (tempDistance <= suoItemHigh)
                { // 强制意志
                    curId = isMoveUp ? (tempValueInt + 1) % itemCount : tempValueInt % itemCount;
                }
                else
                {

                    // Long drag: an upward move of 120 from y = 0 leaves a remainder of 20, under
                    // half of 50, so the value stays 2. A remainder of 30 or more would give 3.
                    // Downward drags round the other way.
                    if (tempDistance % suoItemHigh < suoItemHigh / 2)
                    {
                        curId = isMoveUp ? (tempValueInt) % itemCount : (tempValueInt + 1) % itemCount;
                    }
                    else
                    {
                        curId = isMoveUp ? (tempValueInt + 1) % itemCount : (tempValueInt) % itemCount;
                    }
                }
            }
            else
            {
                curId = isMoveUp ? (tempValueInt + 1) % itemCount : tempValueInt % itemCount;
            }
        }
        else
        {
            isMoveRight = endMovePos.x > beginMovePos.x ? true : false;
            // Same arithmetic on x for horizontal rollers, with rightward drags taking the role of
            // upward ones.
            int tempValueInt = (int)((endMovePos.x - initPos.x + itemCount * suoItemHigh) / suoItemHigh) % itemCount;

            if (rollerStyle == RollerStyle.MostAreas)
            {
                float tempDistance = Mathf.Abs(endMovePos.x - beginMovePos.x);

                if (tempDistance <= suoItemHigh)
                { // 强制意志
                    curId = isMoveRight ? (tempValueInt + 1) % itemCount : tempValueInt % itemCount;
                }
                else
                {

                    if (tempDistance % suoItemHigh < suoItemHigh / 2)
                    {
                        curId = isMoveRight ? (tempValueInt) % itemCount : (tempValueInt + 1) % itemCount;
                    }
                    else
                    {
                        curId = isMoveRight ? (tempValueInt + 1) % itemCount : (tempValueInt) % itemCount;
                    }
                }
            }
            else
            {
                curId = isMoveRight ? (tempValueInt + 1) % itemCount : tempValueInt % itemCount;
            }
        }

        //播放归位音效
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_zhuanpanzhuandong, false, 1f);
        // Snaps the panel to the chosen value before listeners read curId through overEvent.
        setLocalPos();
        checkOverEvent();
    }
    
    private void checkOverEvent()
    {
        if (overEvent != null)
        {
            overEvent.Invoke();
        }
    }


    private void setLocalPos()
    {
        if (isVertical)
        {
            // Value n sits n item sizes from initPos along the scroll axis, e.g. value 3 with size
            // 50 is 150 above initPos.y.
            targetPos = new Vector3(initPos.x, suoItemHigh * curId + initPos.y, initPos.z);
            // The clip offset is set to the negative of the panel offset, so the visible window
            // stays in place while the content moves.
            scrollViewPanel_suo.clipOffset = new Vector2(scrollViewPanel_suo.clipOffset.x, -targetPos.y);
        }
        else
        {
            targetPos = new Vector3(initPos.x + suoItemHigh * curId, initPos.y, initPos.z);
            scrollViewPanel_suo.clipOffset = new Vector2(-targetPos.x, scrollViewPanel_suo.clipOffset.y);
        }
        scrollViewPanel_suo.transform.localPosition = targetPos;
    }
    
    public void closeDrag()
    {
        suo_scrollView.enabled = false;
    }
    public void openDrag()
    {
        suo_scrollView.enabled = true;
    }
}
