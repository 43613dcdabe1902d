/*
 * Drives a character whose state depends on _is_guanjia_haveshi. Init resets the visuals, and if
 * the flag is already saved, TwoInit hides _s1, raises the chat state, sets _is_guanjia_dis and
 * restarts the dialogue. ChangeState performs the same change during play through _zc.PlayShow and
 * two callbacks. ChatService's state-2 dialogue needs both flags set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PassTL3_gj_Service : MonoBehaviour, IInit
{
    private PassTL3_Data_New data_New;

    public ChatModule_pass11_1 _chat1;

    [Space(10)]
    public GameObject _s1;

    public UISprite _sprite;
    public int _count;

    public Transform _shi_trna;

    public void Init()
    {
        data_New = PassTL3_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        _s1.SetActive(true);
        _sprite.alpha = 1f;
        _count = 0;
        _chat1.CloseChat();
    }

    public void TwoInit()
    {
        if (data_New._is_guanjia_haveshi)
        {
            _s1.SetActive(false);
            // Only raises the chat state, so a saved later state is not lowered.
            if(data_New._chatstate < 2)
            data_New._chatstate = 2;
            data_New._is_guanjia_dis = true;
            PassTL3_Service_New.instance._ChatService.Init1();
        }
    }

    public void PlayDuihua()
    {
        _chat1.ShowString_duihua();
    }

    public void ChangeState()
    {
        if (data_New._is_guanjia_haveshi)
        {
            data_New._chatstate = 2;
            // The first callback hides _s1 and destroys the children of _shi_trna; the second sets
            // the flag and restarts the dialogue.
            PassTL3_Service_New.instance._zc.PlayShow(
                delegate
                {
                    _s1.SetActive(false);
                    if (_shi_trna.childCount > 0)
                    {
                        for (int i = _shi_trna.childCount - 1; i >= 0; i--)
                        {
                            Destroy(_shi_trna.GetChild(i).gameObject);
                        }
                    }
                }, delegate
                {
                    data_New._is_guanjia_dis = true;
                    PassTL3_Service_New.instance._ChatService.Init1();
                });
        }
    }
}
