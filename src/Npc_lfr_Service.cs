/*
 * Sets up an NPC whose look follows saved progress. First_GameInit hides every state, prepares a
 * prop button from the hand-picture table and sets the prop-use button to step 0. TwoInit then
 * reapplies what the bubble game, the final item use and item 1204 reached. Using 1204 records it,
 * moves the use button to step 1, shows `_fu` and calls OverInit on the level service.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Npc_lfr_Service : MonoBehaviour,IInit
{

    Pass12_Data_New data_New;
    public List<GameObject> _llrstate;
    public PropButtonService prop;
    public PropUseButtonService propUse;
    
    public GameObject _fu;

    public void Init()
    {
        data_New = Pass12Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        ShowState(-1);

        // `prop.propId` must be a key in `_propHandPicDic`.
        prop.init(data_New._propHandPicDic[prop.propId]);
        prop.gameObject.SetActive(false);
        propUse.init(0);
        _fu.SetActive(false);
        
    }
    public void TwoInit()
    {
        // Later checks can override this one. Because ShowState hides all states first, state 1
        // replaces state 0 when the final item was also used.
        if(data_New._qipaoindex == 3)
        {
            ShowState(0);
        }
        if (data_New._is_use_xmq && !data_New._is_jiemi2_gameover)
        {
            ShowState(1);
            Pass12Service_New.instance.MoveCamrea(300f,true);
            Pass12Service_New.instance._chatservice._LFR[4].ShowString_duihua(true);

        }
        if(data_New._is_jiemi2_gameover)
        {
            ShowState(1);
            Pass12Service_New.instance.MoveCamrea(300f,true);
        }
        if(data_New._is_use1204)
        {
            propUse.init(1);
            _fu.SetActive(true);
        }
    }
    public void ShowState(int index)
    {
        for (int i = 0; i < _llrstate.Count; i++)
        {
            _llrstate[i].SetActive(false);
        }
        if (index >= 0)
        {
            _llrstate[index].SetActive(true);
        }

    }
    
    public void ShowProp()
    {
        prop.gameObject.SetActive(true);
        ItemsAni.SmallAni_Scale(prop.transform,0.3f);
    }





    public  void  Btn_UseItem_1204_Fail()
    {

    }
    public void Btn_UseItem_1204_End()
    {
        data_New._is_use1204 = true;
        propUse.init(1);
        _fu.SetActive(true);
        Pass12Service_New.instance.OverInit();
    }
}
