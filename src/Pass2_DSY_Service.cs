/*
 * Sets up the DSY character from Pass4Data. First_GameInit hides every state object and stops both
 * rotations. TwoInit then shows state 0 and refreshes the chat once Think2 is over, and starts the
 * rotations once isOrderMandarin is set. Clicks play the chat until isMilordGetDeadPaper is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass2_DSY_Service : MonoBehaviour, IInit
{    
    private Pass4Data data;
    [Space(20)]
    public List<GameObject> _list_states;
    [Space(10)]
    public TweenRotation _tweenR1;
    public TweenRotation _tweenR2;
    public void Init()
    {
        data = Pass4Service.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        choosestates();
        _tweenR1.enabled = false;
        _tweenR2.enabled = false;
    }
    public void TwoInit()
    {
        if (data._is_think2over)
        {
            choosestates(0);
            Pass4Service.instance._Pass2_chatService.init();
        }
        if (data.isOrderMandarin)
        {
            PlaytheLegAni();
        }
    }
    /// <summary>
    /// With no arguments this only hides all states; each given index must be within _list_states.
    /// </summary>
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
    public void PlaytheLegAni()
    {
        _tweenR1.enabled = true;
        _tweenR2.enabled = true;
    }
    public void Btn_ClickDSY()
    {
        if(data.isMilordGetDeadPaper) return;
        Pass4Service.instance._Pass2_chatService.PlayChat();
    }
}
