/*
 * Controls click-through dialogue. InitNowStrAndNext loads text and an optional finish action
 * without playing them. PlayAction plays the line and accepts clicks only after it ends. Click
 * then either runs the action and closes the bubble, or disables the collider.
 */
using UnityEngine;

/// <summary>
/// 对话逻辑控制
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIButton))]
[RequireComponent(typeof(UIDragScrollView))]
public class Pass19StrControl : MonoBehaviour
{
    public TishiAnimation_Think nowStr;

    UIButton uiBtn;
    BoxCollider box2d;

    System.Action action_Finish;

    bool isCanNext = false;


    void Awake()
    {
        uiBtn = GetComponent<UIButton>();
        box2d = GetComponent<BoxCollider>();
    }


    public void Click()
    {
        if (!isCanNext) return;

        // A null action marks the last line, so the click only stops further input.
        if (action_Finish == null)
        {
            box2d.enabled = false;
        }
        else
        {
            action_Finish();
            nowStr.closeTishi(false);
        }
    }

    /// <summary>
    /// 初始化至下一步,暂时不播放动画
    /// </summary>
    /// <param name="_content"></param>
    /// <param name="nowDuihua"></param>
    /// <param name="_action"></param>
    public void InitNowStrAndNext(string _content, TishiAnimation_Think nowDuihua, System.Action _action = null)
    {
        // Re-arms the collider and blocks clicks until PlayAction's animation finishes.
        if (!box2d.enabled)
        {
            box2d.enabled = true;
        }

        if (isCanNext)
        {
            isCanNext = false;
        }

        nowStr = nowDuihua;

        nowStr.InitSay(_content);

        action_Finish = _action;
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void PlayAction()
    {
        nowStr.PlaySay(() =>
        {
            isCanNext = true;
        });
    }

    public void EndStr()
    {
        box2d.enabled = false;
        isCanNext = false;
    }
}
