/*
 * Panel that, each time it opens, refreshes propButtonService_deadPaper and three scene objects
 * from the current Pass4Data flags.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TheLadyPanel : ViewWindowService
{
    public PropButtonService propButtonService_deadPaper;
    Pass4Data data;

    #region 47
    [Space(30)]
    public GameObject _hehua;
    public GameObject _Lianzi;
    public GameObject _hua;
    #endregion
    protected override void OpenInit()
    {
        base.OpenInit();
        // data is taken from the singleton on each open, so FlashState sees the latest flags.
        data = Pass4Service.instance.data;
        propButtonService_deadPaper.init(Pass4Service.instance.data.propHadPickupDic[propButtonService_deadPaper.propId]);
        FlashState();
    }


    #region song

    void FlashState()
    {
        _hehua.SetActive(true);
        _Lianzi.SetActive(true);
        _hua.SetActive(true);

        _hehua.SetActive(!data.propHadPickupDic[401]);
        _Lianzi.SetActive(!data._is_chaunglianUp[1]);
        // _hua shows only when all three flags are true. _Lianzi hides once index 1 is true, and
        // _hehua hides once prop 401 has been picked up.
        _hua.SetActive(data._is_chaunglianUp[0] && data._is_chaunglianUp[1] && data._is_chaunglianUp[2]);
    }
    public void GetTheYishu()
    {
        data._is_GetTheYishu = true;
    }
    #endregion
}
