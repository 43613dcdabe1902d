/*
 * Base window that opens and closes through LoadingService and remembers which window opened it.
 * OpenWindow stores the previous window, hides mainObj and bgMaskObj, runs the OpenInit hook, then
 * plays loading with overEvent_open. CloseWindow plays loading with overEvent_close, or hides at
 * once when isNeedLoading is false. HidePanel reopens lastWindow together with that window's own
 * predecessor, so a stack of windows unwinds one level per close.
 */
using UnityEngine;

public class WindowBase : MonoBehaviour
{
    public GameObject mainObj;
    protected WindowBase lastWindow;
    public GameObject bgMaskObj;
    public bool isNeedLoading = true;
    public OverEventService overEvent_open;
    public OverEventService overEvent_close;

    public virtual void OpenWindow(WindowBase _lastWindow = null, bool _isAnimation = false)
    {
        lastWindow = _lastWindow;
        DeReset();
        OpenInit();
        LoadingService.instance.playLoading(overEvent_open);
    }

    protected virtual void OpenInit()
    {

    }

    public virtual void CloseWindow()
    {
        if (isNeedLoading)
        {
            LoadingService.instance.playLoading(overEvent_close);
        }
        else
        {
            HidePanel();
        }
    }

    public void HidePanel(bool isReturnLastWindow = true)
    {
        if (lastWindow != null)
        {
            if (isReturnLastWindow)
            {
                lastWindow.OpenWindow(lastWindow.lastWindow);
            }
            lastWindow = null;
        }

        if (mainObj != null)
        {
            mainObj.SetActive(false);
        }

        if (bgMaskObj != null)
        {
            bgMaskObj.SetActive(false);
        }
    }

    public void ShowPanel()
    {
        if (mainObj != null)
        {
            mainObj.SetActive(true);
        }

        if (bgMaskObj != null)
        {
            bgMaskObj.SetActive(true);
        }
    }

    public void DeReset()
    {
        // Unlike HidePanel and ShowPanel, this has no null checks, so both objects must be
        // assigned.
        mainObj.SetActive(false);
        bgMaskObj.SetActive(false);
    }


}
