/*
 * Handles prop uses on the tatami. Each success drops the prop's sprite under a lid, then plays
 * one smoke sprite rising while fading in and out, and useYaoBtZhezhao stays active until the end.
 * Ids up to 507 are recorded once in useSuccessYaoList, which StonedoorLockService_Bigboy checks;
 * higher ids show a random one of four other smoke sprites. Closing the window refreshes the danlu
 * area.
 */
using DG.Tweening;
using UnityEngine;

public class TatamiGameService_Bigboy : ViewWindowService
{

    public GameObject lugaiObj;
    public GameObject lugaiBtObj;
    public GameObject useYaoBtZhezhao;
    public UISprite[] yanwuSprites;

    public PropUseButtonService propUseBtService;

    public UISprite yaochaiSprit;

    PassFiveData data;
    Sequence seq_yan;

    //初始化显示状态
    protected override void OpenInit()
    {
        base.OpenInit();
        data = PassFiveService.instance.data;
        lugaiBtObj.SetActive(true);
        lugaiObj.transform.localPosition = Vector3.zero;

        propUseBtService.init(1000);
        setUseYaoBtZhezhao(false);

        for (int i = 0; i < yanwuSprites.Length; i++)
        {
            yanwuSprites[i].alpha = 0;
            yanwuSprites[i].transform.localPosition = Vector3.zero;
        }

    }

    //成功使用道具回调
    public void finishEvent_successUseYao()
    {
        // The sprite name is prop_ plus the id; for example, 505 gives prop_505.
        yaochaiSprit.spriteName = "prop_" + propUseBtService.curUsePropId;
        yaochaiSprit.transform.localPosition = new Vector3(-25, 40f, 0);
        yaochaiSprit.transform.localScale = Vector3.one;
        setUseYaoBtZhezhao(true);

        int showYanId = 0;

        //药柜道具使用次数-
        data.yaoCount--;

        //如果是正常的四个药
        if (propUseBtService.curUsePropId <= 507)
        {//四个药中的一个

            if (!data.useSuccessYaoList.Contains(propUseBtService.curUsePropId))
            {
                data.useSuccessYaoList.Add(propUseBtService.curUsePropId);
            }
            // Ids 504 to 507 map to smoke 0 to 3; for example, 506 gives 2.
            showYanId = propUseBtService.curUsePropId -504;
        }
        else
        {//使用好几次的药
            // Unity's integer Random.Range excludes the maximum, so this picks 4 to 7.
            showYanId = 4 + Random.Range(0, 4);
        }

        yanwuSprites[showYanId].transform.localPosition = Vector3.zero;
        playShowYanAnimation(showYanId);
    }

    //弹出道具使用提示
    public void ButtonClick_tipUseYao()
    {

    }

    /// <summary>
    /// The lid rises to y=70 and the prop sprite turns visible. The lid then comes back down while
    /// the sprite drops to y=0 and hides. Next the smoke rises to 80 over 1.3 s as alpha goes 0 to
    /// 1 in 0.7 s, then to 160 over 2 s as alpha falls to 0 after 0.5 s. Both alpha tweens drive
    /// the same local alphaV.
    /// </summary>
    void playShowYanAnimation(int _yanId)
    {
        if (seq_yan != null)
        {
            // Kill(false) skips the old sequence's overAnimationYan; the new sequence clears the
            // mask when it ends.
            seq_yan.Kill(false);
        }
        seq_yan = DOTween.Sequence();
        float alphaV = 0;

        seq_yan.Append(lugaiObj.transform.DOLocalMoveY(70, 0.3f).OnStart(() =>
        {
            yaochaiSprit.alpha = 1;
        }));
        seq_yan.Append(lugaiObj.transform.DOLocalMoveY(0, 0.3f));
        seq_yan.Join(yaochaiSprit.transform.DOLocalMoveY(0, 0.3f).OnComplete(() =>
        {
            yaochaiSprit.alpha = 0;
        }));


        seq_yan.Append(yanwuSprites[_yanId].transform.DOLocalMoveY(80, 1.3f).SetEase(Ease.OutCubic));
        Tween tween1 = DOTween.To(() => alphaV, x => alphaV = x, 1, 0.7f);
        seq_yan.Join(tween1.OnUpdate(() =>
        {
            updataYanAlpha(_yanId, alphaV);
        }));

        seq_yan.Append(yanwuSprites[_yanId].transform.DOLocalMoveY(160, 2).SetEase(Ease.OutCubic));
        Tween tween2 = DOTween.To(() => alphaV, x => alphaV = x, 0, 0.7f).SetDelay(0.5f);
        seq_yan.Join(tween2.OnUpdate(() =>
        {
            updataYanAlpha(_yanId, alphaV);
        }));

        seq_yan.OnComplete(overAnimationYan);
    }
    void updataYanAlpha(int _yanId, float _alphaV)
    {
        yanwuSprites[_yanId].alpha = _alphaV;
    }

    void overAnimationYan()
    {
        setUseYaoBtZhezhao(false);
    }

    void setUseYaoBtZhezhao(bool _isOpen)
    {
        useYaoBtZhezhao.SetActive(_isOpen);
    }

    /// <summary>
    /// Refreshes the danlu view before the base close.
    /// </summary>
    public override void ChangeView_close()
    {
        PassFiveService.instance.init_danlu();
         
        base.ChangeView_close();
    }
}
