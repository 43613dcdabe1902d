/*
 * Boundary trigger. When the drag marker named "jianceobj" enters it, the controller's current
 * slot is cleared, so a drop made before the marker reaches a slot again stays loose.
 */
using UnityEngine;
using DG.Tweening;

public class bianjiejiance : MonoBehaviour
{
    public GameControl_Pass4BreakPapers gameControl_Pass4BreakPapers;
    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name.Equals("jianceobj"))
        {
            gameControl_Pass4BreakPapers._curJiance=null;
        }
        
    }

    
}
