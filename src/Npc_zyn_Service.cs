/*
 * Shows one of this NPC's state objects from saved progress: state 0 after the final item has been
 * used, state 1 once `_is_jiemi2_gameover` is set, and none before that. It starts with the
 * black-flower button hidden and the sprite fully transparent. ShowBlackFloweer opens the flower
 * view with the value 700.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Npc_zyn_Service : MonoBehaviour,IInit
{
    Pass12_Data_New data_New;
    [Space(20)]
    public List<GameObject> _list_state;

    public GameObject _btn_blackFlower;
    public UISprite _hua;
    public void Init()
    {
        data_New = Pass12Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        ShowState(-1);
        _btn_blackFlower.SetActive(false);
        _hua.alpha = 0;
    }
    public void TwoInit()
    {
        if(data_New._is_use_xmq && !data_New._is_jiemi2_gameover)
        {
            ShowState(0);
        }
        if(data_New._is_jiemi2_gameover)
        {
            ShowState(1);

        }
    }
    public void ShowState(int _index)
    {
        for (int i = 0; i < _list_state.Count; i++)
        {
            _list_state[i].SetActive(false);
        }

        // A negative index leaves every state hidden.
        if (_index >= 0)
        {
            _list_state[_index].SetActive(true);
        }


    }

    public void ShowBlackFloweer()
    {
        Pass12Service_New.instance._Hua.OpenShow(700);
    } 
    

    

}
