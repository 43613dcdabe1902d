/*
 * Runs a window in which inventory item 1403 removes the _ZZ object. Clicking the mesh with any
 * other item, or none, shakes _zhizhu. With 1403 selected, the item is consumed, the shared flag
 * is set, and a fire animation plays before _ZZ is hidden. OpenInit resets the scene, and TwoInit
 * hides _ZZ at once if 1403 was already used.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class PassJD1_JS_Service : ViewWindowService,IInit {
    private PassJD1_Data_New data_New;
    public PropButtonService propButton;
    private Sequence _seq;
    [Space(10)]
    public Transform _zhizhu;
    public UITexture _zhuzhiSP;
    public GameObject _ZZ;
    [Space(20)]
    public GameObject _shuzhiFire;
    public UITexture _shuzhiSp;
    public Vector3 _shuzhiFireStartPos;
    public Vector3 _shuzhiFireEndPos;
    public Vector3 _shuzhiFireMidPos;

    private bool _is_can_click;
    protected override void OpenInit()
    {
        data_New = PassJD1_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    /// <summary>
    /// Kill does not run OnComplete, so closing mid-animation leaves _ZZ showing. TwoInit hides it
    /// on the next open, because _is_useitem1403 was set before the animation started.
    /// </summary>
    public override void CloseShow(bool isReturnRoLastView = true) {
        base.CloseShow(isReturnRoLastView);
        KillSeq();
    }

    public void First_GameInit()
    {
        propButton.init(data_New._propHandPicDic[propButton.propId]);
        _zhizhu.transform.localPosition = Vector3.zero;
        _zhuzhiSP.alpha = 1;
        _ZZ.SetActive(true);
        _shuzhiFire.SetActive(false);
        _shuzhiSp.alpha = 1;
        _is_can_click = true;
    }
    public void TwoInit()
    {
        if (data_New._is_useitem1403) {
            _ZZ.SetActive(false);
        }
    }


    public void Btn_ClickMesh()
    {

        InventoryItem _item = InventoryManager.instance.curChooseItem;
        // Any item other than 1403, or no item, gives the shake. _is_can_click blocks a new shake
        // until the 0.45 s one ends and the scale is reset to one.
        if (_item == null || _item.Inventory.Id != 1403)
        {

            if (_is_can_click)
            {
                _is_can_click = false;
                _zhizhu.transform.DOShakeScale(.45f, .45f, 10, 90, true).OnComplete(() => {
                    _is_can_click = true;
                    _zhizhu.transform.localScale = Vector3.one;
                });
            }
        }
        else if (_item.Inventory.Id == 1403)
        {

            data_New._is_useitem1403 = true;
            GameSoundManager.instance.playOneShot( GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
            InventoryManager.instance.RemoveInventoryItem(_item);
            data_New._propList.Remove(_item.Inventory.Id);
            UseAni();

        }
    }

    private void UseAni() {

        // The fire swings start→end→mid→end→mid on 0.3 s and 0.45 s legs, then _zhuzhiSP fades
        // over 0.45 s. Finally the fire rises to the end y plus 20 while fading itself: about 2.25
        // s before _ZZ is hidden.
        _seq = DOTween.Sequence();
        _seq.AppendCallback(() => {
            _shuzhiFire.SetActive(true);
            _shuzhiFire.transform.localPosition = _shuzhiFireStartPos;
        });
        _seq.Append(
            _shuzhiFire.transform.DOLocalMove(_shuzhiFireEndPos, .3f)
            );
        _seq.Append(
            _shuzhiFire.transform.DOLocalMove(_shuzhiFireMidPos, .45f)
            );
        _seq.Append(
            _shuzhiFire.transform.DOLocalMove(_shuzhiFireEndPos, .3f)
            );
        _seq.Append(
            _shuzhiFire.transform.DOLocalMove(_shuzhiFireMidPos, .45f)
            );
        _seq.Append(
            DOTween.To(() => _zhuzhiSP.alpha, xx => _zhuzhiSP.alpha = xx, 0, .45f)
            );
        _seq.Append(
            _shuzhiFire.transform.DOLocalMoveY(_shuzhiFireEndPos.y+20, .3f)
            ).Join(
            DOTween.To(()=>_shuzhiSp.alpha,xx=>_shuzhiSp.alpha=xx,0,.3f)
            );
        _seq.OnComplete(()=> {
            _ZZ.SetActive(false);
        });
    }
    private void KillSeq() {
        if (_seq != null)
            _seq.Kill();
    }
}
