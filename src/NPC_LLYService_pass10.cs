/*
 * Runs another character whose child objects in _llystate are switched by index through
 * ChooseState. It also has two hand objects, which are hidden once their related effects are done.
 * Init shows state 0 and both hands, then TwoInit applies the saved flags. A click in chat state 0
 * plays chat 0 until both _is_lfr_cahan and _is_yn_shanshan are set, and after that it opens the
 * _Pass10LLYCahanService window. Showkey2 moves to chat state 2, then 0.6 seconds later shows
 * states 0 and 2 and reinitialises chat.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NPC_LLYService_pass10 : MonoBehaviour,IInit
{
	[Space(20)]
	public GameObject _hans;
	Pass10Data_New data_New;
	public List<GameObject> _llystate;
    [Space(20)]
    public GameObject _hanl;
    public GameObject _hanr;
    public PropButtonService[] propButtons;
    public void Init()
    {
        data_New = Pass10Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        ChooseState(0);
        for (int i = 0; i < propButtons.Length; i++)
        {
            propButtons[i].init(data_New._propHandPicDic[propButtons[i].propId]);
        }
        _hanl.SetActive(true);
        _hanr.SetActive(true);
    }

    public void TwoInit()
    {
        IsHanHide();
        FlashHan(data_New);
        if(data_New._is_lly_say)
        {
            ChooseState(1,0);
        }
        if(data_New._is_lly_sya2)
        {
            ChooseState(0,2);
        }
    }
    public void IsHanHide()
    {
        // Reinitialises chat only when both hand effects are done and prop 1009 is not marked. It
        // throws if 1009 is missing from _propHandPicDic.
        if(data_New._is_zyn_shanshan_ani && data_New._is_lfr_cahan_ani && !data_New._propHandPicDic[1009])
        {
            Pass10Service_New.instance._ChatService.Init();
        }
    }
    DG.Tweening.Sequence _key2seq;
    public void ShowState2()
    {
        
    }
    public void FlashHan(Pass10Data_New data_New)
    {
        if(data_New._is_zyn_shanshan_ani)
        {
            _hanl.SetActive(false);
        }
        if(data_New._is_lfr_cahan_ani)
        {
            _hanr.SetActive(false);
        }
    }
    /// <summary>
    /// Hides every state object, then turns on only the listed indices, so ChooseState(0,2) leaves
    /// exactly states 0 and 2 visible. An index outside the list throws.
    /// </summary>
    public void ChooseState(params int[] _state)
    {
        for (int i = 0; i < _llystate.Count; i++)
        {
            _llystate[i].SetActive(false);
        }
        for (int i = 0; i < _state.Length; i++)
        {
            _llystate[_state[i]].SetActive(true);
        }
    }
    public void Btn_ClickLLy()
    {
        if(data_New._chatState==0){
            if(!data_New._is_lfr_cahan||!data_New._is_yn_shanshan)
            {
                Pass10Service_New.instance._ChatService.PlayChat(0);
            }
            else
            {
                Pass10Service_New.instance._Pass10LLYCahanService.OpenShow();
            }
            
        }
        else if(data_New._chatState==1||data_New._chatState==2||data_New._chatState==3||data_New._chatState==4)
        {
            Pass10Service_New.instance._ChatService.PlayChat(-1);
        }
    }

    /// <summary>
    /// Kills the pending Showkey2 sequence so its callbacks cannot fire after the object is
    /// disabled.
    /// </summary>
    void OnDisable()
    {
        if(_key2seq!=null)
        {
            _key2seq.Kill();
        }
    }
    public void Showkey2()
    {
        data_New._chatState=2;
        _key2seq = DOTween.Sequence();
        _key2seq.AppendCallback(()=>{
            Pass10Service_New.instance._NPC_LLYService_pass10.ChooseState(0);
        });
        _key2seq.AppendInterval(0.6f);
        _key2seq.AppendCallback(()=>{
            Pass10Service_New.instance._NPC_LLYService_pass10.ChooseState(0,2);
            Pass10Service_New.instance._ChatService.Init();
        });
    }
}
