/*
 * Drives the bed candlestick scene in two prop steps stored in PassThreeData. Using the matchbox
 * (isUsedHzz) lights the fire and reveals the yishu button. Using yishu (isUseYishu) moves it to
 * the flame and plays a UV burn, after which finishEvent_uvPlayEndShao hands control to
 * PassThreeService.playMoveToEndPos. init restores the scene from the saved flags. The two DOTween
 * sequences are killed when the object is disabled.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BedZhutaiService : MonoBehaviour {
	public GameObject hzzObj;
	public GameObject zhutaiFireObj;

	public GameObject shaoYishuObj;
	public WYUvPlay shaoYishu_UvPlay;
	public UISprite yishuSprite;

	public PropUseButtonService propHzzUseBtService;
	public PropUseButtonService propYsUseBtService;

	private PassThreeData  data;
	public List<GameObject> _list_hands;
	public List<GameObject> _list_yishu;

	public GameObject _zhezhao_over;

	private  DG.Tweening.Sequence _hzzseq;
	private  DG.Tweening.Sequence _yishuseq;

	public void OpenZhezhao()
	{
		_zhezhao_over.SetActive(true);
	}
	public void init(PassThreeData _data){
		data = _data;
		_zhezhao_over.SetActive(false);
		hzzObj.SetActive (false);
		// Each prop button is given 1 when its prop has already been used and 0 otherwise.
		propYsUseBtService.init (data.isUseYishu?1:0);
		propHzzUseBtService.init (data.isUsedHzz?1:0);
		zhutaiFireObj.SetActive (data.isUsedHzz);
		// The yishu button only appears once the matchbox has been used.
		propYsUseBtService.gameObject.SetActive (data.isUsedHzz);

		shaoYishuObj.SetActive (false);
		shaoYishu_UvPlay.setStop (0);
		shaoYishu_UvPlay.gameObject.SetActive (false);
		yishuSprite.gameObject.SetActive (true);

		// Resumes an unfinished burn: isGameOver is set only inside the yishu sequence's first
		// callback, so a sequence that was interrupted before that point starts again here.
		if (data.isUsedHzz && !data.isGameOver && data.dsyShowId == 2) {
			zhutaiFireObj.SetActive (true);
			finishEvent_successUseYishu ();
		}

		for (int i = 0; i < _list_yishu.Count; i++)
		{
			_list_yishu[i].SetActive(true);
		}

		// All yishu objects are shown first and then hidden if they were used, so reopening always
		// matches the saved flag.
		if (data.isUseYishu)
		{
			for (int i = 0; i < _list_yishu.Count; i++)
			{
				_list_yishu[i].SetActive(false);
			}
		}

		ChooseHandState(0);

	}

	void KillTheSeq()
	{
		if (_hzzseq != null)
		{
			_hzzseq.Kill();
		}
		if (_yishuseq != null)
		{
			_yishuseq.Kill();
		}
	}

	void OnDisable()
	{
		KillTheSeq();
	}

	//火柴盒使用动画
	private void UseHzzAni()
	{
		// When dsyShowId is 2 the burn follows straight after the matchbox, so _zhezhao_over is
		// switched on for the whole run.
		if (data.dsyShowId == 2)
		{
			_zhezhao_over.SetActive(true);
		}
		_hzzseq=DOTween.Sequence ();
		_hzzseq.AppendCallback (delegate {
			data.isUsedHzz = true;
			hzzObj.SetActive(true);
			hzzObj.transform.localScale = new Vector3(1,1,1);
			hzzObj.transform.localPosition = new Vector3(90,90,0);
		});

		// Timeline: a 0.3 s wait and a 0.3 s move, then the fire appears, then a 0.8 s wait and a
		// 0.3 s shrink to zero.
		_hzzseq.Append (hzzObj.transform.DOLocalMove (new Vector3(64,110,0),0.3f).SetDelay(0.3f));
		_hzzseq.AppendCallback (delegate {
			zhutaiFireObj.SetActive(true);
			propYsUseBtService.gameObject.SetActive(data.isUsedHzz);
		});
		_hzzseq.Append (hzzObj.transform.DOScale (new Vector3(0,0,0), 0.3f).SetDelay(0.8f));
		_hzzseq.OnComplete (delegate {
			hzzObj.SetActive (false);
			// The burn continues on its own only when dsyShowId is 2 and the note (isUseZitiao)
			// has been used.
			if(data.dsyShowId == 2 && data.isUseZitiao)
			{
				finishEvent_successUseYishu();
			}
		});
	}

	public void finishEvent_successUseHzz(){
		UseHzzAni ();
	}

	public void finishEvent_failureUseYishu(){
		GuidanceNotesService.instance.play ("嘶！好烫",true);
	}

	public void finishEvent_successUseYishu(){
		_zhezhao_over.SetActive(true);
		// Timeline: after 0.6 s, hand state 1 shows and shaoYishuObj appears at (36,180); 0.4 s
		// later the hand returns to state 0; after a further 0.3 s delay the object drops to
		// (36,160) over 0.3 s, then beginShao runs.
		_yishuseq = DOTween.Sequence ();
		_yishuseq.AppendInterval (0.6f);
		_yishuseq.AppendCallback (delegate {
			ChooseHandState(1);
			for (int i = 0; i < _list_yishu.Count; i++)
			{
				_list_yishu[i].SetActive(false);
			}
			shaoYishuObj.SetActive(true);
			shaoYishuObj.transform.localPosition = new Vector3(36,180,0);
			data.isUseYishu = true;
			data.isGameOver = true;
		});
		_yishuseq.AppendInterval (0.4f);
		_yishuseq.AppendCallback (delegate {
			ChooseHandState(0);
		});
		_yishuseq.Append (shaoYishuObj.transform.DOLocalMove (new Vector3(36,160,0),0.3f).SetDelay(0.3f));

		_yishuseq.OnComplete (delegate {
			beginShao();
		});
	}

	private void beginShao(){
		shaoYishu_UvPlay.gameObject.SetActive (true);
		// The static yishu sprite is swapped for the UV burn playback.
		yishuSprite.gameObject.SetActive (false);
	}

	public void finishEvent_uvPlayEndShao()
	{
		shaoYishuObj.SetActive (false);
		PassThreeService.instance.playMoveToEndPos ();
	}

	public void ChooseHandState(int _index)
	{
		for (int i = 0; i < _list_hands.Count; i++)
		{
			_list_hands[i].SetActive(false);
		}
		// All hands are hidden and exactly one is shown, so _index must be a valid index into
		// _list_hands.
		_list_hands[_index].SetActive(true);
	}
}
