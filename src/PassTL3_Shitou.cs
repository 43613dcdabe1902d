/*
 * Slides this object along local x to _xoffice over 0.6 seconds when its UIButton is clicked; Back
 * tweens it to x 0, while Init snaps it to the origin instantly.
 */
using DG.Tweening;
using UnityEngine;

public class PassTL3_Shitou : MonoBehaviour
{
    /// <summary>
    /// 石头移开的x值
    /// </summary>
    public float _xoffice;

    private UIButton button;



   

    private void Awake()
    {
        button = GetComponent<UIButton>();
    }
    private void Start()
    {
        button.onClick.Add(new EventDelegate(Move));
    }



    public void Init()
    {
        transform.localPosition = Vector3.zero;
    }



    public void Move()
    {
        transform
        .DOLocalMoveX(_xoffice, 0.6f);

    }
    public void Back()
    {
        transform.DOLocalMoveX(0f, 0.6f);
    }
}
