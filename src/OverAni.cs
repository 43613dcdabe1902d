/*
 * Scripted flight: Bron hides the object and resets its position and rotation. PlayShow resets and
 * shows it, waits 3 s, moves it to _zhongzhuanOBJ over 3.2 s and then to _endPos over 2 s, and
 * runs the callback 8.2 s in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class OverAni : ItemsAni
{
    public GameObject _zhongzhuanOBJ;
    public override void Bron()
    {
        this.gameObject.SetActive(false);
        this.transform.localPosition = _startPos;
        transform.localEulerAngles = Vector3.zero;
    }
    public override void PlayShow(UnityAction _actionA)
    {
        _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {
            Bron();
            this.gameObject.SetActive(true);
        });

        _seq.AppendInterval(3f);
        _seq.Append(this.transform.DOMove(_zhongzhuanOBJ.transform.position, 3.2f));
        _seq.Append(this.transform.DOMove(_endPos, 2));
        _seq.OnComplete(() =>
        {
            _actionA();
        });
    }
    public void PlayTheSound()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_pass6_lingdang);
    }
}
