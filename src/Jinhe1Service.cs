/*
 * Controls a locked box view made of a closed lid, an open state and a minigame panel
 * (_minigamebody) that scales in and out from _minigamePos. OpenInit resets the visuals and
 * reopens the box if Pass6_NewData._is_jinhe1Over is already set, then starts _gamecontrol. When
 * the ring puzzle ends, GameControl_Pass6jinhe1 calls showopen. That sets the flag, hides the
 * panel, and slides _close to the position of _closezhanwei before swapping to _open.
 */
using UnityEngine;
using DG.Tweening;

public class Jinhe1Service : ViewWindowService,IInit
{
    [Space(30)]
    public GameObject _close;
    public GameObject _open;
    public GameObject _minigamebody;
    public GameObject _closezhanwei;
    public Vector3 _minigamePos;
   
    public GameControl_Pass6jinhe1 _gamecontrol;
    private Pass6_NewData data ;

    public PropButtonService[] propButtons;
    public ItemsAni _jump;
    [Space(20)]
    public BookService _bookservice;


    /// <summary>
    /// Resets _jump and replays its show animation only while the box is still locked.
    /// </summary>
    void JumpBool()
    {
        _jump.Bron();
        _jump.LivingBreak();
        if (data._is_jinhe1Over)
        {
            return;
        }
        else
        {
            _jump.PlayShow();
        }
    }



    protected override void OpenInit()
    {
        _jump.Bron();
        _jump.LivingBreak();
        data = Pass6_NewService.instance.data;
        First_GameInit();
        TwoInit();
        // Called after TwoInit, so a box that is already open is shown before the puzzle starts.
        _gamecontrol.StartGame();
    }

    public void Btn_Enter_minigame()
    {

        JumpBool();
        // Activates the panel first, then moves it to the origin in 0.3s while scaling it to 1
        // over 0.6s.
        Sequence jinheSeq = DOTween.Sequence();
        jinheSeq.AppendCallback(delegate
        {
            this._minigamebody.SetActive(true);
            
        });
        jinheSeq.Append(_minigamebody.transform.DOLocalMove(Vector3.zero, 0.3f));
        jinheSeq.Join(_minigamebody.transform.DOScale(1, 0.6f));
    }
    public void Btn_Close_minigame()
    {
        Sequence jinheSeq = DOTween.Sequence();
        jinheSeq.AppendCallback(delegate
        {
            // Snaps the panel to full size at the origin before shrinking it toward _minigamePos,
            // and deactivates it only once the tween completes.
            _minigamebody.transform.localScale = Vector3.one;
             _minigamebody.transform.localPosition = Vector3.zero;

        });
        jinheSeq.Append(_minigamebody.transform.DOLocalMove(_minigamePos, 0.3f));
        jinheSeq.Join(_minigamebody.transform.DOScale(0, 0.6f));
        jinheSeq.OnComplete(delegate
        {
            this._minigamebody.SetActive(false);

        });
    }
    public void Btn_Open_MaoshanBook()
    {
        _bookservice.OpenBook();
        // Marks entry 1 of _islookbooks as seen.
        data._islookbooks[1] =true;
    }


    public void showopen()
    {
        data._is_jinhe1Over = true;
        _minigamebody.SetActive(false);
        // _open is shown when the tween starts, and _close is hidden once it ends.
        _close.transform.DOLocalMove(this._closezhanwei.transform.localPosition, 0.6f).OnPlay(delegate {

            _open.SetActive(true);
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_openxiangzi);
        }).OnComplete(delegate {

            _close.SetActive(false);
            ItemsAni.SmallAni_Scale(_open.transform, 0.3f);
        });
    }

    public void First_GameInit()
    {
        for (int i = 0; i < propButtons.Length; i++)
        {
            propButtons[i].init(data._propHandPicDic[propButtons[i].propId]);
        }

        _close.SetActive(true);
        _close.transform.localPosition = Vector3.zero;
        _open.SetActive(false);
        _minigamebody.SetActive(false);
        _minigamebody.transform.localScale = Vector3.zero;
        _minigamebody.transform.localPosition=this._minigamePos;
    }
    public void TwoInit()
    {
        if (data._is_jinhe1Over)
        {
            showopen();
        }
    }
    public void FlaseNote()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_putFireWoood);
        GuidanceNotesService.instance.play("被锁住了");
    }
}
