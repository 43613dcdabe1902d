/*
 * Base class for views that can be switched and are linked in a back chain. OpenShow records the
 * previous view, then opens either directly or after a LoadingService transition that fires
 * overEvent_open. Closing works the same way, through overEvent_close or straight to CloseShow,
 * and CloseShow reopens the previous view.
 */
using UnityEngine;

/// <summary>
/// 界面切换服务
/// </summary>
public class ViewWindowService : MonoBehaviour
{
    public bool isNeedLoading_open = true;
    public bool isNeedLoading = true;
    public GameObject mainObj;
    public GameObject returnObj;

    public OverEventService overEvent_open;
    public OverEventService overEvent_close;

    protected ViewWindowService lastView;

    protected virtual void OpenInit()
    {
    }

    public virtual void OpenShow(ViewWindowService lastV = null, bool _isAnimation = false, bool _isNeedLoading_return = true)
    {
        lastView = lastV;
        OpenInit();
        if (isNeedLoading_open)
        {
            // Loading runs only when this view wants it and the caller allows it. CloseShow passes
            // in the closing view's isNeedLoading_open, so leaving a view that skips loading also
            // skips it for the view being reopened.
            if (_isNeedLoading_return)
            {
                LoadingService.instance.playLoading(overEvent_open);
            }
            else
            {
                ChangeView_open();
            }
        }
        else
        {
            ChangeView_open();
        }
    }

    protected virtual void OpenWindow()
    {
        if(mainObj != null) mainObj.SetActive(true);
        if (returnObj != null) returnObj.SetActive(true);
    }

    public virtual void CloseShow(bool isReturnRoLastView = true)
    {
        if (lastView != null)
        {
            if (isReturnRoLastView)
            {
                // Passes lastView.lastView so the reopened view keeps its own back link; a chain
                // A→B→C can then close back to B and then to A.
                lastView.OpenShow(lastView.lastView, false, isNeedLoading_open);
            }
            // Cleared even when not returning, so a second CloseShow does not reopen the previous
            // view again.
            lastView = null;
        }

        if (returnObj != null) returnObj.SetActive(false);
        if (mainObj != null) mainObj.SetActive(false);
    }

    public virtual void CloseShowReturnBt()
    {
        if (returnObj != null) returnObj.SetActive(false);
    }

    public virtual void OpenShowReturnBt()
    {
        if (returnObj != null) returnObj.SetActive(true);
    }

    public virtual void ButtonClick_Close()
    {
        SetPress();
    }

    protected virtual void SetPress()
    {
        if (isNeedLoading)
        {
            LoadingService.instance.playLoading(overEvent_close);
        }
        else
        {
            ChangeView_close();
        }
    }

    public virtual void ChangeView_open()
    {
        OpenWindow();
    }

    public virtual void ChangeView_close()
    {
        CloseShow();
    }
}
