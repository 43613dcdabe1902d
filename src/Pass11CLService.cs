/*
 * A window that sets its prop button from the saved pickup flag when it opens. When it closes, it
 * re-runs Init on the level's _Pass11ChuangService so that view reflects any change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Pass11CLService : ViewWindowService
{
    public PropButtonService propButton;
    Pass11Data_New data_New;
    protected override void OpenInit()
    {

        data_New = Pass11Service_New.instance.data;
        propButton.init(data_New._propHandPicDic[propButton.propId]);


    }

    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        Pass11Service_New.instance._Pass11ChuangService.Init();
    }


}
