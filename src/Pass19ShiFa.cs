/*
 * Runs the spell button's event, then resets the button with Init. A click with no event assigned
 * does nothing.
 */
using UnityEngine;

public class Pass19ShiFa : Btn_Shifa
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
