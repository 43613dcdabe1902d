/*
 * Forwards the ink-block-finished notice to the writing desk panel from Pass4Service.
 */
using UnityEngine;

public class InkBlock : MonoBehaviour
{
    public void AddInkBlockFinish()
    {
        Pass4Service.instance.GetWriteDeskPanel().AddInkBlockFinish();
    }
}
