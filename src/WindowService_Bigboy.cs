/*
 * Close-up of the window where a successful prop use swaps the zhuzi state. OpenInit shows the
 * state by whether prop 503 is already picked up. After a success, jianSprite rotates and fades,
 * 503 is picked up through its button, and PassFiveService swaps its scene objects.
 */
using DG.Tweening;
using UnityEngine;

public class WindowService_Bigboy : ViewWindowService
{
    public GameObject zhuziObj;
    public GameObject daoObj;
    public GameObject zhuziAllObj;
    public GameObject zhuziKanObj;
    public UISprite jianSprite;

    public PropButtonService propZhuganBtService;
    public PropUseButtonService propUseDaoBtService;
    public Vector3 jianBeginRotation;
    public Vector3 jianEndRotation;
    PassFiveData data;

    //初始化显示状态
    protected override void OpenInit()
    {
        base.OpenInit();
        data = PassFiveService.instance.data;

        showZhuziState(data.propHadPickupDic[503]);
        propZhuganBtService.init(data.propHadPickupDic[503]);

        //init道具使用按钮
        if (data.propHadPickupDic[503])
        {
            propUseDaoBtService.init(1);
            updateAlpha_jian(0);
            jianSprite.transform.localEulerAngles = jianEndRotation;
        }
        else
        {
            propUseDaoBtService.init(0);
            updateAlpha_jian(1);
            jianSprite.transform.localEulerAngles = jianBeginRotation;
        }

        daoObj.SetActive(false);
    }

    //成功使用刀回调
    public void finishEvent_successUseDao()
    {
        showZhuziState(true);
        daoObj.SetActive(true);

        // The pickup and the scene refresh wait for the 0.1 s delay plus the 0.1 s rotation, so
        // setShowZhuzi runs only after buttonClick_click.
        jianSprite.transform.DOLocalRotate(jianEndRotation, 0.1f).SetDelay(0.1f).OnComplete(() =>
        {
            pickupZhuzi();
            updateChangjing_zhugan();
        });

        float alphaV = 1;
        // The fade starts at 0.3 s, after the rotation has finished.
        DOTween.To(() => alphaV, x => alphaV = x, 0, 0.3f).SetDelay(0.3f).OnUpdate(() =>
        {
            updateAlpha_jian(alphaV);
        });

    }

    void updateAlpha_jian(float _value)
    {
        jianSprite.alpha = _value;
    }

    void updateChangjing_zhugan()
    {
        PassFiveService.instance.setNewState_zhugan();
    }

    void pickupZhuzi()
    {
        propZhuganBtService.buttonClick_click();
    }

    void showZhuziState(bool _isPickupZhugan)
    {
        zhuziAllObj.SetActive(!_isPickupZhugan);
        zhuziKanObj.SetActive(_isPickupZhugan);
    }
}
