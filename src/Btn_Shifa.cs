/*
 * Shows a UIButton that pulses in a looping scale animation. A click closes a Pass11 view, fires
 * the configured UnityEvent and resets the button to hidden and unscaled.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
public class Btn_Shifa : MonoBehaviour {


	private Sequence _seq;
	private Sequence _seq2;

	private UIButton button;
	public UnityEvent _event;
	[Space(20)]
	public Transform _zhanwei;
	public Transform _prent;

	void Awake()
	{
		button = GetComponent<UIButton>();
	}
	void Start () 
	{
		EventDelegate eventDelegate = new EventDelegate(Btn_Click);
		button.onClick.Add(eventDelegate);
	}
	public void Playshow()
	{
		// The sequence is built only once, and OnComplete restarts it, so the pulse loops until
		// Init kills and nulls it; the next Playshow then builds a fresh one.
		if (_seq == null)
		{
			_seq = DOTween.Sequence();
		_seq.AppendCallback(delegate 
		{
			gameObject.SetActive(true);
		}).
            Append(transform.DOScale(1.2f, 0.3f)).
			Append(transform.DOScale(1f,0.3f)).
			OnComplete(delegate
			 {
			 	_seq.Restart(true);
			 });
		}
	}

	public void Init()
	{
		gameObject.SetActive(false);
		transform.localScale = Vector3.one;
		Killseq();
		_seq = null;
	}

	protected virtual void Btn_Click()
	{
		if (_event != null)
		{
			Pass11Service_New.instance.CloseView(-100);
			_event.Invoke();
			Init();
		}
	}

	private void Killseq()
	{
		if (_seq != null)
		{
			_seq.Kill();
		}
	}

	private void CloseandMove()
	{
	}
}
