/*
 * Holds the settings for moving a transform through a list of positions: the current index, the
 * direction, the play style, the tween duration and a finish event. init places the transform at
 * pos[_curId] and turns the button off when _isMoveEnd is true.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 点击拖曳改变状态
/// </summary>
public class ClickDragAnimation : MonoBehaviour
{
    public enum PlayStyle
    {
        /// <summary>
        /// 到终点不能再动
        /// </summary>
        Once,
        /// <summary>
        /// 到终点移动到起点继续动，首尾距离相等
        /// </summary>
        Loop,
        /// <summary>
        /// 到终点往回动互逆，如手机关机动画，首尾之间距离相等
        /// </summary>
        Pingpong,
    }

    public Transform moveTransform;

    public UIButton button;

    [HideInInspector]
    public int curId;
    /// <summary>
    /// 动画的方向，true是指pos数组的index往大里增加
    /// </summary>
    [HideInInspector]
    public bool isAdd;

    public float duration = 0.5f;

    public Vector3[] pos;

    public PlayStyle playStyle;

    public UnityEvent finish = new UnityEvent();

    public virtual void init(int _curId, bool _isAdd, bool _isMoveEnd)
    {
        curId = _curId;
        isAdd = _isAdd;

        moveTransform.localPosition = pos[curId];
        button.enabled = !_isMoveEnd;
    }
}
