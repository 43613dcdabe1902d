/*
 * Shows the eldest son and daughter objects according to story flags in Pass4Data. Init shows the
 * main object once _is_think2over is set. It then enables the two rotation tweens and the daughter
 * only after the mandarin order is solved, and in that case also moves the camera to the daughter.
 */
using UnityEngine;

public class EldestSonAndDaughterService : MonoBehaviour
{
    public GameObject mainObj;
    public TweenRotation tweenR1;
    public TweenRotation tweenR2;
    public GameObject eldestDuaghterObj;
    public Transform tishiThinkTransform_EldestSon;
    public TishiAnimation_Think tishiAnimation_EldestSon;
    public string[] eldestSonThinkStr;

    public void Init()
    {
        ShowObj(Pass4Service.instance.data._is_think2over);
        ShowTrembleAnim();
    }

    public void ClickEldestSon()
    {
    }

    /// <summary>
    /// Only the text is passed on, shown with ShowType.Dubai; the atlas and sprite parameters are
    /// not used.
    /// </summary>
    private void TishiThink_EldestSon(string _content="",NGUIAtlas _atlas=null, string _spriteName = null)
	{
        tishiAnimation_EldestSon.init(_content, TishiAnimation_Think.ShowType.Dubai,false);	
	}

    public void ShowObj(bool isShow)
    {
        mainObj.SetActive(isShow);
    }

    public void ShowTrembleAnim()
    {
        // Each of the three visuals is switched on or off by the same flag, so reopening after
        // solving restores them.
        tweenR1.enabled=Pass4Service.instance.data.isOrderMandarin;
        tweenR2.enabled=Pass4Service.instance.data.isOrderMandarin;
        eldestDuaghterObj.SetActive(Pass4Service.instance.data.isOrderMandarin);

        if(Pass4Service.instance.data.isOrderMandarin)
        {
            Pass4Service.instance.MoveCameraToEldestDaughter();
        }
    }
}
