/*
 * A page arrow button. Its first child holds the clickable UIButton and its second child the
 * inactive look. A click plays a scale animation and a sound, then asks the parent's
 * ItemInfoBtnService to turn the page.
 */
using UnityEngine;

public class ItemInfoBtn : MonoBehaviour
{
    private GameObject _Open;

    private GameObject _Close;

    private ItemInfoBtnService _ItemInfoBtnService;

    private UIButton _butoon;

    public int _Id;

    private void Awake()
    {
        // This needs at least two children and an ItemInfoBtnService on the parent.
        _Open = transform.GetChild(0).gameObject;
        _Close = transform.GetChild(1).gameObject;

        _ItemInfoBtnService = transform.parent.GetComponent<ItemInfoBtnService>();

        _butoon = _Open.GetComponent<UIButton>();
    }

    private void Start()
    {
        _butoon.onClick.Add(new EventDelegate(Btn_Clcik));
    }

    public void CloseShow()
    {
        // Hiding the first child also hides its button, so a closed arrow cannot be clicked.
        _Open.SetActive(false);

        _Close.SetActive(true);
    }

    public void OpenShow()
    {
        _Open.SetActive(true);

        _Close.SetActive(false);
    }

    private void Btn_Clcik()
    {
        ItemsAni.SmallAni_Scale1(transform, 0.1f);
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, false, 1f);

        // _Id 0 turns back a page; any other value turns forward.
        if (_Id == 0)
        {
            _ItemInfoBtnService.BtnLCalling();
        }
        else
        {
            _ItemInfoBtnService.BtnRCalling();
        }
    }
}
