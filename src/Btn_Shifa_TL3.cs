/*
 * When clicked with a listener set, moves the camera to 60, invokes the event, then calls Init.
 */
using UnityEngine;

public class Btn_Shifa_TL3 : Btn_Shifa
{
    protected override void Btn_Click()
    {
        if (_event != null)
        {
            PassTL3_Service_New.instance.MoveCamrea(60,true);
            _event.Invoke();
            Init();
        }
    }
}
