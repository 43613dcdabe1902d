/*
 * A clickable tile that steps its id from 0 to 5 and back to 0 and shows the sprite named "dl"
 * plus that id. Each click plays a sound, advances the id, swaps the sprite and shakes the tile,
 * then asks the shared level service to check whether every tile is in place. init sets the
 * starting frame and whether the button responds at all.
 */
using UnityEngine;
using DG.Tweening;

public class Pass8DLItem: MonoBehaviour     
{
    UISprite _sprite;
    public UISprite sprite
    {
        get
        {
            if (_sprite==null)
            {
                // Expects the sprite on the second child; it is looked up once and cached.
                _sprite = transform.GetChild(1).GetComponent<UISprite>();
            }
            return _sprite;
        }
    }
    UIButton _button;
    public UIButton button
    {
        get
        {
            if (_button == null)
            {
                _button = GetComponent<UIButton>();
            }
            return _button;
        }
    }
    PassEightService _service;
    PassEightService service
    {
        get
        {
            if (_service == null)
            {
                _service = PassEightService.instance;
            }
            return _service;
        }
    }
    public int id;
    public void init(int _id, bool _enabled)
    {
        id = _id;
        sprite.spriteName = "dl" + _id;
        button.enabled = _enabled;
    }
    private void Awake()
    {
        button.onClick.Add(new EventDelegate(() => {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
            // Example: id 5 becomes 6, which is over 5, so it wraps to 0 and "dl0" shows.
            id++;
            if (id>5)
            {
                id = 0;
            }
            sprite.spriteName = "dl" + id;
            transform.DOShakePosition(0.3f, new Vector3(5, 5, 0), 30, 90, false, true);
            service.CheckDLOver();
        }));
    }
}
