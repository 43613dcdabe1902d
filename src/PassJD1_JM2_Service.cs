/*
 * Hosts the grid mini-game's window. Opening enables scrolling, starts the GameControl_JD1_Jm2
 * game and replays the _jump animation. While _isAllowYoyo is true, Update scrolls the floor and
 * grass objects downward and wraps each one back to the top, so they loop without end. JumpGame
 * hands off to the game's skip path.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassJD1_JM2_Service : ViewWindowService {

    private PassJD1_Data_New data_New;
    public bool _isAllowYoyo;
    public float _speed;
  
    [Header("地板")]
    //地板
    [Space(20)]
    public float _maxF;
    public float _minF;
    [Header("草丛")]
    //草丛
    [Space(20)]
    public float _maxG;
    public float _minG;

    public List<GameObject> _xunhuanObjs_F;
    public List<GameObject> _xunhuanObjs_G;

    [Space(20)]
    public GameControl_JD1_Jm2 _game;
    public ItemsAni _jump;
   

    protected override void OpenInit()
    {
        data_New = PassJD1_Service_New.instance.data;
        _isAllowYoyo = true;
        _game.StartGame();
        JumpBool();
    }
    private void Update()
    {
        if (_isAllowYoyo)
        {
            for (int i = 0; i < _xunhuanObjs_F.Count; i++)
            {
                // Translate moves the object in its own space, while the wrap test reads
                // localPosition y. An object at or below the minimum is set to the maximum and
                // keeps its x: with _minF -300 and _maxF 300, it jumps from -300 to 300.
                _xunhuanObjs_F[i].transform.Translate(Vector3.down * Time.deltaTime * _speed);
                if (_xunhuanObjs_F[i].transform.localPosition.y <= _minF)
                {
                    _xunhuanObjs_F[i].transform.localPosition = new Vector3(_xunhuanObjs_F[i].transform.localPosition.x, _maxF, 0);
                }
            }
            for (int i = 0; i < _xunhuanObjs_G.Count; i++)
            {
                _xunhuanObjs_G[i].transform.Translate(Vector3.down * Time.deltaTime * _speed);
                if (_xunhuanObjs_G[i].transform.localPosition.y <= _minG)
                {
                    _xunhuanObjs_G[i].transform.localPosition = new Vector3(_xunhuanObjs_G[i].transform.localPosition.x, _maxG, 0);
                }
            }
        }
       

    }




    /// <summary>
    /// 播放 "” 或者跳
    /// </summary>
   private void JumpBool()
    {
        _jump.LivingBreak();
        _jump.Bron();
        // Only the first showing gets the callback that sets _is_JumpJM2; later showings run
        // PlayShow without it.
        if (!data_New ._is_JumpJM2) {
            _jump.PlayShow(()=>{ data_New ._is_JumpJM2 = true;
                });
        }
        else {
        _jump.PlayShow();
        } 

    }

    public void JumpGame()
    {
        _game.JumpGame();
    }
}
