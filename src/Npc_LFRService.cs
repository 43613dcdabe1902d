/*
 * Drives one NPC's state objects and a prop button. Init reads the level data, hides every state
 * and shrinks the button to zero, then restores from saved flags: state 0 shows once _is_yntangxia
 * is set, and the button shows once _is_chat1over is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
/// <summary>
/// LFRService
/// </summary>
public class Npc_LFRService : MonoBehaviour , IInit
{
    public TishiAnimation_Think _tishi_think;

    public List<GameObject> _npcstate;
    
    Pass11Data_New data_New;


    public PropButtonService propButton;
    public void ShowState(int _index)
    {
        for (int i = 0; i < _npcstate.Count; i++)
        {
            _npcstate[i].SetActive(false);
        }
        // _index must be a valid index into _npcstate; all others are hidden first, so exactly one
        // shows.
        _npcstate[_index].SetActive(true);
    }
    public void Init()
    {
        data_New = Pass11Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        for (int i = 0; i < _npcstate.Count; i++)
        {
            _npcstate[i].SetActive(false);
        }
        propButton.init(data_New._propHandPicDic[propButton.propId]);
        propButton.transform.localScale = Vector3.zero;

    }
    public void TwoInit()
    {
        if (data_New._is_yntangxia)
        {
            ShowState(0);
        }
        if (data_New._is_chat1over)
        {
            propButton.transform.localScale = Vector3.one;

        }

   
    }

    public void ShowProp()
    {
        // Grows to 1.2 over 0.6 s, then settles to 1 over 0.2 s, so a button at scale zero pops
        // into view.
        propButton.transform.DOScale(1.2f, 0.6f).OnComplete(()=>
        {
            propButton.transform.DOScale(1f , 0.2f);
        });
    }

   
}
