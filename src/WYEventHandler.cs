using UnityEngine;



/// <summary>
/// Shared delegate types for callbacks.
/// </summary>
public class WYEventHandler
{

    /// <summary>
    /// 无参数，无返回的委托
    /// </summary>
    public delegate void HandlerNoPrem();

    
    /// <summary>
    /// 有bool 和 string 的委托
    /// </summary>
    /// <param name="flag"></param>
    /// <param name="content"></param>
    public delegate void HandlerHavePremBoolAndString(bool flag,string content);



    /// <summary>
    /// 有参数，无返回的委托
    /// </summary>
    /// <param name="s"></param>
    public delegate void HandlerHavePremString(string s);


    /// <summary>
    /// 有参数，无返回的委托
    /// </summary>
    /// <param name="ss"></param>
    public delegate void HandlerHavePremMonoBehaviour(MonoBehaviour ss);

}
