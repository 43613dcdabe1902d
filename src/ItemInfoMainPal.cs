/*
 * Shows and hides the item panel with a scale animation and passes building and marking of items
 * on to ItemInfoPalService. ShowPalCall closes the detail view before rebuilding.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInfoMainPal : MonoBehaviour
{
    public ItemInfoPalService _ItemInfoPalService;

    public void ShowPalCall(List<ItemInfoModule> _lmoulde)
    {
        ShowSelf();

        _ItemInfoPalService._ItemInfoShowPalService.CloseShowPal1(false);

        _ItemInfoPalService.ItemInfoSystemInit(_lmoulde);
    }

    public void ItemCheck(Dictionary<int, bool> _dic)
    {
        _ItemInfoPalService.IsPickdItemInfoFlash(_dic);
    }

    public void ClosePalCall()
    {
        HideSelf();
    }

    public void CLoseShow()
    {
        // Hides the panel at once, with no sound or animation, unlike ClosePalCall.
        this.gameObject.SetActive(false);
    }

    private void HideSelf()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_banmuban, false, 1f);

        ItemsAni.SmallAni_Scale2(this.transform, 0.1f, () =>
         {
             // Deactivation waits for the callback so the shrink animation can finish first.
             this.gameObject.SetActive(false);
         });
    }

    private void ShowSelf()
    {
        this.gameObject.SetActive(true);

        ItemsAni.SmallAni_Scale2(this.transform, 0.1f, null);
    }
}
