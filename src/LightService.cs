/*
 * Lets the player drag-rotate this object to aim a reflection once
 * Pass6_NewData._zhezhaomovedCount reaches 2. While the object is pressed, Update turns the z
 * angle 5 degrees per second toward the side of the press point and PosLimit clamps it. MoveJingzi
 * maps the angle onto _l2's rotation and _fanshe's x position. When _fanshe lands between
 * _endPosMin and _endPosMax, Moverover fixes the angle at 350.2, disables _bg, hides _fanshe, sets
 * _is_jingziMoveOver and drops _huakuang with a bounce. JingziInit resets the view and replays
 * that end state if the flag was saved.
 */
using UnityEngine;
using DG.Tweening;
public class LightService : MonoBehaviour,IInit
{
    public GameObject _l1;
    public GameObject _l2;
    public GameObject _fanshe;
    public BoxCollider _bg;
    public bool _iscanmove;
    [Space(30)]
    public int _roateoffice;
    public int _addoffice;
    public float _minJiaodu;
    public float _maxJiaodu;

    public float _l2Strtpos;

    public float _timeaddoffice;

    [Space(5)]
    private Vector3 _satrtPos;
    private Pass6_NewData data;
    [Space(5)]
    public float _endPosMin;
    public float _endPosMax;

    public Vector3 _fansheStrtPos;


    [Space(30)]
    public GameObject _huakuang;
    public Vector3 _startPosHK;
    public Vector3 _endPosHK;

    void MoveJingzi(float _root)
    {
        if (data._zhezhaomovedCount >= 2)
        {
            // Only angles between 320 and 360 are mapped. For example, z 350 gives an offset of
            // 10, so _l2 turns to _l2Strtpos + 10*_roateoffice (rounded) and _fanshe moves to
            // _fansheStrtPos.x - 10*_addoffice.
            if (_root > 320 && _root < 360)
            {
                _l2.transform.localEulerAngles = new Vector3(0, 0, this._l2Strtpos + Mathf.RoundToInt((360 - Mathf.Abs(_root)) * _roateoffice));
                _fanshe.transform.localPosition = new Vector3(_fansheStrtPos.x - (360 - Mathf.Abs( _root)) * _addoffice,_fanshe.transform.localPosition.y, 0);

            }
        }
    }
    private void FixedUpdate()
    {
        // Reapplies the mapping every physics step from the current angle, so _l2 and _fanshe
        // follow the angle even without input.
        MoveJingzi(this.transform.eulerAngles.z) ;
    }
    void Update()
    {
        if (data._zhezhaomovedCount >= 2)
        {
            if (_iscanmove)

            {
                Vector3 aimpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                 
                PosLimit();
                // Compares against the point captured in OnPress rather than the previous frame,
                // so the turn keeps its direction while the pointer stays on one side.
                if (aimpos.x> _satrtPos.x)
                {
                    transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z+Time.deltaTime * 5);
                    MoveJingzi(transform.eulerAngles.z);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z - Time.deltaTime * 5);
                    MoveJingzi(transform.eulerAngles.z);
                }
                IsEnd();
            }
        }
    }
    public void OnPress()
    {
        _iscanmove = true;
        _satrtPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    public void OnRelese()
    {
        _iscanmove = false;
    }
    void PosLimit()
    {
        // eulerAngles.z reads from 0 to 360. The first check snaps small positive turns above
        // _minJiaodu back to _minJiaodu, and the second snaps angles between 181 and _maxJiaodu up
        // to _maxJiaodu.
        if(this.transform.eulerAngles.z> _minJiaodu&this.transform.eulerAngles.z < 179)
        {
            this.transform.eulerAngles =new Vector3(0,0, _minJiaodu);
        }
        if (this.transform.eulerAngles.z < _maxJiaodu & this.transform.eulerAngles.z >   181)
        {
            this.transform.eulerAngles = new Vector3(0, 0, _maxJiaodu);
        }
    }
    void IsEnd()
    {
        if (_fanshe.transform.localPosition.x<_endPosMax && _fanshe.transform.localPosition.x > _endPosMin)
        {
            _iscanmove = false;
            Moverover();
        }
    }

    void Moverover()
    {
        // Forces the mapping for the fixed end angle 350.2, an offset of 9.8 from 360.
        MoveJingzi(350.2f);
        this.transform.eulerAngles = new Vector3(0, 0,350.2f);
        this._bg.enabled = false;
        this._fanshe.GetComponent<UISprite>().alpha = 0;
        data._is_jingziMoveOver = true;
        JingkuangAni();
    }

    private  void JingkuangAni()
    {
        Sequence JinzikuangSeq = DOTween.Sequence();
        JinzikuangSeq.AppendCallback(delegate {
            this._huakuang.transform.localPosition =_startPosHK;
            this._huakuang.transform.localEulerAngles = new Vector3(0, 0, 0);
        });
        // Append returns the sequence, so SetEase applies to the whole sequence. The 10-degree
        // turn is inserted at 0.9s, overlapping the last 0.3s of the 1.2s drop.
        JinzikuangSeq.Append(this._huakuang.transform.DOLocalMoveY(_endPosHK.y, 1.2f)).SetEase(Ease.OutBounce);
        JinzikuangSeq.Insert(0.9f, this._huakuang.transform.DORotate(new Vector3(0,0,10), 0.3f));
     
    }
    public void JingziInit()
    {
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        // data is fetched here, so First_GameInit has to run before Update or TwoInit read it.
        data = Pass6_NewService.instance.data;
        this.transform.eulerAngles = new Vector3(0, 0, 0);
        this._fanshe.transform.localPosition = this._fansheStrtPos;
        this._fanshe.GetComponent<UISprite>().alpha = 1;
        this._l2.transform.eulerAngles = new Vector3(0, 0, this._l2Strtpos);
        this._bg.enabled = true;
        this._huakuang.transform.localPosition = _startPosHK;
        this._huakuang.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void TwoInit()
    {
        if (data._is_jingziMoveOver)
        {
            Moverover();
        }
    }
}
