/*
 * One puzzle ring pair. Clicking the outer ring (_huandi) turns it back by _huandioffice degrees,
 * and clicking the inner ring (_huanzhong) turns it forward by _huanzhongoffice, each over 0.3s.
 * Positions are step indices: HuanoutInit and HuaninInit set a ring to the middle of a step, and
 * the getters convert the z angle back to that index. After each turn the puzzle controller saves
 * its state and then calls OverGame.
 */
using DG.Tweening;
using UnityEngine;

public class Jinhe2huan : MonoBehaviour
{
    [Space(20f)]
    public GameObject _huandi;
    public GameObject _huanzhong;

    public GameObject _endpoint;

    public int _huandioffice;
    public int _huanzhongoffice;

 

    /// <summary>
    /// Cleared while a turn tween runs, so clicks on either ring are ignored until it completes.
    /// </summary>
    private bool _iscanroate;

    private UIButton buttonhuandi;
    protected UIButton buttonzhong;

    /// <summary>
    /// 外面获得角度的方式
    /// </summary>
    public int Gethuanoutjiaodu
    {
        get
        {
            // With offset 60, index 3 is set to 30 + 3*60 = 210 degrees, and here Round(210 - 30)
            // = 180 and 180 / 60 = 3. The cast comes before the division, so this is integer
            // division.
            return (int)Mathf.Round( Mathf.Abs(_huandi.transform.localRotation.eulerAngles.z) -_huandioffice/2) / _huandioffice;
        }
    }
    /// <summary>
    /// 获得里面的角度
    /// </summary>
    public int Gethuaninjiaodu
    {
        get
        {
            return (int)Mathf.Round(Mathf.Abs(_huanzhong.transform.localRotation.eulerAngles.z) - _huanzhongoffice/2) / _huanzhongoffice;
        }
    }
    private void Awake()
    {
        buttonhuandi = _huandi.GetComponent<UIButton>();
        buttonzhong = _huanzhong.GetComponent<UIButton>();
    }
    private void Start()
    {
        EventDelegate _eventhuan1 = new EventDelegate(Roatehuan1);
        EventDelegate _eventhuan2 = new EventDelegate(Roatehuan2);

        // Handlers are added in Start, after Awake has fetched the UIButton components.
        buttonhuandi.onClick.Add(_eventhuan1);
        buttonzhong.onClick.Add(_eventhuan2);
        _iscanroate = true;
    }

    private  void Roatehuan1()
    {
        if (_iscanroate)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_zhuanpanzhuandong,false);
            _iscanroate = !_iscanroate;
            // From index 0 (30 degrees), turning back gives -30, which eulerAngles reads as 330,
            // that is index 5 with offset 60, so the indices wrap around.
            _huandi.transform.DOLocalRotate(new Vector3(0, 0, _huandi.transform.localEulerAngles.z - _huandioffice), 0.3f).OnComplete(() => 
            {
                _iscanroate = !_iscanroate;
                Pass6_NewService.instance._Jinhe2Service._ganmecontrol.SaveMiniGameData();
                Pass6_NewService.instance._Jinhe2Service._ganmecontrol.OverGame();
            });
        }
    }


    private void Roatehuan2()
    {
        if (_iscanroate)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_zhuanpanzhuandong,false);
            _iscanroate = !_iscanroate;
            _huanzhong.transform.DOLocalRotate(new Vector3(0, 0, _huanzhong.transform.localEulerAngles.z + _huanzhongoffice), 0.3f).OnComplete(() => 
            {
                _iscanroate = !_iscanroate;
                Pass6_NewService.instance._Jinhe2Service._ganmecontrol.SaveMiniGameData();
                Pass6_NewService.instance._Jinhe2Service._ganmecontrol.OverGame();
            });
        }
    }

    public void HuanoutInit(int _index)
    {
        _endpoint.SetActive(false);
        _huandi.transform.localEulerAngles = new Vector3(0, 0, _huandioffice / 2 + _index * _huandioffice);
    }

    public void HuaninInit(int _inedx)
    {
        _huanzhong.transform.localEulerAngles = new Vector3(0, 0, _huanzhongoffice / 2 + _inedx * _huanzhongoffice);
    }
}
