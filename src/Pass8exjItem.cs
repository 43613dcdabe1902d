/*
 * One piece of a paired-slot puzzle. It holds up to four slot buttons and a marker, and its id is
 * the slot the marker sits on. InitItem puts the marker on a given slot. Clicking a slot moves the
 * marker there, updates id and asks the puzzle window, reached through the level service, to test
 * for completion.
 */
using DG.Tweening;
using UnityEngine;


public class Pass8exjItem:MonoBehaviour     
{
    public UIButton[] di = new UIButton[4];
    public int id;
    public Transform tu;

    Pass8exjjiemi _service;
    Pass8exjjiemi service {
        get {
            if (_service == null)
            {
                _service = PassEightService.instance. exjService;
            }
            return _service;
        }
    }

    public void InitItem(int i)
    {
        // The child lookup runs only when tu wasn't assigned. It expects the marker as child 1 and
        // the slot buttons under child 0.
        if (tu == null)
        {
            SetTu();
        }
        tu.position = di[i].transform.position;
        id = i;
    }
    void Start()
    {
        // Listeners are added only for slots that exist, so items with fewer than four slots work.
        // InitItem can run before Start, which is why it fills di itself.
        if (di[0] != null)
        {
            di[0].onClick.Add(new EventDelegate(() =>
            {
                Click(0);
            }));
        }
        if (di[1] != null)
        {
            di[1].onClick.Add(new EventDelegate(() =>
            {
                Click(1);
            }));
        }
        if (di[2] != null)
        {
            di[2].onClick.Add(new EventDelegate(() =>
            {
                Click(2);
            }));
        }
        if (di[3] != null)
        {
            di[3].onClick.Add(new EventDelegate(() =>
            {
                Click(3);
            }));
        }
    }

    void Click(int i)
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button);
        id = i;
        tu.position = di[i].transform.position;
        service.Over();
    }

    void SetTu()
    {
        tu = transform.GetChild(1);
        // di has four entries, so child 0 may hold at most four buttons.
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            di[i] = transform.GetChild(0).GetChild(i).GetComponent<UIButton>();
        }
    }
}
