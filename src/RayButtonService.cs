using UnityEngine;

public class RayButtonService : MonoBehaviour
{
    public static bool IsEditor
    {
        get
        {
#if UNITY_EDITOR
            return true;
#else
                 return false;
#endif
        }
    }

    public static bool IsStandaloneWindows
    {
        get
        {
#if UNITY_STANDALONE_WIN
            return true;
#else
                 return false;
#endif
        }
    }

    public static bool IsAndroid
    {
        get
        {
#if UNITY_ANDROID
            return true;
#else
                 return false;
#endif
        }
    }

    public static bool  IsiOS {
        get {
#if UNITY_IOS
            return true;
#else
                 return false;
#endif
        }
    }

    public bool isOpenRaybutton;

    protected RaycastHit2D buttonHit;

    public Vector3 touchPosition;

    protected int fingerTouchCount;

    private Touch fingerTouch;

    private void Update()
    {
        if (!isOpenRaybutton)
            return;

        screenInput();
    }

    public virtual void screenInput()
    {
        if (IsStandaloneWindows || IsEditor)
        {
            mouseInput();
        }
        else if (IsAndroid || IsiOS)
        {
            fingerInput();
        }
    }

    #region 安卓

    public virtual void fingerInput()
    {
        fingerTouchCount = 0;
        fingerTouchCount = Input.touchCount;

        if (fingerTouchCount <= 0)
            return;

        fingerTouch = Input.GetTouch(0);
        if (fingerTouch.phase == TouchPhase.Began)
        {
            touchPosition = Camera.main.ScreenToWorldPoint(fingerTouch.position);
            buttonHit = Physics2D.Raycast(new Vector2(touchPosition.x, touchPosition.y), Vector2.zero);
            pressBeginEvent();
        }
        else if (fingerTouch.phase == TouchPhase.Moved)
        {
            touchPosition = Camera.main.ScreenToWorldPoint(fingerTouch.position);
            pressDownEvent();
        }
        else if (fingerTouch.phase == TouchPhase.Ended)
        {
            releaseEvent();
        }
    }

    #endregion 安卓

    #region 电脑

    public virtual void mouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            buttonHit = Physics2D.Raycast(new Vector2(touchPosition.x, touchPosition.y), Vector2.zero);
            pressBeginEvent();
        }

        if (Input.GetMouseButton(0))
        {
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pressDownEvent();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            releaseEvent();
        }
    }
    #endregion 电脑

    protected virtual void pressBeginEvent()
    {
    }

    protected virtual void pressDownEvent()
    {
    }

    protected virtual void releaseEvent()
    {
    }

    /// <summary>
    /// 虽然知道是子类才调用。还是保留方法
    /// </summary>
    public virtual void closeRayButton()
    {
        isOpenRaybutton = false;
    }

    public virtual void openRayButton()
    {
        isOpenRaybutton = true;
    }
}
