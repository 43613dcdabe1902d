/*
 * Clicking the UIButton plays a sound, shakes this object, then raises _daoju to local y _yoffice;
 * Init snaps both to their origins and Back tweens both there.
 */
using DG.Tweening;
using UnityEngine;

public class PassTL3_caocong : MonoBehaviour
{
    /// <summary>
    /// 道具移出的y值
    /// </summary>
    public float _yoffice;

    private UIButton button;

    public GameObject _daoju;



    private void Awake()
    {
        button = GetComponent<UIButton>();
    }
    private void Start()
    {
        button.onClick.Add(new EventDelegate(Move));
    }

    public void Init()
    {
        transform.localPosition= Vector3.zero;
        _daoju.transform.localPosition = Vector3.zero;
    }

    public void Move()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_bokaicaocong, false, 1f);
        // The shake lasts 0.6 seconds with strength 1 and 5 vibrations; the item only starts
        // rising once it ends.
        transform
        .DOShakePosition(0.6f, 1f, 5)
        .OnComplete(() =>
        {
            _daoju.transform.DOLocalMoveY(_yoffice, 0.6f);
        });
    }
    public void Back()
    {
        transform.DOLocalMove(Vector3.zero, 0.6f);
        _daoju.transform.DOLocalMove(Vector3.zero,0.6f);
    }
}
