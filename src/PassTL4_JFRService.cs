/*
 * Lets a click open the level chat only while _npcchagestate is 2 and _zc3isover is false. Init
 * only caches the shared data, and both init methods it calls are empty.
 */
using UnityEngine;

public class PassTL4_JFRService : MonoBehaviour,IInit
{
    //------------------
    PassTL4_Data_New data_New;
    public void Init()
    {
        data_New = PassTL4_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    /// <summary>
    /// 展开对话
    /// </summary>
    public void Btn_ShowChat()
    {
        // State 2 is set when the object is found in the Houshan window.
        if (data_New._npcchagestate  == 2 && !data_New._zc3isover)
        {
            PassTL4_Service_New.instance._PassTL4_ChatService.PlayChat();
        }
    }

    /// <summary>
    /// 进入游戏初始化只进行一次
    /// </summary>
    public void First_GameInit()
    {

    }

    /// <summary>
    /// 进入游戏再次执行此方法其他内容初始化
    /// </summary>
    public void TwoInit()
    {

    }
}
