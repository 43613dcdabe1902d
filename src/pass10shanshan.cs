/*
 * Fades the sprites in _hanshuishanshan to transparent and passes state changes on to the LLY view
 * service. ChageData marks the _zyn animation as played and disables that view's collider. OpenBox
 * re-enables the collider and runs the success check, and Init restores every sprite to full
 * alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class pass10shanshan : MonoBehaviour
{
	public List<UISprite> _hanshuishanshan;
	private Sequence _seq;
	public void HideHanshui()
	{
		_seq = DOTween.Sequence();
		 // Each Join starts at the same time as the first tween, so six sprites fade together from
		 // their current alpha to 0 over 1.6 seconds. The list needs at least six entries.
		 _seq.Append(
			DOTween.To(delegate()
			{
				return _hanshuishanshan[0].alpha;
			}
			, delegate(float xx)
			{
				_hanshuishanshan[0].alpha = xx;
			}, 0, 1.6f))
		.Join(
			DOTween.To(delegate()
			{
				return _hanshuishanshan[1].alpha;
			}
			, delegate(float xx)
			{
				_hanshuishanshan[1].alpha = xx;
			}, 0, 1.6f))
		.Join(
			DOTween.To(delegate()
			{
				return _hanshuishanshan[2].alpha;
			}
			, delegate(float xx)
			{
				_hanshuishanshan[2].alpha = xx;
			}, 0, 1.6f))
		.Join(
			DOTween.To(delegate()
			{
				return _hanshuishanshan[3].alpha;
			}
			, delegate(float xx)
			{
				_hanshuishanshan[3].alpha = xx;
			}, 0, 1.6f))
		.Join(
			DOTween.To(delegate()
			{
				return _hanshuishanshan[4].alpha;
			}
			, delegate(float xx)
			{
				_hanshuishanshan[4].alpha = xx;
			}, 0, 1.6f))
		.Join(
			DOTween.To(delegate()
			{
				return _hanshuishanshan[5].alpha;
			}
			, delegate(float xx)
			{
				_hanshuishanshan[5].alpha = xx;
			}, 0, 1.6f));
	}

	private void OnDisable()
	{
		if (_seq != null)
		{
			// Killing the sequence on disable stops it from writing alpha to the sprites while
			// this object is inactive.
			_seq.Kill();
		}
	}

	public void ChageData()
	{
		// The flag is set before FlashState so that check sees this animation as finished.
		Pass10Service_New.instance.data._is_zyn_shanshan_ani = true;
		Pass10Service_New.instance._Pass10LLYCahanService.ChangeBoxState(false);
        Pass10Service_New.instance._Pass10LLYCahanService.FlashState();
	}

	public void FlashDing()
	{
		Pass10Service_New.instance._Pass10LLYCahanService.FlashDing();
	}

	public void OpenBox()
	{
		Pass10Service_New.instance._Pass10LLYCahanService.ChangeBoxState(true);
		FlashDing();
	}

	public void Init()
	{
		for (int i = 0; i < _hanshuishanshan.Count; i++)
		{
			_hanshuishanshan[i].GetComponent<UISprite>().alpha = 1;
		}
	}
}
