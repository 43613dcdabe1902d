/*
 * Holds five sprites that HideHanshui fades out together over 1.6s and Init restores to full
 * opacity. The other methods forward to _Pass10LLYCahanService. ChageData sets _is_lfr_cahan_ani
 * and refreshes that service with the box closed. OpenBox opens the box and calls FlashDing.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class pass10cahan : MonoBehaviour
{
    public List<UISprite> _hanshuicahan;
    Sequence _seq;
    public void HideHanshui()
    {
        _seq = DOTween.Sequence();
        // Only the first five list entries are faded. A list shorter than five throws, and any
        // extra entries are left untouched.
        _seq.Append(DOTween.To(()=> _hanshuicahan[0].alpha, xx=> _hanshuicahan[0].alpha = xx, 0f, 1.6f));
        _seq.Join(DOTween.To(()=> _hanshuicahan[1].alpha, xx=> _hanshuicahan[1].alpha = xx, 0f, 1.6f));
        _seq.Join(DOTween.To(()=> _hanshuicahan[2].alpha, xx=> _hanshuicahan[2].alpha = xx, 0f, 1.6f));
        _seq.Join(DOTween.To(()=> _hanshuicahan[3].alpha, xx=> _hanshuicahan[3].alpha = xx, 0f, 1.6f));
        _seq.Join(DOTween.To(()=> _hanshuicahan[4].alpha, xx=> _hanshuicahan[4].alpha = xx, 0f, 1.6f));
    }

    void OnDisable()
    {
        // Kills the fade when the object is disabled so it stops writing alpha.
        if(_seq!=null)_seq.Kill();
    }
    public void ChageData()
    {
        Pass10Service_New.instance.data._is_lfr_cahan_ani=true;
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
        for (int i = 0; i < _hanshuicahan.Count; i++)
        {
            _hanshuicahan[i].GetComponent<UISprite>().alpha=1;
        }
    }
}
