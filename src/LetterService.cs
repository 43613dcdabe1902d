/*
 * Controls the letter object. Opening it records _is_lookTheLetter and pops the content in with a
 * scale animation. Using the prop drops _dao 300 units below its start over 0.6 s, hides it and
 * switches the letter to its second state. Init rebuilds the scene from Pass4Data: first the
 * default state, then, if _is_use_604 is set, the second state with the letter moved to x = -360.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class LetterService : MonoBehaviour, IInit
{
    public GameObject _lettercontent;
    public PropUseButtonService propUse;
    public List<GameObject> _list_State;
    [Space(10)]
    public Transform _dao;
    public float _daoStartPosY;
    public void OpenLetter()
    {
        Pass4Service.instance.data._is_lookTheLetter = true;
        _lettercontent.gameObject.SetActive(true);
        ItemsAni.SmallAni_Scale(_lettercontent.transform, 0.3f);
    }

    public void CloseLetter()
    {
        _lettercontent.SetActive(false);
    }

    public void Init()
    {

        CloseLetter();
        First_GameInit();
        TwoInit();
    }
    public void Btn_UseItem_406_Fial()
    {
    }
    public void Btn_UseItem_406_End()
    {
        // The flag is set before the tween starts, so TwoInit restores the used state even if the
        // drop has not finished.
        Pass4Service.instance.data._is_use_604 = true;
        _dao.gameObject.SetActive(true);
        propUse.init(1);
        _dao.DOLocalMoveY(_daoStartPosY - 300, 0.6f).OnComplete(() =>
        {
            _dao.gameObject.SetActive(false);
            ChageLetterState(1);
        });
    }

    private void ChageLetterState(int index)
    {
        for (int i = 0; i < _list_State.Count; i++)
        {
            _list_State[i].SetActive(false);
        }
        // Exactly one state stays active; index must be within _list_State.
        _list_State[index].SetActive(true);
    }
    public void First_GameInit()
    {
        ChageLetterState(0);
        _dao.gameObject.SetActive(false);
        _dao.localPosition = new Vector3(_dao.localPosition.x, _daoStartPosY);
        propUse.init(0);
    }
    public void TwoInit()
    {

        if (Pass4Service.instance.data._is_use_604)
        {
            ChageLetterState(1);
            this.transform.localPosition = new Vector3(-360, this.transform.localPosition.y);
        }
    }
}
