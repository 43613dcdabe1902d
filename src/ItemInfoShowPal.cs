/*
 * Detail panel that shows a fragment's sprite and text with a sound and a scale animation, and
 * hides again through the same animation.
 */
using UnityEngine;
using UnityEngine.Events;

public class ItemInfoShowPal : MonoBehaviour {
    
    //图 
    public UISprite _ItemSpriye;
    //信息
    public UILabel _ItemInfo;


    public void ShowPalChall(ItemInfo _info) {
        ShowSelf();
        CopyOneItemInfo(_info); //数据集
    }

    public void CloseShowPal() {
        HideSelf(true);
    }

    /// <summary>
    /// Same as CloseShowPal, but lets the caller skip the closing sound.
    /// </summary>
    public void CloseShowPal1(bool _playsound) {
        HideSelf(_playsound);
    }

    private void CopyOneItemInfo(ItemInfo _info) {
        _ItemInfo.text = _info.Info;
        _ItemSpriye.spriteName = _info.SpriteNamm;
    }

    private void ClearItemInfo() {
        _ItemSpriye.spriteName = "prop_102";
        _ItemInfo.text = "青禾开发者！";
    }
    
    
    //开关
    private void ShowSelf() {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_putdownMukuai,false,1);
        gameObject.SetActive(true);
        ItemsAni.SmallAni_Scale2(transform,0.1f,null);
    }

    private void HideSelf(bool _playsound) {
        if (_playsound) {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_banmuban,false,1);
        }
        // Deactivation happens only in the callback given to ItemsAni.SmallAni_Scale2, so the
        // panel stays active while that animation runs.
        ItemsAni.SmallAni_Scale2(transform,0.1f,()=>{
            gameObject.SetActive(false);
        });
    }

}
