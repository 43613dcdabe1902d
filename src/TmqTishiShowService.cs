/*
 * Resets a popup when it opens: after the base setup, the content returns to full scale and the
 * backdrop sprite's alpha is set to 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 调麻将提示界面服务
/// </summary>
public class TmqTishiShowService :  ViewWindowService
{

    [Header("private")]
    public GameObject showObj;
    public UISprite heidiSprite;
 

    protected override void OpenInit()
    {
        base.OpenInit();
        showObj.transform.localScale = new Vector3(1, 1, 1);
        setHeidiAlpha(0.5f);
    }

    private void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }

}
