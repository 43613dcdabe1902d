/*
 * Shows one GameObject from _list_States: entry 0 by default, switched to entry 1 when
 * Pass6_NewData._is_tongjingjiemiOver is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass6_DSY_Service : MonoBehaviour ,IInit
{
    public List<GameObject> _list_States;
    Pass6_NewData data;

    public void init()
    {
        data = Pass6_NewService.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        ChooseState(0);
    }

    public void TwoInit()
    {
        if (data._is_tongjingjiemiOver)
        {
            ChooseState(1);
        }
    }
    /// <summary>
    /// Hides every entry, then shows each listed index; with no arguments, everything ends hidden.
    /// </summary>
    public void ChooseState(params int[] _states)
    {
        for (int i = 0; i < _list_States.Count; i++)
        {
            _list_States[i].SetActive(false);
        }
        for (int i = 0; i < _states.Length; i++)
        {
            _list_States[_states[i]].SetActive(true);
        }
    }
   
}
