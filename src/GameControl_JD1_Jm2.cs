/*
 * Runs a grid chase mini-game with four rows of column anchors. A target (_xin) sits in row 0, and
 * a foot starts in row 3 and is moved left or right by buttons. When a move ends under the
 * target's column, the foot steps up one row and the target jumps to another column. Reaching row
 * 0 under the target ends the game. GameInit must run before any button press, because it builds
 * the row list that every move indexes into.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameControl_JD1_Jm2 : GameControl_ {

    public List<Transform> _group0;
    public List<Transform> _group1;
    public List<Transform> _group2;
    public List<Transform> _group3;
    /// <summary>
    /// Rows by index: 0 is _group0, where _xin sits, and 3 is _group3, where the foot starts. Each
    /// row is indexed by column 0 to 3.
    /// </summary>
    private List<List<Transform>> _list_trna;
    public Transform _xin;
    public Transform _Foot;
    [Space(20)]
    public int _xin_lie;
    public int _foot_hang;
    public int _foot_lie;
    [Space(10)]
    private PassJD1_Data_New data_New;
    
    protected override void GameInit()
    {
        data_New = PassJD1_Service_New.instance.data;

        // Random.Range with ints excludes 4, so columns run 0 to 3. The foot starts in row 3, in a
        // column other than the target's.
        int _rand = Random.Range(0, 4);
        _xin_lie = _rand;
        _xin.transform.DOMove(_group0[_rand].position, .4f);

        int _rand1 = ChooseDifrentNumber(_rand, 0, 4);
        _foot_lie = _rand1;
        _foot_hang = 3;
        _Foot.transform.DOMove(_group3[_rand1].position, .4f);
        _list_trna = new List<List<Transform>>();
        _list_trna.Add(_group0);
        _list_trna.Add(_group1);
        _list_trna.Add(_group2);
        _list_trna.Add(_group3);
    }

    protected override void GameOver()
    {
        // JD1_dsyService.TwoInit reads _is_JM2_Over, hides _yishu and shows state 1, the same
        // state the callback below sets.
        data_New._is_JM2_Over = true;
        data_New._ChatStates = 3;

        PassJD1_Service_New.instance._JD1_jm2Service.ButtonClick_Close();

        PassJD1_Service_New.instance._zc.PlayShow(delegate {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_luoshui);
            PassJD1_Service_New.instance._JD1_dsyService.ChooseState(1);
            PassJD1_Service_New.instance._JD1_exjService.ChooseState(1);
            PassJD1_Service_New.instance._JD1_jfrService.ChooseState(1) ;
            PassJD1_Service_New.instance._JD1_chatService.Init1();
        },

        ()=> { PassJD1_Service_New.instance.MoveCamrea(770,true); },true);
    }

    /// <summary>
    /// True only after MoveFoot has already put the foot into row 0 in the target's column. From
    /// row 3 that takes three matching moves: 3→2, 2→1, 1→0.
    /// </summary>
    protected override bool IsGameOver()
    {
        if (_foot_hang == 0 && _foot_lie == _xin_lie)
        {
            
            return true;
        }
        else
            return false;
    }


    /// <summary>
    /// Returns 0 whenever _notindex is not 0, because the loop test fails at once. Only for
    /// _notindex 0 does it draw Random.Range(_minindex, _maxindex) until the draw differs, giving
    /// 1, 2 or 3 for the range 0 to 4.
    /// </summary>
    private int ChooseDifrentNumber(int _notindex, int _minindex, int _maxindex)
    {
        int _index = 0;
        for (; _index == _notindex; _index = Random.Range(_minindex, _maxindex))
        {
        }
        return _index;
    }







    public void  Btn_Left()
    {
        if (_foot_lie > 0)
        {
            // _foot_lie changes before the tween starts, so a second press during the move checks
            // its bound against the new column.
            _Foot.transform.DOMove(_list_trna[_foot_hang][--_foot_lie].transform.position, .4f).OnComplete(()=> {
                GameSoundManager.instance.playOneShot( GameSoundManager.instance.audioDic.audioClip_one_button);
                TheFootLieIsEquesTheXin();
            });
        }
    }
   public void Btn_Right()
    {

        if (_foot_lie <3)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
            _Foot.transform.DOMove(_list_trna[_foot_hang][++_foot_lie].transform.position, .4f).OnComplete(()=> {
                TheFootLieIsEquesTheXin();
            });

        }
    }


    private void TheFootLieIsEquesTheXin()
    {
        if (_foot_lie == _xin_lie)
        {
            // The foot moves up a row at once; the game-over check runs next, with the row
            // already set.
            MoveFoot(_foot_hang - 1, _foot_lie);
            if (IsGameOver())
            {
                GameOver();
            }
            else
            {
                MoveXin(_xin_lie);
            }

        }



    }


    private void MoveFoot(int _hang,int _lie, UnityEngine.Events.UnityAction _action = null)
    {
        // Does nothing for a row below 0. _foot_hang and _foot_lie change right away, before the
        // tween runs.
        if (_hang >= 0)
        {
            _foot_hang = _hang;
            _foot_lie = _lie;
            _Foot.transform.DOMove(_list_trna[_hang][_lie].transform.position, .4f).OnComplete(() => {
                if (_action != null)
                    _action();
                });
        }
    }
    private void MoveXin(int _lie, UnityEngine.Events.UnityAction _action = null)
    {
        _xin_lie = ChooseDifrentNumber(_lie, 0, 4);
        _xin.transform.DOMove(_group0[_xin_lie].position, .4f).OnComplete(() => {
            if (_action != null)
                _action();
        });
    }


    /// <summary>
    /// Skips play: it sets the foot to row 0 in the target's column and calls OverGame once the
    /// tween ends.
    /// </summary>
    public override void JumpGame()
    {
        MoveFoot(0, _xin_lie,()=>{OverGame();});
    }
}
