/*
 * Clickable grid point for the think game. It exposes its local and world position, an occupied
 * flag and the _Hang and _Kuan values. On click it hands itself to the game controller through
 * _PointTo and ExecutionLogic.
 */
using UnityEngine;
using System.Collections.Generic;
public class Tl3_point : MonoBehaviour
{
    [Tooltip("0是黄色，1是蓝色，2是绿色")]
    public List<int> _houxuantype;
    public List<int> _houxuantype1;
    public float GetThePointXvalue
    {
        get { return transform.localPosition.x; }
    }
    public float GetThePointYvalue
    {
        get { return transform.localPosition.y; }
    }
    public Vector3 _GetPosition
    {
        get{return transform.position;}
    }
    public bool Isoccupy;
    public int _Hang;
    public int _Kuan;

    private UIButton button;
    public Gamecontrol_PassTL3_think _game;
    public void Init()
    {
        Isoccupy = false;
        // Rebuilds _houxuantype1 as a fresh copy of _houxuantype, so play-time edits to the
        // working list never change the configured one.
        _houxuantype1 = new List<int>();
        for (int i = 0; i < _houxuantype.Count; i++)
        {
            _houxuantype1.Add(_houxuantype[i]);
        }
    }

    void Awake()
    {
        button = GetComponent<UIButton>();
    }

    // Use this for initialization
    void Start()
    {
        button.onClick.Add(new EventDelegate(Btn_Click));
    }
    public void Btn_Click()
    {
        // _PointTo is set before ExecutionLogic runs, so the game already sees this point as
        // current during that logic.
        _game._PointTo = this;
        ItemsAni.SmallAni_Scale(transform, 0.3f);
        _game.ExecutionLogic(this);
    }
}
