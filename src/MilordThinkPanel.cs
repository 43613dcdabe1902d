/*
 * Mandarin ordering puzzle window. Each MandarinModel click appends its number, and the character
 * at the current index is compared with correctOrder. A correct pick is highlighted and kept; a
 * wrong one clears every highlight and restarts from the first position. When the correct picks
 * reach the length of correctOrder, the story flags are set, the success effect plays and SetPress
 * refreshes the scene services. JumpGame reaches the same state directly.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MilordThinkPanel : ViewWindowService
{
    public List<MandarinModel> alreadyCorrectOrderModels;
    public string correctOrder;
    private int curCheckIndex = 0;

    private Pass4Data data;

    private string curOrder="";

    [Space(10)]
    public ItemsAni _jump;
    
    override protected void OpenInit() {
        data=Pass4Service.instance.data;
        JumpBool();
    }

    void JumpBool() {

        _jump.LivingBreak();
        _jump.Bron();

        // Entry 7 of the shared _IsJump array belongs to this panel's hint.
        if (!data._IsJump[7]) {
            _jump.PlayShow(() => {
                data._IsJump[7] = true;
            });
        } else {
            if (!data.isOrderMandarin) {
                _jump.PlayShow();
            }
        }
    }

    public void SetCurChooseMandarin(MandarinModel mandarinModel)
    {
        curOrder+=mandarinModel.number;

        // Only the newest character is checked, because earlier ones already matched. Example:
        // with correctOrder "312" and picks 3 then 2, index 0 matches, then '2' fails against '1'
        // and everything resets.
        if(curOrder[curCheckIndex].Equals(correctOrder[curCheckIndex]))
        {
            mandarinModel.ShowChooseState(true);
            alreadyCorrectOrderModels.Add(mandarinModel);
            curCheckIndex++;
        }
        else
        {
            for (int i = 0; i < alreadyCorrectOrderModels.Count; i++)
            {
                alreadyCorrectOrderModels[i].ShowChooseState(false);
            }
            alreadyCorrectOrderModels.Clear();
            curOrder="";
            curCheckIndex=0;
        }

        // The count only reaches correctOrder.Length through correct picks, since a wrong pick
        // resets it to 0.
        if(alreadyCorrectOrderModels.Count==correctOrder.Length)
        {
            // Chat state 4 selects the final dialogue branch in Pass2ChatService.PlayChat.
            data._chatstate=4;
            Pass4Service.instance.data.isOrderMandarin=true;

            _jump.OverPlayshow();

            // SetPress and its scene refresh run in the _zc animation callback, after the success
            // sound.
            Pass4Service.instance._zc.PlayShow(delegate{
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess,true,1);
                SetPress();
            });
        }
    }

    override protected void SetPress()
    {
        base.SetPress();
        // Refreshes the scene services only once the order is solved.
        if(data.isOrderMandarin)
        {
            Pass4Service.instance.InitView();
            Pass4Service.instance._Pass2_jfrService.choosestates( new int[]{1});
            Pass4Service.instance._Pass2_exjService.ChooseStates(new int[]{0});
            Pass4Service.instance._Pass2_dsyService.PlaytheLegAni();
            Pass4Service.instance._Pass2_chatService.init();
        }
    }

    public void ShowObj(bool isShow)
    {
        mainObj.SetActive(isShow);
    }

    public void JumpGame()
    {
        // Skips the puzzle by setting the same flags as a solve. It highlights the correct picks
        // made so far, then calls SetPress.
        data._chatstate=4;
        for (int i = 0; i < alreadyCorrectOrderModels.Count; i++)
        {
            alreadyCorrectOrderModels[i].ShowChooseState(true);
        }

        Pass4Service.instance.data.isOrderMandarin=true;
        
        SetPress();

        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess,true,1);

        _jump.OverPlayshow();
    }
}
