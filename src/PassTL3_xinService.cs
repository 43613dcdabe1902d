/*
 * Window that plays a 0.3-second scale animation on itself each time it opens.
 */
using DG.Tweening;
using UnityEngine;

public class PassTL3_xinService : ViewWindowService
{
    protected override void OpenInit()
    {
        ItemsAni.SmallAni_Scale(transform, 0.3f);
    }
}
