/*
 * Zupu window that refreshes its prop button from the pickup dictionary each time it opens.
 */
using UnityEngine;

public class Pass4ZupuService : ViewWindowService
{
    public PropButtonService _prop;
    protected override void OpenInit()
    {
        _prop.init(Pass4Service.instance.data.propHadPickupDic[_prop.propId]);
    }
}
