/*
 * Picks the dialogue response to an NPC click from the current `_thinkindex`. Step 4 closes entry
 * 4, step 5 reveals the prop and shows entry 5's dialogue, and any other step shows that step's
 * picture. Init closes every entry unless step 5 has been reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass12ChatService : MonoBehaviour
{
    public Pass12_Data_New data_New;
    public NGUIAtlas _altas;

    public List<ChatModule_pass11_1> _LFR;

    public void Btn_Click_LFR()
    {
        if (data_New._thinkindex == 4)
        {
            _LFR[4].CloseChat();
        }
        else if (data_New._thinkindex == 5)
        {
            Pass12Service_New.instance._Npc_llr_Service.ShowProp();
            _LFR[5].ShowString_duihua(true);
        }
        else
        {
            // `_thinkindex` indexes `_LFR` directly, so the list must cover every step that can be
            // reached here.
            _LFR[data_New._thinkindex].ShowSprite_tupian(_altas);
        }
    }

    public void Init()
    {
        if (data_New._thinkindex != 5)
        {
            for (int i = 0; i < _LFR.Count; i++)
            {
                _LFR[i].CloseChat(false);
            }
        }
    }

    

}
