/*
 * Drop slot for the paper puzzle. While the object named "jianceobj" stays inside its trigger, the
 * slot marks itself as the controller's current slot, and it clears that reference when the object
 * leaves. A dropped fragment is checked against its _curId and _bodetype.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BreakPapersJiance : MonoBehaviour
{
    public GameControl_Pass4BreakPapers gameControl_Pass4BreakPapers;

    public int _curId;
    public BodyType _bodetype;

    private void OnHover()
    {
        
    }
    
    private void OnTriggerStay(Collider other)
    {
        if(other.transform.name.Equals("jianceobj"))
        {
            gameControl_Pass4BreakPapers._curJiance=this;
        }   
    }

    private void OnTriggerExit(Collider other)
    {
            // Clears the shared reference even if another slot has set it since.
            if(other.transform.name.Equals("jianceobj"))
        {
            gameControl_Pass4BreakPapers._curJiance=null;
        }
        
    }

    public Vector3 GetPos
    {
        get
        {
            return transform.position;
        }
    }
}
