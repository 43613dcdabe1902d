/*
 * Window for the think game that cross-fades from a game sprite to a texture. OpenInit loads the
 * shared data and shows the sprite with the texture hidden. If the game is already finished, it
 * switches straight to the texture before starting the game. ShowMulanSp animates the switch, and
 * closing or disabling kills that tween; closing also calls ShowBlackFlower on another service.
 */
using UnityEngine;
using DG.Tweening;

public class PassTL3_think_Service : ViewWindowService, IInit
{

    private PassTL3_Data_New data_New;

    public Gamecontrol_PassTL3_think _game;
    public UISprite _gamesp;
    public UITexture _mulansp;
    public void First_GameInit()
    {
        _gamesp.alpha = 1f;
        _gamesp.gameObject.SetActive(true);
        _mulansp.alpha = 0f;
        _mulansp.gameObject.SetActive(false);
    }
    public void TwoInit()
    {
        // Reads data_New, so this must run after OpenInit has assigned it.
        if (data_New._is_thinkgameover)
        {
            _gamesp.alpha = 0f;
            _gamesp.gameObject.SetActive(false);
            _mulansp.alpha = 1f;
            _mulansp.gameObject.SetActive(true);
        }
    }
    protected override void OpenInit()
    {
        data_New = PassTL3_Service_New.instance.data;
        First_GameInit();
        TwoInit();
        _game.StartGame();
    }
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        // Stops a running fade so it no longer writes alpha values after the window closes.
        if (_changeseq != null)
        {
            _changeseq.Kill();
        }
        PassTL3_Service_New.instance._PassTL3_lly_Service.ShowBlackFlower();
    }
    private Sequence _changeseq;
    private void OnDisable()
    {
        if (_changeseq != null)
        {
            _changeseq.Kill();
        }
    }
    public void ShowMulanSp()
    {
        // The texture is activated first because its alpha starts at 0. The sprite then fades out
        // over 0.6 s while, in parallel through Join, the texture fades in over 3 s. The sprite is
        // not deactivated here.
        _mulansp.gameObject.SetActive(true);
        _changeseq = DOTween.Sequence();
        _changeseq.Append(DOTween.To(() => { return _gamesp.alpha; },
            (xx) => { _gamesp.alpha = xx; },
            0f, 0.6f));
        _changeseq.Join(DOTween.To(() => { return _mulansp.alpha; },
            (xx) => { _mulansp.alpha = xx; },
            1f, 3f));
    }
}
