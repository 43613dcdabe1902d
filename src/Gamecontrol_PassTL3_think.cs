/*
 * Runs a three-colour puzzle that links neighbouring grid points. Each colour starts at its source
 * point in _list_PointS. Each click handled by ExecutionLogic extends the current colour's path by
 * one neighbouring point, but only if that point still lists the colour among its _houxuantype1
 * candidates. Each step draws a segment under that colour's parent in _linsTrna and records the
 * point's index in the shared data, so DataInit can replay the clicks. A colour is complete once
 * no point lists it any more, and the game ends when all three are complete. A wrong step erases
 * the current colour's segments and its record.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Gamecontrol_PassTL3_think : GameControl_
{
    [Space(10)]
    public GameObject _line;

    /// <summary>
    /// One parent per colour index, which holds that colour's line segments so ClearAllLines can
    /// destroy them.
    /// </summary>
    public List<Transform> _linsTrna;

    [Space(20)]
    public List<Tl3_point> _list_PointSource;
    public List<Tl3_point> _list_PointS;
    /// <summary>
    /// 临时的判断线是否连接
    /// </summary>
    public List<int> _linshiLinesPanduan;

    /// <summary>
    /// Points added to the current colour's path; they are reset on a wrong step and animated when
    /// the colour completes.
    /// </summary>
    public List<Tl3_point> _pointcookies;
    public Tl3_point _PointTo;

    public List<Tl3_point> _list_points;

    /// <summary>
    /// 当前选中的颜色
    /// </summary>
    public int _curCoolr;

    /// <summary>
    /// Base sprite depth; ExecutionLogic adds the number of completed colours, so newer segments
    /// draw above older ones.
    /// </summary>
    public int _Depth = 0;

    public List<Color> _list_color;

    /// <summary>
    /// 判断颜色是否围住了
    /// </summary>
    public List<bool> _LinesBool;

    private PassTL3_Data_New _Data_New;
    public List<UISprite> _overlines;

    /// <summary>
    /// Stays false through GameInit and the replay in DataInit, so replayed clicks make no sound.
    /// </summary>
    private bool _is_can_playSound;

    protected override void GameInit()
    {
        _Data_New = PassTL3_Service_New.instance.data;

        _PointTo = null;
        _list_PointSource.Clear();
        _pointcookies.Clear();

        for (int i = 0; i < _list_points.Count; i++)
        {
            _list_points[i].Init();
        }
        // Sources are marked occupied so a path can never step back onto one, and their candidate
        // lists are emptied.
        for (int p = 0; p < _list_PointS.Count; p++)
        {
            _list_PointSource.Add(_list_PointS[p]);
            _list_PointSource[p].Isoccupy = true;
            _list_PointSource[p]._houxuantype1.Clear();
        }

        _linshiLinesPanduan.Clear();
        // Colours 0 to 2 start out pending; a colour is removed from this list when its line
        // completes.
        for (int i = 0; i < 3; i++)
        {
            _linshiLinesPanduan.Add(i);
        }

        _LinesBool = new List<bool>();
        for (int i = 0; i < 3; i++)
        {
            _LinesBool.Add(false);
        }

        //清除所有道路
        for (int i = 0; i < _linsTrna.Count; i ++)
        {
            // ClearAllLines only clears the selected colour, so the index is set to each colour in
            // turn.
            _curCoolr = i;
            ClearAllLines();
        }

        for(int i = 0; i < _overlines.Count; i++)
        {
            _overlines[i].alpha = 0;
        }

        _curCoolr = -1;
        _is_can_playSound = false;
    }//游戏初始化

    /// <summary>
    /// Undoes the selected colour's unfinished path. Each visited point is reset, and any colour
    /// already complete is taken back out of its candidates. The head returns to the source, the
    /// saved record is cleared and nothing stays selected.
    /// </summary>
    void Init()
    {
        _PointTo = null;
        for (int i= 0; i < _pointcookies.Count; i++)
        {
            _pointcookies[i].Init();
            for (int j = 0; j < _LinesBool.Count; j++)
            {
                if (_pointcookies[i]._houxuantype1.Contains(j) && _LinesBool[j])
                {
                    _pointcookies[i]._houxuantype1.Remove(j);
                }
            }
        }

        if (_curCoolr > -1)
        {
            _list_PointSource[_curCoolr] = _list_PointS[_curCoolr];
        }

        // With _curCoolr at -1, ClearData matches no branch and clears nothing.
        ClearData(_curCoolr);
        _curCoolr = -1;
    }

    protected override void DataInit()
    {
        List<int> _unfinished = null;
        foreach (var _li in new List<int>[] { _Data_New._pointscokiiesY, _Data_New._pointscokiiesB, _Data_New._pointscokiiesG })
        {
            ReadData(_li);
            // A colour left selected is unfinished; it is undone here and replayed after the others.
            if (_curCoolr != -1)
            {
                // A copy is needed because Init calls ClearData, which empties the very data list
                // _li refers to.
                _unfinished = new List<int>(_li);
                ClearAllLines();
                Init();
            }
        }
        if (_unfinished != null)
        {
            ReadData(_unfinished);
        }
        // Sound is enabled only after the saved paths have been replayed.
        _is_can_playSound = true;
    }

    protected override void GameOver()
    {
        _Data_New._is_thinkgameover = true;
        _Data_New._chatstate = 4;
        PassTL3_Service_New.instance._PssTL3_think_Service.ShowMulanSp();
    }

    protected override bool IsGameOver()
    {
        int _index = 0;
        for (int i = 0; i < _LinesBool.Count;i++)
        {
            if (_LinesBool[i]) _index++;
        }
        // Three true flags are needed, one per colour.
        if (_index == 3)
        {
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Returns false while any point still lists the colour as a candidate. Otherwise it marks the
    /// colour done, pulses the path points, fades in its overline, drops the colour from the
    /// pending list and deselects it.
    /// </summary>
    bool CurColorLineIsComplte(int _curid)
    {
        for (int i = 0; i < _list_points.Count; i++)
        {
            if (_list_points[i]._houxuantype1.Contains(_curid))
            {
                return false;
            }
        }

        if (_curCoolr < 3)
        {
            _LinesBool[_curid] = true;
        }
        for (int i = 0; i < _pointcookies.Count; i++)
        {
            ItemsAni.SmallAni_Scale(_pointcookies[i].transform);
        }
        // Tweens the overline alpha up to 1 over 0.35 seconds.
        DOTween.To(() => _overlines[_curid].alpha, _xx => _overlines[_curid].alpha = _xx, 1, 0.35f);
        _pointcookies.Clear();
        _linshiLinesPanduan.Remove(_curid);
        _curCoolr = -1;
        return true;
    }

    public override void JumpGame()
    {
        GameOver();
    }

    /// <summary>
    /// Places a segment at the midpoint of the two points. Equal _Kuan means the points differ in
    /// _Hang, so the segment is turned 90 degrees. For example, positions (0,0) and (0,2) give a
    /// segment centred at (0,1).
    /// </summary>
    public void CompareTwoPointXY(Tl3_point _pointSource, Tl3_point _pointTo, Color _co, int _depth)
    {
        if (_pointSource._Kuan == _pointTo._Kuan)
        {
            DrawLine(true, (_pointTo._GetPosition + _pointSource._GetPosition) / 2, _co, _depth);
            return;
        }
        DrawLine(false, (_pointTo._GetPosition + _pointSource._GetPosition) / 2, _co, _depth);
    }

    private void DrawLine(bool _dirction, Vector3 _pos, Color _co, int _depth)
    {
        GameObject _cur = Instantiate(_line);
        // Parents the segment under the selected colour, so _curCoolr must be 0 or more here.
        _cur.transform.SetParent(_linsTrna[_curCoolr]);
        _cur.transform.position = _pos;
        _cur.transform.localEulerAngles = new Vector3(0, 0, _dirction == true ? 90f : 0);
        _cur.transform.GetChild(0).GetComponent<UISprite>().color = _co;
        _cur.transform.GetChild(0).GetComponent<UISprite>().depth = _depth;
    }
    
    void ClearAllLines()
    {
        if (_curCoolr >= 0 && _linsTrna[_curCoolr].childCount > 0)
        {
            for (int i = _linsTrna[_curCoolr].childCount - 1; i >= 0; i--)
            {
                Destroy(_linsTrna[_curCoolr].GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Two points are neighbours only when they share _Hang and their _Kuan differs by 1, or they
    /// share _Kuan and their _Hang differs by 1. For example, (Hang 2, Kuan 3) and (2, 4) give
    /// true, while (2, 3) and (3, 4), a diagonal, give false.
    /// </summary>
    public bool CompareTwoPointsIsKiss(Tl3_point _pointsource, Tl3_point _poinrto)
    {
        //根据选中的源点位置，自动判断周围的点可不可以连线
        if (_poinrto._Hang == _pointsource._Hang)
        {
            if (_pointsource._Kuan + 1 == _poinrto._Kuan || _pointsource._Kuan - 1 == _poinrto._Kuan)
            {
                return true;
            }
        }
        if (_poinrto._Kuan == _pointsource._Kuan)
        {
            if (_pointsource._Hang + 1 == _poinrto._Hang || _pointsource._Hang - 1 == _poinrto._Hang)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Gives the first colour both points list as candidates through _aa, or -1 and false when they
    /// share none.
    /// </summary>
    bool CompareTwoPointsColorIsTrue(Tl3_point _pointsource, Tl3_point _point2, out int _aa)
    {
        //判断对了
        _aa = -1;
        for (int i = 0; i < _pointsource._houxuantype1.Count; i++)
        {
            if (_point2._houxuantype1.Contains(_pointsource._houxuantype1[i]))
            {
                _aa = _pointsource._houxuantype1[i];
                return true;
            }
        }
        return false;
    }
    bool CompareTwoPointsColorIsTrue(Tl3_point _point2)
    {
        if (_point2._houxuantype1.Contains(_curCoolr))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Handles a click on a grid point. With no colour selected, it picks the first source next to
    /// the clicked point, and a click next to no source resets. A step onto a non-neighbour or an
    /// occupied point erases the current path. A neighbour that does not list the colour changes
    /// nothing but still runs the completion check. After any step that does not reset, every
    /// pending colour is checked and OverGame is called.
    /// </summary>
    public void ExecutionLogic(Tl3_point _Pointto)
    {
        if (_curCoolr == -1)
        {
            for (int i = 0; i < _list_PointSource.Count; i++)
            {
                if (CompareTwoPointsIsKiss(_list_PointSource[i], _Pointto))
                {
                    _curCoolr = i;
                    break;
                }
            }
        }
        if (_curCoolr == -1)
        {
            ClearAllLines();
            Init();
            return;
        }
        if (!_LinesBool[_curCoolr])
        {
            if (CompareTwoPointsIsKiss(_list_PointSource[_curCoolr], _Pointto))
            {
                if (CompareTwoPointsColorIsTrue(_Pointto))
                {
                    // The colour is removed from the point even when the occupied branch below
                    // then resets the path.
                    _Pointto._houxuantype1.Remove(_curCoolr);
                    if (!_Pointto.Isoccupy)
                    {
                        // Counts the completed colours to raise this segment's depth above the
                        // earlier lines.
                        int _index = 0;
                        for (int i = 0; i < _LinesBool.Count; i++)
                        {
                            if (_LinesBool[i])
                            {
                                _index++;
                            }
                        }
                        CompareTwoPointXY(_list_PointSource[_curCoolr], _Pointto, _list_color[_curCoolr], _Depth + _index);
                        // A point shared by several colours stays open until its last candidate
                        // colour has passed through it.
                        _Pointto.Isoccupy = _Pointto._houxuantype1.Count == 0 ? true : false;
                        _list_PointSource[_curCoolr] = _Pointto;

                        _pointcookies.Add(_Pointto);

                        // Stores the point's index in _list_points, the same index ReadData later
                        // clicks.
                        FLashData(_curCoolr, _list_points.IndexOf(_Pointto));

                        if (_is_can_playSound)
                        {
                            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_muzhizhuandong);
                        }
                    }
                    else
                    {
                        ClearAllLines();
                        Init();
                        return;
                    }
                }
            }
            else
            {
                ClearAllLines();
                Init();
                return;
            }
        }
        else
        {
            // Clicking while the selected colour is already complete just deselects it.
            _curCoolr = -1;
        }
        for (int i = 0; i < _linshiLinesPanduan.Count; i++)
        {
            CurColorLineIsComplte(_linshiLinesPanduan[i]);
        }
        OverGame();
    }

    /// <summary>
    /// Colours 0, 1 and 2 map to the Y, B and G lists; any other index records nothing.
    /// </summary>
    void FLashData(int _index, int _point)
    {
        if(_index == 0)
        {
            _Data_New._pointscokiiesY.Add(_point);
        }
        if(_index == 1)
        {
            _Data_New._pointscokiiesB.Add(_point);
        }
        if(_index == 2)
        {
            _Data_New._pointscokiiesG.Add(_point);
        }
    }

    void ClearData(int _index)
    {
        if (_index == 0)
        {
            _Data_New._pointscokiiesY.Clear();
        }
        if (_index == 1)
        {
            _Data_New._pointscokiiesB.Clear();
        }
        if (_index == 2)
        {
            _Data_New._pointscokiiesG.Clear();
        }
    }

    /// <summary>
    /// Copies and empties the stored list, then clicks each stored point in order through
    /// Btn_Click. Anything recorded during the replay therefore starts from an empty list.
    /// </summary>
    void ReadData(List<int> _li)
    {
        List<int> _lis = new List<int>();
        foreach(var i in _li)
        {
            _lis.Add(i);
        }
        _li.Clear();
        if(_lis.Count != 0)
        {
            for(int i = 0; i < _lis.Count; i++)
            {
                _list_points[_lis[i]].Btn_Click();
            }
        }
    }
}
