/*
 * Each open scales xing from 0.2 up to full size over half a second, killing any earlier tween;
 * closing calls init_xing before the base close.
 */
using UnityEngine;
using DG.Tweening;

public class pass5xing : ViewWindowService
{
    public Transform xing;

    DG.Tweening.Tweener t;
    protected override void OpenInit()
    {
        base.OpenInit();
        xing.localScale = Vector3.one*0.2f;
        if (t!= null)
        {
            t.Kill();
        }
        t = xing.DOScale(1, 0.5f);
    }


    public override void ChangeView_close()
    {
        
        PassFiveService.instance.init_xing();
        base.ChangeView_close();
    }
}
