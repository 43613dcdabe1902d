/*
 * Component exposing two GameObject references, a public bool and a public click method.
 */
using DG.Tweening;
using UnityEngine;

public class OpenChuanhu : MonoBehaviour
{
    public GameObject ChuanhuRight;
    public GameObject ChuanhuLeft;

    public bool IsOpenChuanhu;

    public void ClickChuanhu()
    {
    }
}
