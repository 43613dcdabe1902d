using DG.Tweening;
using UnityEngine;

/// <summary>
/// A short note to the player ("被锁住了"): the text fades in, stays showTime seconds and fades out.
/// </summary>
public class GuidanceNotesService : MonoBehaviour
{
    public static GuidanceNotesService instance;

    public GameObject mainObj;
    public UILabel contentLabel;
    public float showTime = 2f;

    private Sequence seq;

    private void Awake()
    {
        instance = this;
        mainObj.SetActive(false);
    }

    /// <summary>
    /// The same text asked again while it shows is left running, unless _isReplay starts it over.
    /// </summary>
    public void play(string _content, bool _isReplay = false)
    {
        if (!_isReplay && mainObj.activeSelf && contentLabel.text == _content)
            return;
        if (seq != null)
            seq.Kill();
        contentLabel.text = _content;
        contentLabel.alpha = 0;
        mainObj.SetActive(true);
        seq = DOTween.Sequence();
        seq.Append(DOTween.To(() => contentLabel.alpha, x => contentLabel.alpha = x, 1, 0.3f));
        seq.AppendInterval(showTime);
        seq.Append(DOTween.To(() => contentLabel.alpha, x => contentLabel.alpha = x, 0, 0.3f));
        seq.OnComplete(() => mainObj.SetActive(false));
    }

    public void closeShow()
    {
        if (seq != null)
            seq.Kill();
        mainObj.SetActive(false);
    }
}
