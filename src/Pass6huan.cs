/*
 * A clickable ring that steps its _index from 1 to 8 and rotates _huan by 45 degrees per step.
 * After each turn it saves all ring values through the game control of Pass6_NewService's
 * Jinhe1Service, then calls that control's OverGame.
 */
using UnityEngine;
using DG.Tweening;
public class Pass6huan : MonoBehaviour
{
    public UIButton button;
    /// <summary>
    /// Blocks new turns while a rotate tween runs; first set true in Start.
    /// </summary>
    private bool _iscanroate;
    public GameObject _huan;
    public int _index;
    public void Setvalue(int _value)
    {
        HuanInit( _value);
    }
    public int GetVlaue()
    {
        return _index;
    }
    void Awake()
    { 
       
    }
    void Start()
    {
        EventDelegate e = new EventDelegate(Btn_Click);
        button.onClick.Add(e);
        _iscanroate = true;
    }

    private void Btn_Click()
    {
        ItemsAni.SmallAni_Scale(this.transform, 0.3f);
        Roateself();
    }

    private void Roateself()
    {
        if (!_iscanroate)
        {
            return;
        }
        // Wraps 8 back to 1; for example, index 8 becomes 1 and rotates to 45 degrees, and index 3
        // becomes 4 and rotates to 180.
        if (_index < 8)
        {
            _index++;
        }
        else
        {
            _index = 1;
        }
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_zhuanpanzhuandong);
        this._huan.transform.DOLocalRotate(new Vector3(0, 0, 45 * _index), 0.3f, RotateMode.FastBeyond360).OnPlay(delegate
        {
            _iscanroate = false;
        }).OnComplete(delegate
        {
            _iscanroate = true;
            // Snaps to the exact angle after the FastBeyond360 tween finishes.
            this._huan.transform.localEulerAngles = new Vector3(0, 0, 45 * _index);
            Pass6_NewService.instance._Jinhe1Service._gamecontrol.SaveMiniGameData();
            Pass6_NewService.instance._Jinhe1Service._gamecontrol.OverGame();
        });
        
    }
    public void HuanInit(int index)
    {
        // Takes the value as given, so a restored index rotates to 45 times that value.
        this._index = index;
        _huan.transform.DOLocalRotate(new Vector3(0, 0, 45 * _index), 0.3f, RotateMode.FastBeyond360).OnComplete(delegate {

         this._huan.transform.localEulerAngles = new Vector3(0, 0, 45 * _index);

        });
    }
}
