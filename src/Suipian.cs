/*
 * A click stores _ID as the control's _openindex, then calls JumpGame to open that suipian image.
 */
using UnityEngine;

public class Suipian : MonoBehaviour {
    public int _ID;
    public GameControl_Pass6suipian _gamecontrol;
    UIButton button;
    private void Awake()
    {
        button = GetComponent<UIButton>();
    }
    void Start()
    {
        EventDelegate ent = new EventDelegate(Btn_Click);
        button.onClick.Add(ent);
    }

    void Btn_Click(){
        _gamecontrol._openindex = _ID;
        _gamecontrol.JumpGame();
    }
}
