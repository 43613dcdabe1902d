/*
 * Cabinet view that pops up a scroll (_huajuan) and opens either box service as a child of this
 * window, hiding the return button. Opening the view hides the scroll again.
 */
using UnityEngine;

public class GuiziService : ViewWindowService,IInit
{

    [Space(30f)]
    public GameObject _huajuan;
    protected override void OpenInit()
    {
        First_GameInit();
        TwoInit();
    }

    public void OpenHuajuan()
    {
        ItemsAni.SmallAni_Scale(_huajuan.transform, 0.3f);
        _huajuan.SetActive(true);
    }

    public void OpenJinhe1()
    {
        Pass6_NewService.instance._Jinhe1Service.OpenShow(this, false, true);
        CloseShowReturnBt();
    }

    public void OpneJinhe2()
    {
        Pass6_NewService.instance._Jinhe2Service.OpenShow(this,false,true);
        CloseShowReturnBt();
    }
    public void CloseHuanjuan()
    {
        _huajuan.SetActive(false);
    }
    public void First_GameInit()
    {
        _huajuan.SetActive(false);

    }

    public void TwoInit()
    {
        
    }

    protected override void SetPress()
    {
        base.SetPress();
        // Plays chat 3 once, only after _islookbooks[1] is set, and the flag stops it from
        // repeating.
        if (Pass6_NewService.instance.data._islookbooks[1] && Pass6_NewService.instance.data._is_FirstChat[3]==false)
        {
            Pass6_NewService.instance._Pass6_chatService.PlayChat(3);
            Pass6_NewService.instance.data._is_FirstChat[3] = true;
        }
    }
}
