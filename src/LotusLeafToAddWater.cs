/*
 * Forwards the add-water-finished notice to the writing desk panel from Pass4Service.
 */
using UnityEngine;

public class LotusLeafToAddWater : MonoBehaviour
{
    public void AddWaterFinish()
    {
        Pass4Service.instance.GetWriteDeskPanel().AddWaterFinish();

    }
}
