/*
 * Pop-up where a prop is used on a spot. Use_lazhu picks prop button 1305 when the used prop is
 * 1300 and 1306 for any other prop. AnimaPlay then resets the moving object, shows the image and
 * moves the object to its end point over 0.5 s. At the end it hides the image and reveals and
 * clicks the chosen prop button. Both prop buttons are hidden on each open.
 */
using UnityEngine;
using DG.Tweening;

public class Pass13shitou : ViewWindowService
{

    private Pass13Data data;
    private Pass13Service service;

    public GameObject tu;
    public PropButtonService prop1305;
    public PropButtonService prop1306;
    public Transform anima;

    public PropUseButtonService useLazhu;

    public override void ChangeView_close()
    {
        // Forwards the close only after the first open has cached the service.
        if (service != null)
        {
            base.ChangeView_close();
        }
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
        prop1305.gameObject.SetActive(false);
        prop1306.gameObject.SetActive(false);
        initlazhu();
    }

    void initlazhu()
    {
        tu.SetActive(false);
        anima.localPosition = new Vector3(-36.9f, -107, 0);
    }

    public void Use_lazhu()
    {
        if (useLazhu.curUsePropId == 1300)
        {
            AnimaPlay(prop1305);
        }
        else
        {
            AnimaPlay(prop1306);
        }
    }

    void AnimaPlay(PropButtonService _prop)
    {
        Sequence seq = DOTween.Sequence();
        initlazhu();
        tu.SetActive(true);
        seq.Append(
            anima.DOLocalMove(new Vector3(-83.7f, -83.2f, 0), 0.5f)
            );
        seq.AppendCallback(() =>
        {
            tu.SetActive(false);
            _prop.gameObject.SetActive(true);
            _prop.buttonClick_click();
        });
    }
}
