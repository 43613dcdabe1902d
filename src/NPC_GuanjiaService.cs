/*
 * Shows one object when it starts and hides it again if the shared _is_guanjiasb flag is already
 * set. Closesubing hides it when called from elsewhere.
 */
using UnityEngine;
using DG.Tweening;
public class NPC_GuanjiaService : MonoBehaviour, IInit
{
	Pass10Data_New data_New;
    public GameObject _subing;
    public void Init()
    {
        data_New = Pass10Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        _subing.SetActive(true);
    }

    public void TwoInit()
    {
        if(data_New._is_guanjiasb)
        {
            _subing.SetActive(false);
        }
    }
    public void Closesubing()
    {
        _subing.SetActive(false);
    }

}
