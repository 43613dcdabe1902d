using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A prop lying in a level. A tap on its button picks it up (while isCanPick): it pops and shrinks
/// away (or goes at once without isPlayAnimation), the level takes it through pickupProp (into the
/// inventory bar when isAddToPropColumn), it stays hidden, and overEvent fires.
/// </summary>
public class PropButtonService : MonoBehaviour
{
    /// <summary>
    /// When overEvent fires: Normal after the pick-up, Click at the tap before it.
    /// </summary>
    public enum ExcuteOverEventStyle
    {
        Normal,
        Click
    }

    public int propId;
    public UIButton button;
    public GameObject mainObj;
    public bool isAddToPropColumn = true;
    public bool isPlayAnimation = true;
    public ExcuteOverEventStyle excuteOverEventStyle = ExcuteOverEventStyle.Normal;
    public UnityEvent overEvent = new UnityEvent();

    [HideInInspector]
    public bool isCanPick = true;
    [HideInInspector]
    public bool isPickUp;

    private void Awake()
    {
        EventDelegate.Add(button.onClick, buttonClick_click);
    }

    /// <summary>
    /// Shows the prop as it was saved: hidden once picked up, else in place and clickable.
    /// </summary>
    public void init(bool _isPickUp)
    {
        isPickUp = _isPickUp;
        button.enabled = !_isPickUp;
        showProp();
    }

    public virtual void buttonClick_click()
    {
        if (!isCanPick)
            return;
        button.enabled = false;
        if (excuteOverEventStyle == ExcuteOverEventStyle.Click)
        {
            checkOverEvent();
        }
        if (isPlayAnimation)
        {
            playAnimation();
        }
        else
        {
            overAnimation();
        }
    }

    public void playAnimation()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(mainObj.transform.DOScale(1.2f, 0.15f));
        seq.Append(mainObj.transform.DOScale(0, 0.2f));
        seq.OnComplete(overAnimation);
    }

    protected virtual void overAnimation()
    {
        isPickUp = true;
        showProp();
        PassManageService.instance_base.pickupProp(propId, isAddToPropColumn);
        if (excuteOverEventStyle == ExcuteOverEventStyle.Normal)
        {
            checkOverEvent();
        }
    }

    /// <summary>
    /// The prop is seen, at full size, until it is picked up.
    /// </summary>
    public void showProp()
    {
        mainObj.SetActive(!isPickUp);
        mainObj.transform.localScale = Vector3.one;
    }

    public void checkOverEvent()
    {
        if (overEvent != null)
        {
            overEvent.Invoke();
        }
    }
}
