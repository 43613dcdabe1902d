/*
 * Gives a UI node a string id and keeps every enabled instance in a static list for lookup by that
 * id. Clicks arrive from either an NGUI UIEventListener or a UIToggle and go to one stored
 * callback. That callback receives targetWidget's GameObject rather than the clicked object.
 */
using System.Collections.Generic;
using UnityEngine;

public class NavControl : MonoBehaviour
{
    public string nodeId;
    public UIWidget targetWidget;

    UIEventListener.VoidDelegate clickCallback;

    /// <summary>
    /// Returns false and stores nothing for a null callback, or when the object has neither a
    /// UIEventListener nor a UIToggle. The listener is used when both exist, and a later successful
    /// call replaces the stored callback.
    /// </summary>
    public bool AddOnClickEvent(UIEventListener.VoidDelegate callback)
    {
        if (null == callback)
        {
            return false;
        }

        var listener = gameObject.GetComponent<UIEventListener>();

        if (listener == null)
        {
            var toggle = gameObject.GetComponent<UIToggle>();
            if (toggle)
            {
                EventDelegate.Add(toggle.onChange, onClick2);
            }
            else
            {
                Debug.LogError(string.Format("onAddClickEvent Can't not find event listener:{0}", nodeId));
                return false;
            }
        }
        else
        {
            listener.onClick += onClick;
        }

        clickCallback = callback;
        return true;
    }

    public void RemoveOnClickEvent()
    {
        var listener = gameObject.GetComponent<UIEventListener>();

        if (listener == null)
        {
            var toggle = gameObject.GetComponent<UIToggle>();
            if (toggle)
            {
                EventDelegate.Remove(toggle.onChange, onClick2);
            }
            else
            {
                Debug.LogError(string.Format("onRemoveClickEvent Can't not find event listener:{0}", nodeId));
            }
        }
        else
        {
            listener.onClick -= onClick;
        }
    }

    /// <summary>
    /// OnEnable fills this list and OnDisable removes from it, so only enabled controls can be
    /// found. With duplicate ids, getNavControl returns the earliest one in the list.
    /// </summary>
    public static List<NavControl> activeControlList = new List<NavControl>();
    public static NavControl getNavControl(string key)
    {
        for (var i = 0; i < activeControlList.Count; i++)
        {
            if (activeControlList[i].nodeId == key)
            {
                return activeControlList[i];
            }
        }

        return null;
    }

    void onClick(GameObject go1)
    {
        // Does nothing without a callback, or when targetWidget is missing or destroyed.
        if (clickCallback == null || !targetWidget)
        {
            return;
        }

        clickCallback(targetWidget.gameObject);
    }

    /// <summary>
    /// Toggle variant, because UIToggle.onChange passes no GameObject. It runs the callback on each
    /// change of the toggle.
    /// </summary>
    void onClick2()
    {
        if (clickCallback == null || !targetWidget)
        {
            return;
        }

        clickCallback(targetWidget.gameObject);
    }

    /// <summary>
    /// Uses this object's own UIWidget when no target is assigned.
    /// </summary>
    void Awake()
    {
        if (targetWidget == null)
        {
            targetWidget = gameObject.GetComponent<UIWidget>();
        }
    }

    void OnEnable()
    {
        activeControlList.Add(this);
    }

    void OnDisable()
    {
        activeControlList.Remove(this);
    }
}
