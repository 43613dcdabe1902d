/*
 * Overrides Bron with an empty body, so calling it does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class GuahuaAni : ItemsAni
{
    public override void Bron()
    {
        return;
    }
}
