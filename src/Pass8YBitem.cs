/*
 * Makes each tile a tap target in a pairing puzzle. The first tap enlarges the tile and stores it
 * as the shared selection on the service, and a second tap on the same tile undoes that. Tapping
 * another tile whose id has the same tens digit passes this tile to the service's Click_true,
 * while a different tens digit shrinks the earlier tile back and clears the selection.
 */
using UnityEngine;
public class Pass8YBitem : MonoBehaviour {

    public int id;
    pass8yuebing _service;
    /// <summary>
    /// Looked up from PassEightService.instance on first access and cached afterwards.
    /// </summary>
    pass8yuebing service
    {
        get
        {
            if(_service==null)
            {
                _service = PassEightService.instance.yuebingService;
            }
            return _service;
        }
    }
    UIButton button;
    void Awake()
    {
        button = GetComponent<UIButton>();
        button.onClick.Add(new EventDelegate(delegate
        {
            if (service.select==this)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
                transform.localScale = Vector3.one;
                service.select = null;
            }
            else
            {
                if(service.select==null)
                {
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
                    transform.localScale = Vector3.one *1.1f;
                    service.select = this;
                }
                else
                {
                    // Ids pair by integer division by ten. For example, 31 and 37 both give 3 and
                    // match, while 31 and 42 give 3 and 4 and do not. The tile tapped second is
                    // never enlarged; Click_true hides both tiles.
                    if(service.select.id/10==id/10)
                    {
                        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_updateInventory);
                        service.Click_true(gameObject);
                    }
                    else
                    {
                        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
                        service.select.transform.localScale = Vector3.one;
                        service.select = null;
                    }
                }
            }
        }));
    }
}
