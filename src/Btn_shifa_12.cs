/*
 * When the button has a listener, a click moves the pass 12 camera to 300 and closes its windows,
 * invokes the event, then resets.
 */
using UnityEngine;

public class Btn_shifa_12 : Btn_Shifa
{
    protected override void Btn_Click()
    {
        if (_event != null)
        {
            Pass12Service_New.instance.MoveCamrea(300,true);
            _event.Invoke();
            Init();
        }
    }
}
