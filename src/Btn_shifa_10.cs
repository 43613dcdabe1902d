/*
 * On click, if a handler is set, pans the camera by -190, invokes the handler, then re-initializes
 * this button.
 */
using UnityEngine;

public class Btn_shifa_10 : Btn_Shifa
{
    protected override void Btn_Click()
    {
        if (_event != null)
        {
            Pass10Service_New.instance.MoveCamrea(-190f, true);
            _event.Invoke();
            this.Init();
        }
    }
}
