/*
 * One clickable cell of the box minigame. A click plays a sound and a white flash, stores its _Id
 * in _gamecontrol._zhongzhuanint and calls OverGame. ShowErroy flashes the sprite red, and Init
 * resets it to white and fully transparent.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
public class Pass10Hezi3_Item : MonoBehaviour
{
    public int _Id;
    public UISprite _sprite;
    private UIButton button;
    public GameControl_pass10_1 _gamecontrol;
    void Awake()
    {
        button = this.GetComponent<UIButton>();
    }

    void Start()
    {
        EventDelegate newDel = new EventDelegate(Btn_Click);
        button.onClick.Add(newDel);
    }
    public void Init()
    {
        _sprite.color = Color.white;
        _sprite.alpha = 0;
    }
    void Btn_Click()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic. audioClip_two_mutoujiguanopen, false, 1);
        ShowClick();
        // OverGame is called with no argument, so _zhongzhuanint is the only place this click's id
        // is passed on. It must be written before the call.
        _gamecontrol._zhongzhuanint = _Id;
        _gamecontrol.OverGame();
    }
    void ShowClick()
    {
        Sequence _seq = DOTween.Sequence();
        _sprite.color = Color.white;
        _seq.Append(DOTween.To(()=> _sprite.alpha, xx=> _sprite.alpha = xx, 1f, 0.3f));
        _seq.Append(DOTween.To(()=> _sprite.alpha, xx=> _sprite.alpha = xx, 0f, 0.3f));
    }
    
    public void ShowErroy()
    {
        _sprite.color = Color.red;
        Sequence _seq = DOTween.Sequence();
        _seq.Append(DOTween.To(()=> _sprite.alpha, xx=> _sprite.alpha = xx, 1f, 0.3f));
        _seq.Append(DOTween.To(()=> _sprite.alpha, xx=> _sprite.alpha = xx, 0f, 0.3f));
        // Alpha is forced to 0 at the end. The sprite stays red but invisible until Init or
        // another click sets it back to white.
        _seq.OnComplete(()=>{
            
            _sprite.alpha=0;
        });
    }
}
