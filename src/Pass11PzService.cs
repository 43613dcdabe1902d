/*
 * On each open, sets its prop button from the saved pickup flag for the button's propId, which
 * must exist as a key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Pass11PzService : ViewWindowService
{
    public PropButtonService propButton;
    Pass11Data_New data_New;
    protected override void OpenInit()
    {

        data_New = Pass11Service_New.instance.data;
        propButton.init(data_New._propHandPicDic[propButton.propId]);
    }

    
}
