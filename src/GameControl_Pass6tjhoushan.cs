/*
 * Runs the back-mountain scene. GameInit puts the talismans, blood sprites, banner and small
 * zombie into a hidden starting state, and DataInit restores them from the shared Pass6_NewData
 * flags. Using item 610 sets its flag, refreshes the buttons in TongjingService, then plays the
 * blood tween, the talisman burn effects and the zombie's entrance in that order, ending in
 * XjsOverInit. Using item 611 marks the pass over and plays the _tonglingani show, whose callback
 * closes the return buttons and moves on. Both DOTween sequences are kept in fields so OnDisable
 * can kill them.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameControl_Pass6tjhoushan : GameControl_
{
    //六张符咒，九个按钮
    public List<Fuzhoustuck> _list_fuzhou;
    //小僵尸
    public GameObject _xiaojiangshi;
    /// <summary>
    /// Resting local position of the zombie; XjsInit puts it here, and the entrance hops are
    /// offsets from it.
    /// </summary>
    public Vector3 _startPosXJS;
    //数据
    Pass6_NewData _data;
    //序列帧
    private Sequence _seq;
    //葫芦
    public ItemsAni _tonglingani;
    //爽操这波
    public GameObject _scbz;
    //雪丸
    [Space(20)]
    public UISprite _xuewan;
    //血
    public UISprite _blood;
    //符咒特效
    public List<Pass6_bloodEffect> _fuzhouEffs;
    //序列帧
    private Sequence _bloodseq; 

    protected override void GameInit()
    {
        _data = Pass6_NewService.instance.data;
        _tonglingani.Bron();

        _scbz.transform.localScale = Vector3.zero;
        _xiaojiangshi.SetActive(false);
        //子物体初始化
        for (int i = 0; i < _list_fuzhou.Count; i++)
        {
            _list_fuzhou[i].FuzhouInit();
        }
        _xuewan.gameObject.SetActive(false);
        _blood.gameObject.SetActive(false);
        // DaoBloodAni rotates this sprite to 45 degrees and tweens both alpha and fill to 0, so
        // all three are put back here.
        _xuewan.transform.localEulerAngles = Vector3.zero;

        _xuewan.alpha = 1;
        _blood.fillAmount = 1;
        FuzhouEffsStop();
    }

    protected override void DataInit()
    {
        // Without item 610 only the saved talisman states are restored; the flag at index i drives
        // _list_fuzhou[i], so the list needs at least as many entries as the array.
        if (!_data._is_useitem610)
        {
            ///如果不是用僵尸血，符咒状态
            for (int i = 0; i < _data._fuzhoustate.Length; i++)
            {
                if (_data._fuzhoustate[i])
                {
                    _list_fuzhou[i].ShowfuzhouFull();
                    _list_fuzhou[i].propUseButton.init(1);
                }
            }
        }
        else
        {

            // With item 610 already used, the animation is skipped. Depth 17 is the 15 from
            // XjsInit plus the 2 the entrance adds, so the zombie ends up drawn the same way.
            XjsInit();
            _xiaojiangshi.GetComponent<UISprite>().depth = 17;
            XjsOverInit();
        }

        _tonglingani.BreakGet(_data._is_useitem611, Btn_UseItem_611_End);
    }
    protected override void GameOver()
    {
    }

    protected override bool IsGameOver()
    {
        return false;
    }
    public void Btn_Useitem_610_Fial()
    {
    }

    public void Btn_Useitem_610_End()
    {
        // The flag is set before UseBtnBool, which reads it to switch _fanxiangpropuse[1].
        _data._is_useitem610 = true;
        Pass6_NewService.instance._TongjingService.UseBtnBool();
        DaoBloodAni(() => { XJSAni(); });

    }
    private void OnDisable()
    {
        if (_seq != null)
        {
            _seq.Kill();
        }
        if (_bloodseq != null)
        {
            _bloodseq.Kill();
        }
    }

    //小僵尸上场
    void XJSAni()
    {
        // Entrance: a 3 s camera shake, a hop up of 20 units in 0.3 s, right 30 in 0.4 s (depth
        // rises from 15 to 17 here), and back to the start in 0.4 s. That is about 4.1 s before
        // XjsOverInit runs.
        _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
         {

             XjsInit();
         });
        _seq.AppendCallback(() =>
        {
        });
        //震屏
        _seq.Append(Camera.main.transform.DOShakePosition(3, new Vector3(0, 2, 0), 20, 90, false, true).OnComplete(() =>
        {
            // Puts the camera's y back to 0 after the vertical shake; x and z are kept as they
            // are.
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 0, Camera.main.transform.localPosition.z);
        }));

        _seq.Append(_xiaojiangshi.transform.DOLocalMoveY(_startPosXJS.y + 20, 0.3f));
        _seq.Append(_xiaojiangshi.transform.DOLocalMoveX(_startPosXJS.x + 30, 0.4f).OnComplete(() =>
        {
            _xiaojiangshi.GetComponent<UISprite>().depth += 2;
        }));
        _seq.Append(_xiaojiangshi.transform.DOLocalMove(_startPosXJS, 0.4f));
        _seq.AppendCallback(() =>
        {
        });
        _seq.AppendCallback(() =>
        {

            XjsOverInit();
        });
    }

    public void UseBtnBool()
    {

    }
    public void Btn_Useitem_611_Fail()
    {
    }

    public void Btn_UseItem_611_End()
    {
        _data._is_useitem611 = true;
        _data._isGameOver = true;
        _tonglingani.PlayShow(() =>
        {
            Pass6_NewService.instance._TongjingService.CloseShowReturnBt();
            Pass6_NewService.instance._ShujiaService.CloseShowReturnBt();
            Pass6_NewService.instance.playMoveToEndPos();
        });
    }
    //僵尸血来临
    void DaoBloodAni(UnityAction _action = null)
    {
        // Blood timeline: rotate to 45 degrees in 0.3 s, wait 0.2 s, drain the fill in 0.45 s,
        // then fade _xuewan in 0.45 s. The burn effects and the optional _action follow 1.4 s in.
        _bloodseq = DOTween.Sequence();
        _bloodseq.AppendCallback(() =>
        {
            _xuewan.gameObject.SetActive(true);
        });
        _bloodseq.Append(_xuewan.transform.DOLocalRotate(new Vector3(0, 0, 45), 0.3f));
        _bloodseq.AppendCallback(() =>
        {
            _blood.gameObject.SetActive(true);
        });
        _bloodseq.AppendInterval(0.2f);
        _bloodseq.Append(DOTween.To(() => _blood.fillAmount, xx => _blood.fillAmount = xx, 0, 0.45f));
        _bloodseq.Append(DOTween.To(() => _xuewan.alpha, xx => _xuewan.alpha = xx, 0, 0.45f));
        _bloodseq.OnComplete(() =>
        {
            FuzhouEffsPlay();
            if (_action != null)
            {
                _action();
            }
        });
    }

    void FuzhouEffsPlay()
    {
        for (int i = 0; i < _fuzhouEffs.Count; i++)
        {
            _fuzhouEffs[i].PlayEffect();
        }
    }
    void FuzhouEffsStop()
    {
        for (int i = 0; i < _fuzhouEffs.Count; i++)
        {
            _fuzhouEffs[i].StopPlay();
        }
    }


    void XjsInit()
    {
        _xiaojiangshi.GetComponent<UISprite>().depth = 15;
        _xiaojiangshi.transform.localPosition = _startPosXJS;
        _xiaojiangshi.SetActive(true);

        _scbz.transform.localScale = Vector3.zero;


        for (int i = 0; i < _list_fuzhou.Count; i++)
        {
            _list_fuzhou[i].CloseAll();
        }

    }


    /// <summary>
    /// Sets _is_XJS_moveover and pops the banner to scale 300x150 over 0.6 s, then settles it at
    /// 200x100 over another 0.6 s.
    /// </summary>
    void XjsOverInit()
    {
        _data._is_XJS_moveover = true;
        _scbz.transform.DOScale(new Vector3(300, 150, 0), 0.6f).OnComplete(() =>
        {
            _scbz.transform.DOScale(new Vector3(200, 100, 0), 0.6f);

        });
    }
}
