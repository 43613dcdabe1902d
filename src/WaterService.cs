/*
 * Runs a water-collecting step. After Btn_UseItem_601602_End, _wannull drops into place and the
 * _prop603 sprite fades in over five seconds, and only then does that prop become clickable.
 * WaterInit must run before TwoInit or Btn_UseItem_601602_End, because both read data, which
 * WaterInit assigns. The dripping sound's volume follows the scroll view's x position.
 */
using DG.Tweening;
using UnityEngine;

public class WaterService : MonoBehaviour, IInit
{
    [Header("游戏物体")]
    public GameObject _wannull;
    public PropUseButtonService propUseButton;
    public float _yoffice;
    private Pass6_NewData data;
    public GameObject _prop603;
    public UIScrollView _view;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void UpdateValum()
    {
        // Volume drops by 0.135 for each started 100 units of distance from x = 140. At x = 390
        // the distance is 250, which rounds up to 3 steps and gives (1 - 0.405) times soundVolume.
        float _move =  _view.transform.localPosition.x - 140f;
        GameSoundManager.instance.dicSource[GameSoundManager.instance.audioDic.audioClip_one_shandongdishui.name].volume =  (1- Mathf.CeilToInt( Mathf.Abs(_move) / 100) * 0.135f) * GameSoundManager.instance.soundVolume;

    }

    public void WaterInit()
    {
        data = Pass6_NewService.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void Btn_UseItem_601602_Fail()
    {

    }

    public void Btn_UseItem_601602_End()
    {
        data._is_useitem601or602 = true;
        propUseButton.init(2);
        getwater();
    }
    private void getwater()
    {
        float _alph = 0;
        var _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {
            _wannull.SetActive(true);

        });
        // The fade is joined to the 5s interval, so it runs during that wait, after the 0.3s drop.
        // The collider is enabled only once the sprite is fully shown.
        _seq.Append(_wannull.transform.DOLocalMoveY(_yoffice, 0.3f).SetEase(Ease.OutBounce));
        _seq.AppendInterval(5f);
        _seq.Join(DOTween.To(() => _alph, xx => _alph = xx, 1, 5).OnUpdate(()=> 
        {
            _prop603.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().alpha = _alph;
        }));
        _seq.AppendCallback(() =>
        {
            _wannull.SetActive(false);
            _prop603.transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().enabled =true;
            ItemsAni.SmallAni_Scale( _prop603.transform);
           

        });

    }


    public void First_GameInit()
    {
        _wannull.SetActive(false);
        // The collider sits on the child of _prop603's first child, and the sprite on that
        // object's first child, so both paths must exist.
        _prop603.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().alpha = 0 ;
        _prop603.transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().enabled = false;
        propUseButton.init(0);
    }

    public void TwoInit()
    {
        // Restores the finished state on later visits: sprite visible, collider on, button state
        // 2.
        if (data._is_useitem601or602)
        {
            _wannull.SetActive(false);
            _prop603.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().alpha = 1;
            _prop603.transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().enabled = true;
            propUseButton.init(2);
        }
    }

    public void PlayWaterSound()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_shandongdishui, true, 1f);
        UpdateValum();
    }

}
