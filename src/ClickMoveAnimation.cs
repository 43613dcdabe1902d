/*
 * Moves a transform one step along the path positions on each click, either with a linear DOTween
 * tween or instantly, then fires overEvent once the move is done. In Once style it stops at the
 * last point and hides the button there; in PingPang style it bounces between both ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 点击移动物体自身
/// </summary>
public class ClickMoveAnimation : MonoBehaviour
{
    /// <summary>
    /// 动画类型。只动一次、不恢复。或P灵正动画
    /// </summary>
    public enum Style
    {
        Once,
        PingPang //(进阶循环)
    }

    public Transform moveTransform;

    public UIButton button;

    public bool isUseMoveAnimation;

    public float duration = 0.5f;

    public Style playStyle;

    [HideInInspector]
    public int curPosId;

    /// <summary>
    /// 正渐变，逆渐变
    /// </summary>
    private bool isAdd = true;

    public Vector3[] path;

    public UnityEvent overEvent = new UnityEvent();

    public void init(int _curPosId)
    {
        curPosId = _curPosId;
        moveTransform.localPosition = path[curPosId];
        checkButtonState();
    }

    public void buttonClick_click()
    {
        setNextPosId();
        move();
        checkButtonState();
    }

    /// <summary>
    /// With animation on, overEvent fires from the tween's OnComplete, so it arrives after the
    /// duration has passed; with animation off, it fires straight away.
    /// </summary>
    private void move()
    {
        if (isUseMoveAnimation)
        {
            moveTransform.DOLocalMove(path[curPosId], duration)
            .SetEase(Ease.Linear)
            .OnComplete(() => overClick());
        }
        else
        {
            moveTransform.localPosition = path[curPosId];
            overClick();
        }
    }

    /// <summary>
    /// The index moves one step in the current direction and never leaves the array. In PingPang
    /// style with 3 points it runs 0,1,2,1,0, flipping direction at each end; in Once style it
    /// stays at the last point.
    /// </summary>
    private void setNextPosId()
    {
        if (isAdd)
        {
            if (curPosId < path.Length - 1)
            {
                curPosId++;
            }
        }
        else
        {
            if (curPosId > 0)
            {
                curPosId--;
            }
        }

        if (playStyle == Style.PingPang)
        {
            if (curPosId == path.Length - 1 || curPosId == 0)
            {
                isAdd = !isAdd;
            }
        }
    }

    private void overClick()
    {
        if (overEvent != null)
        {
            overEvent.Invoke();
        }
    }

    private void checkButtonState()
    {
        if (playStyle == Style.Once)
        {
            if (curPosId == path.Length - 1)
            {
                button.gameObject.SetActive(false);
            }
        }
    }
}
