/*
 * Shows the set of NPC objects that matches the saved dialogue state and resumes the dialogue.
 * Init reads the shared data and shows NPCs 2 and 1 by default. It then replaces that set
 * according to _npcchagestate. States 1 to 3 also call PlayChat, while states above 3 only show
 * NPCs 0 and 3, and state 0 keeps the default.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassTL4_NpcControl : MonoBehaviour,IInit
{
    private PassTL4_Data_New data_New;
    [Space(10)]
    public List<GameObject> _list_npcs;
    public void Init()
    {
        data_New = PassTL4_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        ChooseNpc(2,1);
    }

    public void TwoInit()
    {
        if (data_New._npcchagestate==1)
        {
            ChooseNpc(2);
            PassTL4_Service_New.instance._PassTL4_ChatService.PlayChat();
        }

        if (data_New._npcchagestate==2)
        {
            ChooseNpc(2,1,3);
            PassTL4_Service_New.instance._PassTL4_ChatService.PlayChat();
        }
        if (data_New._npcchagestate == 3)
        {
            ChooseNpc(0,3);
            PassTL4_Service_New.instance._PassTL4_ChatService.PlayChat();
        }

        if (data_New._npcchagestate>3)
        {
            ChooseNpc(0,3);
        }
    }

    /// <param name="_hopr">
    /// 0=0列奶奶 1=不戴眼镜交复如 2=戴眼镜交复如 3=竹林奶奶
    /// </param>
    public void ChooseNpc(params int[] _hopr)
    {
        // Hides every NPC and then shows only the listed indices. Passing no arguments leaves all
        // of them hidden, and an index outside _list_npcs throws.
        for (int i = 0; i < _list_npcs.Count; i++)
        {
            _list_npcs[i].SetActive(false);
        }
        for (int i = 0; i < _hopr.Length; i++)
        {
            _list_npcs[_hopr[i]].SetActive(true);
        }
    }
}
