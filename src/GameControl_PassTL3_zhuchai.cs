/*
 * Runs a puzzle with three sliding pieces, where each of three buttons advances a fixed pair of
 * pieces by one stop. After each press OverGame is called to check for the solved arrangement. On
 * a win the data flag is set and the middle piece slides out, after which the view closes and the
 * next service opens. JumpGame reaches the same end state directly.
 */
using UnityEngine;
using DG.Tweening;

public class GameControl_PassTL3_zhuchai : GameControl_
{
    [Space(20)]
    public passTl3_zhuchai _chazi1;
    public passTl3_zhuchai _chazi2;
    public passTl3_zhuchai _chazi3;

    public PassTL3_Data_New data;
    protected override void GameInit()
    {
        data = PassTL3_Service_New.instance.data;
        _chazi1.Init();
        _chazi2.Init();
        _chazi3.Init();
    }

    protected override void DataInit()
    {
        
    }

    protected override void GameOver()
    {
        data._is_toufagameOver = true;
        // Slides piece two 100 units past its fifth stop. The view is closed, Openxin is called
        // and the chat is shown only after this 0.3 s tween completes.
        _chazi2.transform.DOLocalMoveX(_chazi2._list_pos[4]+100f, 0.3f).OnComplete(()=> { 
            PassTL3_Service_New.instance._PassTL3_ZhuchuaiService.CloseShow();
            PassTL3_Service_New.instance._PassTl3_dxj_Service.Openxin();
            PassTL3_Service_New.instance._ChatService.ShowChat();
        });
    }

    protected override bool IsGameOver()
    {
        // After Init every index lies between 1 and 5, because MoveNext increments after each
        // move. The solved state is pieces one and three at index 1 and piece two at index 5.
        if (_chazi1._curindex==1&&_chazi3._curindex==1&&_chazi2._curindex==5)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Button 1 moves pieces 1 and 2, button 2 moves pieces 1 and 3, and button 3 moves pieces 2
    /// and 3.
    /// </summary>
    public void Btn_Chazi1()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_angeMove, false);
        _chazi1.MoveNext();
        _chazi2.MoveNext();

        OverGame();
    }
    public void Btn_Chazi2()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_angeMove, false);
        _chazi1.MoveNext();
        _chazi3.MoveNext();

        OverGame();
    }
    public void Btn_Chazi3()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_angeMove, false);
        _chazi2.MoveNext();
        _chazi3.MoveNext();

        OverGame();
    }
    public override void JumpGame()
    {
        GameInit();
        // GameInit leaves piece two at index 1, and four steps take it to 5 while pieces one and
        // three stay at 1, which matches IsGameOver.
        for (int i = 0; i < 4; i++)
        {
            _chazi2.MoveNext();
        }
        GameOver();
    }
}
