/*
 * Candle with an id, a lighting flag and a flame sprite; Openfire and CloseFire just show or hide
 * the flame object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lazhu : MonoBehaviour
{
    //何时开启。Pass6_NewData._is_taijiAppear
    public bool _isLighting = false;
    //蜡烛控制脚本
    public int _ID;
    //火苗
    public UISprite _fire;

    public void Openfire()
    {  
        _fire.gameObject.SetActive(true);
    }
    public void CloseFire()
    {
        _fire.gameObject.SetActive(false);

    }
}
