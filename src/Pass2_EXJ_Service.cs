/*
 * Shows the EXJ state objects from Pass4Data: all hidden by default, and state 0 once
 * isOrderMandarin is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass2_EXJ_Service : MonoBehaviour, IInit
{    
    private Pass4Data data;
    public List<GameObject> _list_States;
    public void Init()
    {
        data = Pass4Service.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        ChooseStates();
    }
    public void TwoInit()
    {
        if (data.isOrderMandarin)
        {
            ChooseStates(0);
        }
    }
    /// <summary>
    /// Hides every state, then shows only the listed indexes; calling it with none leaves all
    /// hidden.
    /// </summary>
    public void ChooseStates(params int[] _states)
    {
        for(int i=0;i<_list_States.Count;i++)
        {
            _list_States[i].SetActive(false);
        }
        for(int i=0;i<_states.Length;i++)
        {
            _list_States[_states[i]].SetActive(true);
        }
    }
}
