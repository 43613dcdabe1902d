/*
 * Target in the CX game. A click, if the controller has a selected line, plays a sound, recolours
 * this target by the line's Id, writes that Id into data._isoverLine at this target's Id and calls
 * OverGame. Init applies a saved value the same way, without the sound or OverGame.
 */
using UnityEngine;

public class pass11bu : MonoBehaviour
{
    public int Id;
    public UISprite _sprite;
    UIButton button;
    GameControl_Pass11CX gameControl_Pass11CX;
    private void Awake() {
        button = GetComponent<UIButton>();
        // Caches the controller in Awake, so Pass11Service_New.instance and its CX service must
        // exist by then.
        gameControl_Pass11CX = Pass11Service_New.instance._Pass11CXService.gameControl_Pass11CX;
    }
    private void Start() {
        EventDelegate button_push=new EventDelegate(Btn_Click);
        button.onClick.Add(button_push);
    }
    public void Init(int _id) {
       FlashColor(_id);
    }
    void Btn_Click() {
        // Clicks are ignored until a line is selected.
        if (gameControl_Pass11CX._line==null) {
            return;
        };
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_jiandao);
        FlashColor(gameControl_Pass11CX._line.Id);
        gameControl_Pass11CX.OverGame();
    }
    void FlashColor(int _id) {
        // Ids 0, 1 and 2 give red, green and blue; any other value gives white, all at alpha 0.2.
        // Every branch stores _id, so a value of 5 is still written to the data.
        switch (_id)
        {
            case 0:
                _sprite.color = Color.red;
                _sprite.alpha = 0.2f;
                gameControl_Pass11CX.data._isoverLine[Id] = _id;
                break;
            case 1:
                _sprite.color = Color.green;
                _sprite.alpha = 0.2f;
                gameControl_Pass11CX.data._isoverLine[Id] = _id;
                break;
            case 2:
                _sprite.color = Color.blue;
                _sprite.alpha = 0.2f;
                gameControl_Pass11CX.data._isoverLine[Id] = _id;
                break;
            default:
                _sprite.color = Color.white;
                _sprite.alpha = 0.2f;
                gameControl_Pass11CX.data._isoverLine[Id] = _id;
                break;
        }
    }
}
