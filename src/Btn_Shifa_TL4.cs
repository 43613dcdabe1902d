/*
 * Overrides the click to invoke the stored event and then rerun Init; it does nothing if no event
 * is set.
 */
using UnityEngine;

public class Btn_Shifa_TL4 : Btn_Shifa
{
    protected override void Btn_Click()
    {
        if (_event != null)
        {
            _event.Invoke();
            Init();
        }
    }
}
