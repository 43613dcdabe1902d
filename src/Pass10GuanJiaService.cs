/*
 * Window holding an object _sb that blocks item 1015. OpenInit puts _sb back at _startPos at full
 * opacity, and hides it if _is_guanjiasb is already set. Btn_GetItem_1015 works only when
 * _subingcount_fr is 2, _subingcount_yn is 1 and the flag is still false. It then sets the flag,
 * hides the NPC-side object, lifts _sb by 100 over 0.35s, fades it over 0.6s and finally clicks
 * propButton.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class Pass10GuanJiaService : ViewWindowService, IInit
{
    public PropButtonService propButton;

    Pass10Data_New data_New;

    public Vector3 _startpos;
    public GameObject _sb;
    protected override void OpenInit()
    {
        data_New=Pass10Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        _sb.SetActive(true);
        _sb.transform.GetChild(0).GetComponent<UITexture>().alpha=1;
        _sb.transform.localPosition=_startpos;       
    }

    public void TwoInit()
    {
        if(data_New._is_guanjiasb)
        {
            _sb.SetActive(false);
        }
    }
    public void PropInit()
    {
        data_New=Pass10Service_New.instance.data;
        // Gives the item through the button only if the flag is set and 1015 is neither marked in
        // _propHandPicDic nor held in _propList. A missing 1015 key throws.
        if(data_New._is_guanjiasb && !data_New._propHandPicDic[1015] && !data_New._propList.Contains(1015))
        {
            propButton.buttonClick_click();
        }
    }
    public void Btn_GetItem_1015()
    {
        if(data_New._subingcount_fr==2 && data_New._subingcount_yn==1 && !data_New._is_guanjiasb)
        {
            data_New._is_guanjiasb=true;
            Pass10Service_New.instance._NPC_GJService.Closesubing();
            _sb.transform.DOLocalMoveY(_sb.transform.localPosition.y+100,0.35f).OnComplete(()=>{
                DOTween.To(()=> _sb.transform.GetChild(0).GetComponent<UITexture>().alpha, xx=> _sb.transform.GetChild(0).GetComponent<UITexture>().alpha = xx, 0, 0.6f).OnComplete(()=>{
                    propButton.buttonClick_click();
                });
            });
        }
    }
}
