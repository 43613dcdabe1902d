/*
 * Tracks how many objects in _ls are placed, stored as the count data._is_shoulian_fangzhi.
 * Opening stops pending coroutines, hides every object, then shows the first count of them and
 * passes the count to the prop-use button. Each successful item use raises the count by one and
 * shows the next object. Once the count equals _ls.Count, half a second later all mini-game
 * windows close and _Hua opens with 1400.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pass11SSHService : ViewWindowService,IInit
{
    public PropUseButtonService propUseButton;
    private Pass11Data_New data_New;
    [Space(20)]
    public List<GameObject> _ls;
    protected override void OpenInit() {
        StopAllCoroutines();
        data_New = Pass11Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public override void CloseShow(bool isReturnRoLastView = true) {
        base.CloseShow(isReturnRoLastView);
        data_New = Pass11Service_New.instance.data;
    }
    public void First_GameInit() {
        propUseButton.init(0);
        for (int i = 0; i < _ls.Count; i++)
        {
            _ls[i].SetActive(false);
        }
    }
    public void TwoInit() {
        propUseButton.init(data_New._is_shoulian_fangzhi);
        // The count indexes _ls directly, so it must not exceed _ls.Count.
        for (int i = 0; i < data_New._is_shoulian_fangzhi; i++)
        {
            _ls[i].SetActive(true);
        }
    }
    public void Btn_Useitem_Fail() {
        
    }
    public void Btn_Useitem_End() {
        // Capped at _ls.Count; e.g. with three objects and a count of 2, the count becomes 3,
        // _ls[2] shows and the finish coroutine starts.
        if (data_New._is_shoulian_fangzhi < _ls.Count) {
            data_New._is_shoulian_fangzhi++;
            _ls[data_New._is_shoulian_fangzhi - 1].SetActive(true);
            ShowBlackFlower();
        }
    }
    public void ShowBlackFlower() {
        // Rereads data because OverInit calls this during pass init, before this window's OpenInit
        // may have set data_New.
        data_New = Pass11Service_New.instance.data;
        if (data_New._is_shoulian_fangzhi == _ls.Count) {
            StartCoroutine(Yanshi());
        }
    }
    IEnumerator Yanshi() {
        yield return new WaitForSeconds(0.5f);
        Pass11Service_New.instance.MiniGameClose();
        Pass11Service_New.instance._Hua.OpenShow(1400);
    }
}
