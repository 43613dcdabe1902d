/*
 * Runs a window with three steps whose state is kept in PassEightData. First, every item whose
 * useYao flag is false must be used. Next, chuBT is pressed, which sets clickChu. Last, use804 is
 * used, which adds 805 to propList and then shows and clicks prop805. Each open rebuilds the view
 * from those flags. Init calls SetUseYao, SetChu and SetUse804 in that order, because the first
 * may enable chuBT and the other two may disable it again.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class pass8taoshu :ViewWindowService
{
    PassEightData data;
    PassEightService service;
    public GameObject useYao;
    public Transform yao;
    public UIButton chuBT;
    public GameObject use804;
    public GameObject kong;
    public PropButtonService prop805;
    public Animation animation;
    public GameObject texiao;
	public override void ChangeView_close ()
	{
		GameSoundManager.instance.stopSound ();
		base.ChangeView_close ();
	}
    protected override void OpenInit()
    {
        base.OpenInit();
        service = PassEightService.instance;
        data = service.data;
        Init();
    }
    void Init()
    {
        texiao.SetActive(false);
        animation.Stop("ChuAnima");
        // The button's pose is set explicitly after the clip is stopped, so it starts in the same
        // place on every open.
        chuBT.transform.localPosition = new Vector3(-50,-10,0);
        chuBT.transform.localEulerAngles = new Vector3(0,0,90);
        init_yao();
        SetUseYao();
        SetChu();
        SetUse804();
        kong.SetActive(false);
        prop805.gameObject.SetActive(false);
        
    }
    void SetUseYao()
    {
        // chuBT is enabled only when every flag is true; the first false flag shows useYao and
        // disables the button. An empty array leaves both unchanged.
        for (int i = 0; i < data.useYao.Length; i++)
        {
            if (!data.useYao[i])
            {
                useYao.SetActive(true);
                chuBT.enabled = false;
                break;
            }
            if (i == data.useYao.Length - 1)
            {
                useYao.SetActive(false);
                chuBT.enabled = true;
            }
        }
    }
    void SetChu()
    {
        // After the button has been clicked once, it stays disabled on later opens.
        if (chuBT.enabled)
        {
            if (data.clickChu)
                chuBT.enabled = false;
        }
    }
    void SetUse804()
    {
        // chuBT is disabled once 804 has been used, and also once chu has been clicked while 804
        // is still unused; the use804 target is shown only in the second case.
        if (data.use804)
        {
            use804.SetActive(false);
            chuBT.enabled = false;
        }
        else
        {
            if (data.clickChu)
            {
                use804.SetActive(true);
                chuBT.enabled = false;
            }
            else
            {
                use804.SetActive(false);
            }
        }
    }
    void init_yao()
    {
        for (int i=0;i <yao.childCount;i++)
        {
            Transform item = yao.GetChild(i);
            item.gameObject.SetActive(false);
            item.localPosition = Vector3.zero;
            item.localScale = Vector3.one;

        }
    }
    /// <summary>
    /// Shows only child _i and tweens it 70 units down while it shrinks to zero over one second.
    /// Any running sequence is killed first so the tweens don't stack.
    /// </summary>
    void yaoAnima(int _i)
    {
        init_yao();
        Transform item = yao.GetChild(_i);
        item.gameObject.SetActive(true);
        if(yaoSeq!=null)
        {
            yaoSeq.Kill(false);
        }
        yaoSeq = DOTween.Sequence();
        yaoSeq.Append(item.DOLocalMoveY(-70,1)).Join(item.DOScale(0,1));
        // The success sound plays only when this use leaves every flag true.
        for (int i = 0; i < data.useYao.Length; i++)
        {
            if (!data.useYao[i])
                break;
            if (i == data.useYao.Length - 1)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
            }
        }
		SetUseYao();
    }
    DG.Tweening.Sequence yaoSeq;
    PropUseButtonService useyao;
    public void UseyYao_true()
    {
        if(useyao==null)
        {
           useyao = useYao.GetComponent<PropUseButtonService>();
        }
        // Prop ids map to flag indices by subtracting 806; for example, 808 maps to index 2. Ids
        // must lie between 806 and 805 plus the array length.
        int i = useyao.curUsePropId-806;
        data.useYao[i] = true;
        yaoAnima(i);
    }
    public void UseYao_false()
    {
        GuidanceNotesService.instance.play("得拿个东西来装");
    }
    public void Click_chu()
    {
        data.clickChu = true;
        // With clickChu now true, SetChu disables the enabled button so it can't be pressed a
        // second time.
        SetChu();
        // Rewinding before Play restarts the clip from its start even if it has run before.
        animation.Rewind("ChuAnima");
        animation.Play("ChuAnima");
        texiao.SetActive(true);
        StartCoroutine(CloseTexiao());
        use804.SetActive(true);
    }
    private IEnumerator CloseTexiao()
    {
        // The sound plays at 0.5 seconds and the effect is hidden at 2.8 seconds in total.
        yield return new WaitForSeconds(0.5f);
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_moyao);
        yield return new WaitForSeconds(2.3f);
        texiao.SetActive(false);
    }
    DG.Tweening.Sequence useSeq;
    public void Use804_true()
    {
        data.use804 = true;
        // 805 is appended here with no check for duplicates.
        data.propList.Add(805);
        SetUse804();
        kong.SetActive(true);
        if(useSeq!=null)
        {
            useSeq.Kill(false);
        }
        // After 0.2 seconds, prop805 replaces the kong placeholder; after another 0.2 seconds,
        // prop805's click handler runs.
        useSeq = DOTween.Sequence();
        useSeq.AppendInterval(0.2f);
        useSeq.AppendCallback(delegate
         {
             prop805.gameObject.SetActive(true);
             kong.SetActive(false);
         });
        useSeq.AppendInterval(0.2f);
        useSeq.AppendCallback(prop805.buttonClick_click);

    }
}
