/*
 * Pop-up that, while prop 1302 is not yet picked up, shows a button and two sprites reset to their
 * origin; once it is picked up, all three are hidden. A click plays the two sprites in turn: each
 * rises 30 units over 0.5 s along moveAnimationCurve and then fades out over 0.2 s. After 1.4 s in
 * all, the sequence clicks the 1302 prop button. Closing kills the sequence, so that prop click
 * never fires after the window closes.
 */
using UnityEngine;
using DG.Tweening;

public class Pass13guoshu : ViewWindowService
{
    private Pass13Data data;
    private Pass13Service service;

    public GameObject bT;
    public UISprite tu1;
    public UISprite tu2;
    public PropButtonService prop1302;

    Sequence seq;
    public AnimationCurve moveAnimationCurve;

    /// <summary>
    /// Cleared when the animation starts and set again only by its final callback, so repeated
    /// clicks can't restart it midway.
    /// </summary>
    bool canClick = true;

    public override void ChangeView_close()
    {
        if (seq != null)
        {
            seq.Kill();
        }
        base.ChangeView_close();
    }

    protected override void OpenInit()
    {
        base.OpenInit();

        if (service == null)
        {
            service = Pass13Service.instance;
            data = service.data;
        }
        init();
    }

    void init()
    {
        SetAct();
    }

    void SetAct()
    {
        canClick = true;

        if (!data.propHadPickupDic[1302])
        {
            if (seq != null)
            {
                seq.Kill();
            }
            bT.SetActive(true);

            tu1.gameObject.SetActive(true);
            tu1.transform.localPosition = Vector3.zero;
            tu1.alpha = 1;
            tu2.gameObject.SetActive(true);
            tu2.transform.localPosition = Vector3.zero;
            tu2.alpha = 2;
        }
        else
        {
            bT.SetActive(false);
            tu1.gameObject.SetActive(false);
            tu2.gameObject.SetActive(false);
        }
    }

    public void Click_shu()
    {
        // Checks propList rather than the picked-up map, so a prop that is still held blocks the
        // animation.
        if (canClick && !data.propList.Contains(1302))
        {
            canClick = false;
            if (seq != null)
            {
                seq.Kill();
            }
            seq = DOTween.Sequence();

            float alphaVlaue = 1f;
            seq.Append(
                tu1.transform.DOLocalMove(new Vector3(0, 30, 0), 0.5f).SetEase(moveAnimationCurve)
                );
            seq.Append(
                DOTween.To(() => alphaVlaue, (float x) => alphaVlaue = x, 0, 0.2f).OnUpdate(() =>
                {
                    tu1.alpha = alphaVlaue;
                })
                );
            // Resets the shared fade value, so the second sprite fades from 1 instead of starting
            // at 0.
            seq.AppendCallback(() => alphaVlaue = 1);
            seq.Append(
                tu2.transform.DOLocalMove(new Vector3(0, 30, 0), 0.5f).SetEase(moveAnimationCurve)
                );
            seq.Append(
                DOTween.To(() => alphaVlaue, (float x) => alphaVlaue = x, 0, 0.2f).OnUpdate(() =>
                {
                    tu2.alpha = alphaVlaue;
                })
                );
            seq.AppendCallback(() =>
            {
                canClick = true;
                prop1302.buttonClick_click();
            });
        }
    }
}
