/*
 * Sets up a second scene figure from the same save data. It shows state 0 by default and state 1
 * once puzzle JM2 is done, plus an extra object once item 1401 has been used.
 */
using UnityEngine;

public class JD1_jfrService : MonoBehaviour,IInit {

    private PassJD1_Data_New data_New;
    [UnityEngine.Space(10)]
    public System.Collections.Generic.List<GameObject> _list_states;
    public GameObject _zhugangan;

    public void Init()
    {
        data_New = PassJD1_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        ChooseState(new int[] { 0 });
        _zhugangan.SetActive(false);
    }
    public void TwoInit()
    {
        if (data_New._is_JM2_Over)
        {
            ChooseState(new int[] { 1 });
        }
        if (data_New._is_useitem1401)
        {
            _zhugangan.SetActive(true);
        }
    }
    public void ChooseState(params int[] _states)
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

    /// <summary>
    /// Rereads the data before checking, so it works even if Init has not run yet; it only ever
    /// shows the object and never hides it.
    /// </summary>
    public void FlashZhuGangan()
    {
        data_New = PassJD1_Service_New.instance.data;
        if (data_New._is_useitem1401)
        {
            _zhugangan.SetActive(true);
        }
    }
}
