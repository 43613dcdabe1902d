/*
 * Window that, when opened, sets its prop button from the saved picked-up flag for that button's
 * prop id.
 */
using UnityEngine;

public class PassTL4_FingerService : ViewWindowService
{
    public PropButtonService propButton;

    private PassTL4_Data_New data_New;
    protected override void OpenInit()
    {
        data_New = PassTL4_Service_New.instance.data;
        propButton.init(data_New._propHandPicDic[propButton.propId]);
    }
}
