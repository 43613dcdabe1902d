/*
 * Manages a second box view whose puzzle state lives in the GameControl_pass6jinhe2 held in
 * _ganmecontrol. OpenInit starts that game control before resetting _open, _close and the minigame
 * panel. If Pass6_NewData._is_jinhe2over is set, it asks the control to finish the game and
 * disables the enter button. showopen hides the panel, shakes the parent of _open, then lifts
 * _close and slides it aside. The control's sequence is killed on close or disable.
 */
using UnityEngine;
using DG.Tweening;

public class Jinhe2Service : ViewWindowService,IInit
{
    [Space(30)]
    public GameObject _open;
    public GameObject _close;
    public GameObject _minigame;
    public Vector3 _minigamePos;
    public UIButton _btn_enterminigame;
    public PropButtonService propButton;
    public ItemsAni _jump;
    [Space(20)]
    private Pass6_NewData data;
    public GameControl_pass6jinhe2 _ganmecontrol;
    void Jumpbool()
    {
        _jump.Bron();
        _jump.LivingBreak();
        // Once the box is over, the jump animation is reset but not replayed.
        if (data._is_jinhe2over)
        {
            return;
        }
        _jump.PlayShow();
    }

    protected override void OpenInit()
    {
        _jump.Bron();
        _jump.LivingBreak();
        data = Pass6_NewService.instance.data;
        // Here the game starts before the visual reset, whereas Jinhe1Service starts its game
        // last.
        _ganmecontrol.StartGame();
        First_GameInit();
        TwoInit();
    }
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        _ganmecontrol.Killseq();
    }

    private void OnDisable()
    {
        _ganmecontrol.Killseq();
    }
    public void First_GameInit()
    {
        propButton.init(data._propHandPicDic[propButton.propId]);

        _open.SetActive(true);
        _close.SetActive(true);

        _open.transform.localPosition = Vector3.zero;
        _close.transform.localPosition = Vector3.zero;
        _close.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Also resets the parent's rotation, which showopen shakes.
        _close.transform.parent.localEulerAngles = new Vector3(0, 0, 0);
        this._btn_enterminigame.enabled = true;
        this._minigame.SetActive(false);
       
        this._minigame.transform.localScale = Vector3.zero;


    }
    public void TwoInit()
    {
        if (data._is_jinhe2over)
        {
            _ganmecontrol.OvertheGame();
            // The enter button is disabled so a finished box cannot reopen the panel.
            this._btn_enterminigame.enabled = false;

        }
    }
    public void Btn_Enter_minigame()
    {
        Jumpbool();
        Sequence jinheSeq = DOTween.Sequence();
        jinheSeq.AppendCallback(delegate
        {
            this._minigame.SetActive(true);

        });
        jinheSeq.Append(_minigame.transform.DOLocalMove(Vector3.zero, 0.3f));
        jinheSeq.Join(_minigame.transform.DOScale(1, 0.6f));
    }
    public void showopen()
    {
        this._minigame.SetActive(false);
        this._btn_enterminigame.enabled = false;
        Sequence jinheSeq = DOTween.Sequence();
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_openxiangzi);
        // Five 0.08s steps rock the parent between -7 and 7 degrees and back to 0, about 0.4s in
        // total.
        jinheSeq.Append(_open.transform.parent.DOLocalRotate(new Vector3(0, 0, -7), 0.08f));
        jinheSeq.Append(_open.transform.parent.DOLocalRotate(new Vector3(0, 0, 7), 0.08f));
        jinheSeq.Append(_open.transform.parent.DOLocalRotate(new Vector3(0, 0, -7), 0.08f));
        jinheSeq.Append(_open.transform.parent.DOLocalRotate(new Vector3(0, 0, 7), 0.08f));
        jinheSeq.Append(_open.transform.parent.DOLocalRotate(new Vector3(0, 0, 0), 0.08f));

        // The lid then rises to y 20 in 0.3s, and rotates to -12 degrees while moving to x 400
        // over 0.45s.
        jinheSeq.Append(_close.transform.DOLocalMoveY(20,0.3f));
        jinheSeq.Append(_close.transform.DOLocalRotate(new Vector3(0, 0, -12), 0.45f).OnComplete(() =>
        {
            
        }));
        jinheSeq.Join(_close.transform.DOLocalMoveX(400,0.45f));
    }
    public void FlaseNote()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_putFireWoood);
        GuidanceNotesService.instance.play("被锁住了");
    }
}
