/*
 * Small box window rebuilt from Pass4Data on every open. Prop buttons follow the pickup
 * dictionary, use buttons are reset, and the box shows closed with the key animation visible and
 * the zupu hidden. If isUsedKey is set, the box is then shown open with the key gone. Using item
 * 400 records isUsedKey and fires the "delock" trigger, and a failed use plays a guidance note.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SmallBoxService : ViewWindowService, IInit
{
    [Space(50)]
    public GameObject _open;
    public GameObject _close;
    public Animator _keyani;
    public GameObject _zupu;
    [Header("通用游戏数据")]
    [Space(30)]
    public PropButtonService[] propButtonServices;
    public PropUseButtonService[] propUseButtonServices;

    private Pass4Data data;
    protected override void OpenInit()
    {
        data = Pass4Service.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        for(int i=0;i<propButtonServices.Length;i++)
        {
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
        for (int i = 0; i < propUseButtonServices.Length; i++)
        {
            propUseButtonServices[i].init(0);
        }

        _open.SetActive(false);
        _close.SetActive(true);
        CloseZupu();
        _keyani.gameObject.SetActive(true);
    }
    public void TwoInit()
    {
        if (data.isUsedKey)
        {
            OpenBox();
            propUseButtonServices[0].init(1);
            _keyani.gameObject.SetActive(false);
        }
    }
    public void Btn_UseItem_400_fail()
    {
        GuidanceNotesService.instance.play("被锁住了",true);
       
    }
    public void Btn_UseItem_400_end()
    {
        data.isUsedKey=true;
        // Only the flag and the animator trigger change here; the open and closed objects are
        // swapped by OpenBox.
        _keyani.SetTrigger("delock");
        
    }

    public void OpenBox()
    {
        _open.SetActive(true);
        _close.SetActive(false);
    }

    public void ShowZupu()
    {
        // Passes this window into the zupu open call, then CloseShowReturnBt runs.
        Pass4Service.instance._ZupuService.OpenShow(this, false, true);
        CloseShowReturnBt();
    }

    public void CloseZupu()
    {
        _zupu.SetActive(false);
    }
}
