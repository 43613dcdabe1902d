/*
 * Input relay for the slider puzzle. Filtered press, drag and release on the framed model are
 * forwarded to BighuaService_Bigboy, and the collider is switched together with the ray button so
 * a solved slider receives no hits.
 */
using UnityEngine;

//大少爷木架
public class RayBtModel_BigboyMujia : RayButtonService
{
    public PolygonCollider2D polygonCollider2D;
    public string nameStr;//区分牌
    
    public BighuaService_Bigboy bighuaService;

    /// <summary>
    /// Called from the service's OpenInit. It stores the back reference before input is enabled,
    /// because every handler uses it.
    /// </summary>
    public void init(bool _isMoveEnd, BighuaService_Bigboy _bighuaService)
    {
        bighuaService = _bighuaService;
        if (_isMoveEnd)
        {
            closeRayButton();
        }
        else
        {
            openRayButton();
        }
    }

    public override void closeRayButton()
    {
        base.closeRayButton();
        polygonCollider2D.enabled = false;
    }

    public override void openRayButton()
    {
        base.openRayButton();
        polygonCollider2D.enabled = true;
    }

    protected override void pressBeginEvent()
    {
        base.pressBeginEvent();
        // The handlers forward only when the hit object's name contains nameStr.
        if (buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            bighuaService.clickBeginPos(touchPosition);
        }
    }

    protected override void pressDownEvent()
    {
        base.pressDownEvent();
        if (buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            bighuaService.clickNowMovePos(touchPosition);
        }
    }

    protected override void releaseEvent()
    {
        base.releaseEvent();
        if(buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            bighuaService.exitClick();
        }
    }
}
