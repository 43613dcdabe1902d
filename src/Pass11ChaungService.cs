/*
 * Shows _hongxian by default and hides it once key 1100 in _propHandPicDic is true. Init can be
 * called again to refresh from the current data.
 */
using DG.Tweening;

using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
///  窗户门解密，面对游戏界面
/// </summary>
public class Pass11ChaungService : MonoBehaviour , IInit
{
    /// <summary>
    /// 数据
    /// </summary>
    Pass11Data_New data_New;
    public GameObject _hongxian;

    public void Init()
    {
        data_New = Pass11Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        _hongxian.SetActive(true);
    }

    public void TwoInit()
    {
        if (data_New._propHandPicDic[1100])
        {
            _hongxian.SetActive(false);
        }
    }
}
