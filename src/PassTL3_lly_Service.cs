/*
 * Hides the black flower sprite on reset, then, once the think puzzle is solved, restarts the
 * dialogue and opens the Hua view at 200.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PassTL3_lly_Service : MonoBehaviour, IInit
{
    private PassTL3_Data_New data_New;

    [Space(10)]
    public UISprite _blackflower;

    public void Init()
    {
        data_New = PassTL3_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        _blackflower.gameObject.SetActive(false);
        _blackflower.alpha = 0;
    }

    public void TwoInit()
    {
        ShowBlackFlower();
    }

    public void ShowBlackFlower()
    {
        // Fetched again so the method also works when called without Init having run first.
        data_New = PassTL3_Service_New.instance.data;
        if (data_New._is_thinkgameover)
        {
            PassTL3_Service_New.instance._ChatService.CloseAllChats();
            PassTL3_Service_New.instance._ChatService.Init1();
            PassTL3_Service_New.instance._Hua.OpenShow(200);
        }
    }
}
