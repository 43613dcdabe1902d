/*
 * Forwards hand events to the desk panel, one revealing the brush and one filling the label.
 */
using DG.Tweening;
using UnityEngine;

public class WriteHand : MonoBehaviour
{
    public void PutDownBrush()
    {
        Pass4Service.instance.GetWriteDeskPanel().ShowBrush_putdown();
    }

    public void WriteLabel()
    {
        Pass4Service.instance.GetWriteDeskPanel().ShowLabel();
    }
}
