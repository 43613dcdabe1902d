/*
 * Start sets the trigger size to 75 by 20 by 100; when an object carrying PassTL3_xn_shiService
 * enters, it calls ShiEnter, moves the camera to 400, sets _is_guanjia_haveshi in the shared data
 * and plays the dialogue.
 */
using UnityEngine;

public class PassTL3_gj_box : MonoBehaviour
{
    private void Start()
    {
        GetComponent<BoxCollider>().size = new Vector3(75,20,100);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PassTL3_xn_shiService>() != null)
        {
            other.GetComponent<PassTL3_xn_shiService>().ShiEnter();
            PassTL3_Service_New.instance.MoveCamrea(400, true);

            PassTL3_Service_New.instance.data._is_guanjia_haveshi = true;
            PassTL3_Service_New.instance._PassTL3_gj_Service.PlayDuihua();
        }
    }
}
