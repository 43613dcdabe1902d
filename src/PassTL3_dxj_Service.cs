/*
 * Init takes the shared data from PassTL3_Service_New.instance, hides _xin, then shows it again
 * only if _is_toufagameOver is set, so the saved flag decides; Openxin shows it unconditionally.
 */
using UnityEngine;

public class PassTL3_dxj_Service : MonoBehaviour, IInit
{
    [Space(20f)]
    PassTL3_Data_New data_New;
    [Space(20f)]
    public GameObject _xin;
    public void Init()
    {
        data_New = PassTL3_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    /// <summary>
    /// 第一次进入游戏
    /// </summary>
    public void First_GameInit()
    {
        _xin.SetActive(false);
    }

    /// <summary>
    /// 游戏根据数据更新进度
    /// </summary>
    public void TwoInit()
    {
       


        _xin.SetActive(data_New._is_toufagameOver);
    }

    /// <summary>
    /// 打开心
    /// </summary>
    public void Openxin()
    {
        _xin.SetActive(true);
    }
}
