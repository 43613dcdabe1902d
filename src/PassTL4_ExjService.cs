/*
 * Click handler that starts the dialogue only while the NPC state is still 0; clicks in any later
 * state are ignored.
 */
using UnityEngine;

public class PassTL4_ExjService : MonoBehaviour
{
    public void Btn_ClickExj()
    {
        if (PassTL4_Service_New.instance.data._npcchagestate>0)
        {
            return;
        }
        PassTL4_Service_New.instance._PassTL4_ChatService.PlayChat();
    }
}
