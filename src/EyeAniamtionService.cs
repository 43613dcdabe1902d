using DG.Tweening;
using UnityEngine;

/// <summary>
/// An eye of a character that looks aside: it moves by lookOffset, holds, and comes back.
/// </summary>
public class EyeAniamtionService : MonoBehaviour
{
    public Vector3 lookOffset = new Vector3(4, 0, 0);
    public float moveTime = 0.3f;
    public float lookTime = 1f;

    private Vector3 startPos;
    private Sequence seq;

    private void Awake()
    {
        startPos = transform.localPosition;
    }

    public void play()
    {
        if (seq != null)
            seq.Kill();
        transform.localPosition = startPos;
        seq = DOTween.Sequence();
        seq.Append(transform.DOLocalMove(startPos + lookOffset, moveTime));
        seq.AppendInterval(lookTime);
        seq.Append(transform.DOLocalMove(startPos, moveTime));
    }
}
