/*
 * Steps through a set of state objects and shows only the one at curShowId, moving forward on each
 * click according to the chosen Style. After each click it hides or shows the button and fires
 * overEvent. init sets the index and updates the display and button without firing the event. A
 * click always runs the index step, the display, the button check and the event, in that order.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 点击改变状态
/// </summary>
public class ClickChangeAnimation : MonoBehaviour
{
    public GameObject[] stateObjs;

    public UIButton button;

    public enum Style
    {
        Once,
        Loop,
        PingPang //(进阶循环)
    }

    public Style playStyle;

    [HideInInspector]
    public int curShowId;

    private bool isAdd = true;

    public UnityEvent overEvent = new UnityEvent();

    public void init(int _curShowId)
    {
        curShowId = _curShowId;
        showState();
        checkButtonState();
    }

    public void buttonClick_click()
    {
        setNextShowId();
        showState();
        checkButtonState();
        overClick();
    }

    /// <summary>
    /// Once stops at the last index. Loop wraps around: with 3 states, index 2 becomes 3 and then 3
    /// % 3 = 0. PingPang reverses direction when it reaches either end, so with 3 states it runs
    /// 0,1,2,1,0,1.
    /// </summary>
    private void setNextShowId()
    {
        if (isAdd)
        {
            if (curShowId < stateObjs.Length - 1 || playStyle == Style.Loop)
            {
                curShowId++;
            }
        }
        else
        {
            if (curShowId > 0)
            {
                curShowId--;
            }
        }

        if (playStyle == Style.Loop)
        {
            curShowId %= stateObjs.Length;
        }
        else if (playStyle == Style.PingPang)
        {
            if (curShowId == stateObjs.Length - 1 || curShowId == 0)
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

    private void showState()
    {
        for (int i = 0; i < stateObjs.Length; i++)
        {
            if (i == curShowId)
            {
                stateObjs[i].SetActive(true);
            }
            else
            {
                stateObjs[i].SetActive(false);
            }
        }
    }

    public void closeButton()
    {
        button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only Once ever hides the button, and only when the last state is reached; Loop and PingPang
    /// always keep it visible.
    /// </summary>
    private void checkButtonState()
    {
        if (playStyle == Style.Once)
        {
            if (curShowId == stateObjs.Length - 1)
            {
                closeButton();
            }
            else
            {
                button.gameObject.SetActive(true);
            }
        }
        else if (playStyle == Style.Loop)
        {
            button.gameObject.SetActive(true);
        }
        else if (playStyle == Style.PingPang)
        {
            button.gameObject.SetActive(true);
        }
    }
}
