/*
 * On click, plays one of two ItemsAni scale animations on this object, chosen by _type and lasting
 * _time. It needs a UIButton on the same object.
 */
using UnityEngine;

public class BtnComClick : MonoBehaviour
     
{
    private UIButton _butoon;

    public ClickType _type;

    public enum ClickType
    {
        scaleA,
        scaleB
    }

    public float _time;

    private void Awake()
    {
        _butoon = this.GetComponent<UIButton>();
    }

    private void Start()
    {
        // The handler is registered in Start, after Awake has fetched the button.
        _butoon.onClick.Add(new EventDelegate(Btn_Click));
    }

    private void Btn_Click()
    {
        switch (_type)
        {
            case ClickType.scaleA:
                ItemsAni.SmallAni_Scale1(this.transform, _time);
                break;

            case ClickType.scaleB:
                // No callback is needed after this animation.
                ItemsAni.SmallAni_Scale2(this.transform, _time,null);
                break;
            default:
                break;
        }
    }
}
