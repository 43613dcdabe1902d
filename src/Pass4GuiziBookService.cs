/*
 * Book window that plays a 0.3 s scale-in each time it opens.
 */
using UnityEngine;

public class Pass4GuiziBookService : ViewWindowService
{
    protected override void OpenInit()
    {
        ItemsAni.SmallAni_Scale(transform, 0.3f);
    }
}
