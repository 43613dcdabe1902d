/*
 * Runs a ring puzzle in which each Jinhe2huan in _list_huan2s has an outer and an inner ring, and
 * each ring's step index is checked against _curoutstring and _curinstring. The rings start at
 * _startoutstring and _startinstring. Their indices and solved flags are then saved to and
 * restored from the shared Pass6_NewData, whose arrays are indexed in step with _list_huan2s.
 * GameOver is also reached through OvertheGame and JumpGame. It shows _fumo, plays the bagua sound
 * and animation, and deactivates this object, and the animation's end reopens the _Jinhe2Service
 * view.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameControl_pass6jinhe2 : GameControl_
{
    [Space(30f)]
    public List<Jinhe2huan> _list_huan2s;

    /// <summary>
    /// Start indices, paired by position with _list_huan2s, so each list needs an entry per ring.
    /// </summary>
    public List<int> _startoutstring;
    public List<int> _startinstring;

    /// <summary>
    /// Target indices that IsGameOver compares the rings against.
    /// </summary>
    public List<int> _curoutstring;
    public List<int> _curinstring;

    public Animator _fumoani;

    public GameObject _fumo;
    public Pass6_NewData data;

    public Sequence _seqbagua;


    public GameObject _bagua;


    protected override void GameInit()
    {
        data = Pass6_NewService.instance.data;
        _fumo.SetActive(false);
        // Places every ring at its start step, and a start list shorter than _list_huan2s makes
        // the indexer throw.
        for (int i = 0; i < _list_huan2s.Count; i++)
        {
            _list_huan2s[i].HuanoutInit(_startoutstring[i]);
            _list_huan2s[i].HuaninInit(_startinstring[i]);
        }
    }

    protected override void DataInit()
    {
        // Uses data, which GameInit assigns. On first entry the start indices are written to data
        // so later visits resume from them; otherwise the saved positions and solved markers are
        // applied to the rings.
        if (data._is_firstenterjinhe2)
        {
            data._is_firstenterjinhe2 = false;
            for (int i = 0; i < _list_huan2s.Count; i++)
            {
                data._huan2string[i, 0] = _startoutstring[i];
                data._huan2string[i, 1] = _startinstring[i];
              
            }

        }
        else
        {
            RecordMiniGameData();
        }
    }

    protected override void GameOver()
    {    
        
        Pass6_NewService.instance._Jinhe2Service._jump.OverPlayshow();
        data._is_jinhe2over = true;
        _fumo.SetActive(true);
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_baguafuxian,false);
        BaguaAni();
        gameObject.SetActive(false);
    }

    public void OvertheGame()
    {
        GameOver();
    }

    protected override bool IsGameOver()
    {
        // _count gains one for a matching outer ring and, only then, one more for a matching inner
        // ring, so with 3 rings the puzzle is solved only at 6. Each endpoint and solved flag is
        // cleared first and set again only when both rings match.
        int _count = 0;
        for (int i = 0; i < _list_huan2s.Count; i++)
        {
            _list_huan2s[i]._endpoint.SetActive(false);
            data._is_huan2over[i] = false;
            if (_list_huan2s[i].Gethuanoutjiaodu == _curoutstring[i])
            {_count += 1;
                if(_list_huan2s[i].Gethuaninjiaodu == _curinstring[i])
                {
                    _count += 1;
                    _list_huan2s[i]._endpoint.SetActive(true);
                    data._is_huan2over[i] = true;
                }
            }
        }

        if (_count == _list_huan2s.Count * 2)
        {
            return true;
        }

        return false;
    }

    public  override void SaveMiniGameData()
    {
        for (int i = 0; i < _list_huan2s.Count; i++)
        {

            // Stores current step indices and whether each endpoint is lit, which
            // RecordMiniGameData later reapplies.
            data._huan2string[i, 0] = _list_huan2s[i].Gethuanoutjiaodu;
            data._huan2string[i, 1] = _list_huan2s[i].Gethuaninjiaodu;
            data._is_huan2over[i] = _list_huan2s[i]._endpoint.activeSelf;
        }

    }

    protected override void RecordMiniGameData()
    {
        for (int i = 0; i < _list_huan2s.Count; i++)
        {
            _list_huan2s[i].HuanoutInit(data._huan2string[i, 0]);
            _list_huan2s[i].HuaninInit(data._huan2string[i, 1]);

            _list_huan2s[i]._endpoint.SetActive(data._is_huan2over[i]);
        }
    }

    public void BaguaAni()
    {
        float _alph = 0;
        float _alph1 = 1;


        // Resets scale and rotation, then over one second grows the bagua to scale 2 and turns it
        // to -60 degrees on z, while brightness rises from 0 to 1 in 0.6s.
        _seqbagua = DOTween.Sequence();
        _seqbagua.AppendCallback(() => 
        {
            _bagua.transform.localScale = Vector3.one;
            _bagua.transform.localEulerAngles = new Vector3(0, 0, 0);
        });
        _seqbagua.Append(_bagua.transform.DOScale(2, 1));
        _seqbagua.Join(DOTween.To(() => _alph, xx => _alph = xx, 1,0.6f).OnComplete(()=> 
        {
             // Fades brightness back to 0 over 0.4s as a separate tween, not part of _seqbagua.
             DOTween.To(() => _alph1, xx => _alph1 = xx, 0,0.4f).OnUpdate(()=> 
             {
                 _bagua.GetComponent<MeshRenderer>().material.SetFloat("_Brightness", _alph1);
             });
        }).OnUpdate(() => 
        {
        _bagua.GetComponent<MeshRenderer>().material.SetFloat("_Brightness", _alph);
        }));
        _seqbagua.Join(_bagua.transform.DOLocalRotate(new Vector3(0, 0, -60), 1));
        _seqbagua.OnComplete(() =>
        {
            Pass6_NewService.instance._Jinhe2Service.showopen();


        });

    }

    public void Killseq()
    {
        // Stops only _seqbagua, and does nothing if BaguaAni has never run.
        if (_seqbagua != null)
        {
            _seqbagua.Kill();
        }
    }
    public override void JumpGame()
    {
        GameOver();
    }
}
