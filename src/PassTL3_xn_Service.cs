/*
 * Controls a bird and the droppings it spawns. Once the toufa game is over, BridShow shows the
 * bird in state 0. Clicking in state 0 with an item selected consumes the item, sets the number of
 * droppings, spawns the first and starts flying. Other clicks show a hint. The BridEn, A1 and A2
 * methods change _xnState, the sprite frames and the looping wing-flap sequence. Btn_Lashi spawns
 * one dropping per call until the count is reached.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PassTL3_xn_Service : MonoBehaviour, IInit
{
    public ChatModule_pass11_1 _chat_xn;
    public NGUIAtlas _altas;
    private PassTL3_Data_New data_New;

    [Space(20)]
    public Vector3 _stsartPos;

    public Animator _Xn_Ani;
    public int _czCount;
    private int _addcount;
    public GameObject _shiObj;
    public Transform _shiTran;

    public Transform _n;

    [Space(10)]
    public UISprite _bridSprite;

    private Sequence _seq;
    public BoxCollider _bridBox;

    private bool _is_canjump;

    public void Btn_wanteat()
    {
        _chat_xn.ShowSprite_tupian(_altas);
    }

    public void Init()
    {
        data_New = PassTL3_Service_New.instance.data;
        First_GameInit();
        TwoInit();
        _czCount = 0;
        _addcount = 0;
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_pass20_paidachibang.name);
    }

    void OnDisable()
    {
        KillSeq();
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_pass20_paidachibang.name);
    }

    public void First_GameInit()
    {
        // Returns the bird to its start and destroys any droppings left from before.
        transform.localPosition = _stsartPos;
        if (_shiTran.transform.childCount > 0)
        {
            for (int i = _shiTran.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(_shiTran.transform.GetChild(i).gameObject);
            }
        }
        // Toggling active runs OnDisable, which kills the flap sequence and stops its sound.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void TwoInit()
    {
        if (data_New._is_toufagameOver)
        {
            BridShow();
        }
    }

    public void BridShow()
    {
        _is_canjump = true;
        ChangeSpriteForBridFlying("fly");
        _Xn_Ani.SetTrigger("ishow");
        data_New._xnState = 0;
        KillSeq();
    }

    public void BridJump()
    {
        if (data_New._xnState == 0)
        {
            if(InventoryManager.instance.curChooseItem != null)
            {
                _is_canjump = false;
                // The dropping count comes from the item id; for example, id 2002 gives 3.
                _czCount = InventoryManager.instance.curChooseItem.Inventory.Id - 1999;
                PassTL3_propadd.instance.RemoveProp();
                // The first dropping is spawned at once; later clicks in state 2 add the rest.
                Btn_Lashi();
                BridFly1();
            }else if (_is_canjump)
            {
                {
                    _chat_xn.ShowSprite_tupian(_altas);
                    _Xn_Ani.SetTrigger("isjump");
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_niaojiao);
                }
            }
        }

        // These are separate checks, so a click in state 1 runs BridFly2, which sets state 2, and
        // Btn_Lashi then runs in the same call.
        if (data_New._xnState == 1)
        {
            BridFly2();
        }

        if (data_New._xnState == 2)
        {
            Btn_Lashi();
        }
    }

    public void BridFly1()
    {
        _Xn_Ani.SetTrigger("isfly1");
        BridFlyAni();
    }

    public void BridFly2()
    {
        _Xn_Ani.SetTrigger("isfly2");
        data_New._xnState = 2;
        BridFlyAni();
    }

    public void BridEn1()
    {
        ChangeSpriteForBridFlying("defalut");
        _Xn_Ani.SetTrigger("isen1");
        KillSeq();
    }

    public void BridEn2()
    {
        _Xn_Ani.SetTrigger("isen2");
        data_New._xnState = 1;
        KillSeq();
        ChangeSpriteForBridFlying("defalut");
    }

    /// <summary>
    /// Ends the cycle by showing the bird again in state 0, clearing the saved state and counter,
    /// and resetting both counts.
    /// </summary>
    public void BridEn3()
    {
        _Xn_Ani.SetTrigger("isen3");
        BridShow();
        CloseData();
        _czCount = 0;
        _addcount = 0;
        KillSeq();
    }

    public void A1()
    {
        KillSeq();
        ChangeSpriteForBridFlying("fly");
    }

    public void A2()
    {
        BridFlyAni();
    }
    /// <summary>
    /// Each call spawns one dropping at _n's position under _shiTran until _addcount reaches
    /// _czCount.
    /// </summary>
    public void Btn_Lashi()
    {
        if (_addcount < _czCount)
        {
            GameObject _cur = Instantiate(_shiObj);
            _cur.transform.SetParent(_shiTran);
            _cur.transform.position = _n.position;
            _cur.GetComponent<PassTL3_xn_shiService>().Init();
            _addcount++;
        }
    }

    private void CloseData()
    {
        data_New._xnState = 0;
        data_New._chongzicount = 0;
    }

    #region ShiF
    /// <summary>
    /// Cycles the frames flystart, fly and flyend at 0.2-second steps, playing the flap sound on
    /// flyend. When it completes, it restarts itself, so it loops until KillSeq. Auto-kill is off
    /// so Restart still works after completion.
    /// </summary>
    public void BridFlyAni()
    {
        _seq = DOTween.Sequence();
        _seq.SetAutoKill(false);
        _seq.AppendInterval(0.2f);
        _seq.AppendCallback(delegate
        {
            ChangeSpriteForBridFlying("flystart");
        });
        _seq.AppendInterval(0.2f);
        _seq.AppendCallback(delegate
        {
            ChangeSpriteForBridFlying("fly");
        });
        _seq.AppendInterval(0.2f);
        _seq.AppendCallback(delegate
        {
            ChangeSpriteForBridFlying("flyend");
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_pass20_paidachibang);
        });
        _seq.OnComplete(delegate
        {
            _seq.Restart();
        });
    }

    private void ChangeSpriteForBridFlying(string _spritename)
    {
        _bridSprite.spriteName = _spritename;
    }
    #endregion
    /// <summary>
    /// Killing and clearing the field makes repeat calls do nothing.
    /// </summary>
    private void KillSeq()
    {
        if (_seq != null)
        {
            _seq.Kill();
            _seq = null;
        }
    }

}
