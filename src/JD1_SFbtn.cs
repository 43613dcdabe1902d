/*
 * Moves the camera before firing the cast button's event, then resets; does nothing without an
 * event.
 */
using UnityEngine;

/// <summary>
/// 施法按钮，点击时先移动镜头
/// </summary>
public class JD1_SFbtn : Btn_Shifa
{
    protected override void Btn_Click()
    {
        if (_event != null)
        {
            PassJD1_Service_New.instance.MoveCamrea(170f, true);
            _event.Invoke();
            Init();
        }
    }
}
