/*
 * Drives a scene's props: state objects shown by index, three _jianObjs variants, a drag object,
 * and the _yishu sprite that can fly to _endPos and then bob in place. Init resets everything to
 * the starting look. TwoInit then replays saved progress from the shared data in this order:
 * played-over, flown, JM2 finished. Tweens are kept in yishu and _seq1 so that SeqKill can stop
 * them on reset or disable.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;


public class JD1_dsyService:MonoBehaviour,IInit{
    private PassJD1_Data_New data_New;
    public List<GameObject> _list_States;
    public List<GameObject> _jianObjs;


    public GameObject _duanjianObj;
    public GameObject _duanjianDragObj;
    public GameObject _yishu;
    public AnimationCurve _yishucurve;
    private Tween yishu;
    public Vector3 _endPos;
    private Sequence _seq1;

    public void Init() {
        data_New = PassJD1_Service_New.instance.data;
        First_GameInit();
        TwoInit();
        if (_seq1!=null)
            _seq1.Kill();
    }




    
    
    public void First_GameInit()
    {
        _jianObjs[0].SetActive(true);
        _jianObjs[1].SetActive(false);
        _jianObjs[2].SetActive(false);
        _duanjianObj.SetActive(false);
        _duanjianDragObj.SetActive(false);
        _yishu.transform.localScale = Vector3.zero;
        _yishu.SetActive(false);
        _yishu.transform.localPosition = new Vector3(70, 75);
        ChangeYishuSprite("yahuanyishu_ditu");

        ChooseState(0);

        SeqKill();
    }
    /// <summary>
    /// Later checks win. With _is_JM2_Over set, _yishu ends hidden even if the two blocks before it
    /// just showed or moved it.
    /// </summary>
    public void TwoInit()
    {
        if (data_New._is_PlayOver)
        {
            _jianObjs[0].SetActive(false);
            _jianObjs[1].SetActive(false);
            _jianObjs[2].SetActive(true);
            _duanjianDragObj.SetActive(true);
            _duanjianObj.SetActive(false);
            _yishu.transform.localPosition = new Vector3(80, -150);
            _yishu.transform.localRotation = Quaternion.Euler(Vector3.zero);
            _yishu.transform.localScale = Vector3.one;
            _yishu.SetActive(true);
        }

        if (data_New._is_yishu_fly)
        {
            ChangeYishuSprite("yishu_kongzhong");
            // A 0.1 s move takes the place of the 4 s curved flight in YishuFlyAni, so reopening
            // shows the already-flown position. The chat service is initialised as well.
            _yishu.transform.DOLocalMove(_endPos, .1f).OnComplete(() =>
            {
                FlaotAni();
            });
            PassJD1_Service_New.instance._JD1_chatService.Init();
        }

        if (data_New._is_JM2_Over)
        {
            _yishu.SetActive(false);
            ChooseState(1);
        }
    }


    /// <summary>
    /// Hides every state, then shows each listed index. Called with no arguments, it leaves all
    /// states hidden, and an index past the end of _list_States throws.
    /// </summary>
    public void ChooseState(params int[] _states)
    {
        for (int i = 0; i < _list_States.Count; i++)
        {
            _list_States[i].SetActive(false);
        }
        for (int i = 0; i < _states.Length; i++)
        {
            _list_States[_states[i]].SetActive(true);
        }
    }


    private void OnDisable()
    {
        SeqKill();
    }

    private void SeqKill() {
        if (yishu != null)
        { yishu.Kill(); }
        if (_seq1 != null)
        { _seq1.Kill(); }

    }

    public void YishuFlyAni()
    {
        // The flag is set first, so TwoInit recreates the flown state on a later Init.
        data_New._is_yishu_fly = true;
        ChangeYishuSprite("yishu_kongzhong");
        PassJD1_Service_New.instance.MoveCamrea(521,true);
        yishu = _yishu.transform.DOLocalMove(_endPos, 4f).SetEase(_yishucurve).OnComplete(() =>
        {
            FlaotAni();
        });

    }
    private void FlaotAni()
    {
        _seq1 = DOTween.Sequence();
        // Both target heights are read now: a y of 100 gives 130, then back to 100. The bob
        // therefore centres on where the flight ended, and Restart on completion repeats the 3 s
        // cycle until SeqKill stops it.
        _seq1.Append(_yishu.transform.DOLocalMoveY(_yishu.transform.localPosition.y + 30, 1.5f).SetEase(Ease.Linear));
        _seq1.Append(_yishu.transform.DOLocalMoveY(_yishu.transform.localPosition.y, 1.5f).SetEase(Ease.Linear));
        _seq1.OnComplete(()=> {
            _seq1.Restart(true, -1);
        });
    }


    private void ChangeYishuSprite(string _name)
    {
        _yishu.GetComponent<UISprite>().spriteName = _name;
        _yishu.GetComponent<UISprite>().MakePixelPerfect();
    }
}
