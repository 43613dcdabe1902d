/*
 * Caps herb pickup at four through yaoCount and ignores a herb already held. The count rises
 * before the base click. The click's over event is then replaced so the button resets through
 * init(false).
 */
using UnityEngine;
using DG.Tweening;

public class PropButtonService19_NotDes_GanCao : PropButtonService
{
    public override void buttonClick_click()
    {
        if (Pass19Service.instance.data.dataInfo.yaoCount >= 4)
        {
            GuidanceNotesService.instance.play("药包已经满了",true);
            return;
        }

        if (Pass19Service.instance.data.dataInfo.propList.Contains(propId)) return;

        Pass19Service.instance.data.dataInfo.yaoCount++;
        base.buttonClick_click();

        overEvent.RemoveAllListeners();
        overEvent.AddListener(InitNotDes);
    }

    void InitNotDes()
    {
        init(false);
    }
}
