/*
 * One clickable item in the DZ game. Init hides its sprite, shrinks it to zero and deactivates it.
 * Open activates it and tweens the scale to 1.2 then 1 over 0.6 s. Close tweens to 1.2, then 0,
 * and then deactivates it. A click counts only once per Init and only while the controller has
 * fewer than five clicks; it reveals the sprite, closes the item, increments the count, stores
 * itself as the controller's current item and calls OverGame.
 */
using UnityEngine;
using DG.Tweening;

public class pass11_dz_lw : MonoBehaviour
{
    UIButton button;
    public UISprite _sprite;
    private Pass11Data_New data_New;
    public int Id;
    bool _iscanclick;
    public GameControl_Pa11DZ gameControl_Pa11DZ;
    /// <summary>
    /// Not set in this class; the controller reads it to decide whether the click advances the
    /// round.
    /// </summary>
    public bool _is_cur;
    /// <summary>
    /// Set on the first accepted click and cleared only by Init, so a repeat click on the same item
    /// is ignored.
    /// </summary>
    bool _is_can_click = false;
    private void Awake() {
        // Reads the pass service instance in Awake, so that instance must already be set.
        data_New = Pass11Service_New.instance.data;
        button = GetComponent<UIButton>();
    }
    private void Start() {
        EventDelegate button_push=new EventDelegate(Btn_Click);
        button.onClick.Add(button_push);
        button.enabled = true;
    }
    void Btn_Click() {
        if (!_is_can_click && gameControl_Pa11DZ._clickcount < 5) {
            _is_can_click = true;
            Showimage();
            Close();
            gameControl_Pa11DZ._clickcount++;
            // The controller's IsGameOver reads this item to check _is_cur.
            gameControl_Pa11DZ._zhongzhuanDZ = this;
            gameControl_Pa11DZ.OverGame();
        }
    }
    public void Init() {
        _sprite.gameObject.SetActive(false);
        transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
        _is_can_click = false;
    }
    public void Showimage() {
        _sprite.gameObject.SetActive(true);
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_pass11_dengziliekai);
    }
    public void Open() {
        gameObject.SetActive(true);
        transform.DOScale(1.2f,0.3f).OnComplete(() => {
            transform.DOScale(1f,0.3f);
        });
    }
    public void Close() {
        transform.DOScale(1.2f,0.3f).OnComplete(() => {
            transform.DOScale(0f,0.3f).OnComplete(() => {
                transform.localScale = Vector3.zero;
                gameObject.SetActive(false);
            });
        });
    }
}
