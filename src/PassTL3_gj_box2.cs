/*
 * When an object with PassTL3_xn_shiService enters the 1700-wide trigger, a sequence calls
 * ShiEnter, waits 2 seconds, fades it out over 1 second through SetAlph, then destroys it.
 */
using UnityEngine;
using DG.Tweening;
public class PassTL3_gj_box2 : MonoBehaviour
{
    Sequence _seq;
    private void Start()
    {
        GetComponent<BoxCollider>().size = new Vector3(1700, 100, 100);
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.GetComponent<PassTL3_xn_shiService>() != null)
        {
            float _alpha = 1;
            PassTL3_xn_shiService _xn = other.GetComponent<PassTL3_xn_shiService>();
            _seq = DOTween.Sequence();
            _seq.AppendCallback(() => {

                _xn.ShiEnter();
            });
            _seq.AppendInterval(2);
            _seq.Append(DOTween.To(() => _alpha, (xx) => _alpha = xx, 0, 1f).OnUpdate(()=> { _xn.SetAlph(_alpha); }).OnComplete(()=> { Destroy(other.gameObject); }));
            
        }
    }
    /// <summary>
    /// Kill(false) does not complete the sequence, so disabling mid-way skips the destroy; _seq
    /// holds only the latest sequence.
    /// </summary>
    private void OnDisable()
    {
        if (_seq != null)
        {
            _seq.Kill(false);
        }
    }
}
