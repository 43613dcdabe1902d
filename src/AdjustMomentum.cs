/*
 * Snaps the scroll view's vertical clip offset to the nearest multiple of 10 when a drag ends,
 * using the UIPanel and UIScrollView on the same GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class AdjustMomentum : MonoBehaviour
{
    UIScrollView scrollView;
    UIPanel panel;

    private void Start()
    {
        scrollView = GetComponent<UIScrollView>();
        panel = GetComponent<UIPanel>();

        //拖拽结束时对齐位置
        scrollView.onDragFinished += OnStoppedMoving;

    }

    /// <summary>
    /// Worked example: 23 has remainder 3 and becomes 20, 25 becomes 20, and 27 has remainder 7 and
    /// becomes 30; the x offset is always reset to 0.
    /// </summary>
    void OnStoppedMoving()
    {
        //获取UIScrollView中Clip Offest的Y，用于计算距离
        float x = panel.clipOffset.y;
        //余数不大于5时向下取整到10的倍数
        if (x%10 <= 5)
            x = Mathf.Floor(x/10) * 10;
        //否则向上取整到10的倍数
        else if(x > 5)
            x = Mathf.Floor(x / 10) * 10 + 10;

        panel.clipOffset = new Vector2(0, x );
    }
}
