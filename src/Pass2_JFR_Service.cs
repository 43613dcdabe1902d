/*
 * Sets up the JFR character from Pass4Data, and on click opens the lady panel until
 * _is_GetTheYishu is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass2_JFR_Service : MonoBehaviour, IInit
{
    private Pass4Data data;
    [Space(20)]
    public List<GameObject> _list_states;
    public void Init()
    {
        data = Pass4Service.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        choosestates();
    }
    public void TwoInit()
    {
        if (data._is_think2over)
        {
            choosestates(0);
            Pass4Service.instance._Pass2_chatService.init();
        }
        // Checked after the Think2 branch. Since choosestates hides everything first, state 1
        // replaces state 0 when both flags are set.
        if (data.isOrderMandarin)
        {
            choosestates(1);
        }
    }

    public void choosestates(params int[] _states)
    {
        for (int i = 0; i < _list_states.Count; i++)
        {
            _list_states[i].SetActive(false);
        }
        for (int i = 0; i < _states.Length; i++)
        {
            _list_states[_states[i]].SetActive(true);
        }
    }
    public void Btn_EnterLFR()
    {
        if(data._is_GetTheYishu)return;
        Pass4Service.instance.GetTheLadyPanel().OpenShow(null,false,true);
    }

}
