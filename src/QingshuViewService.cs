/*
 * Shows the qinshu picture over a mask button. It opens instantly, or scaled up from zero after
 * 0.5 s when opened with animation. isPlayAnimation remembers which way it was opened. Closing an
 * animated showing first triggers the pearl hairpin window's auto-close, then shrinks the picture
 * before closing.
 */
using DG.Tweening;
using UnityEngine;

public class QingshuViewService : ViewWindowService
{
    public UIButton qingshuZhezhaoBtObj;
    public UITexture qingshuTexture;

    private bool isPlayAnimation;

    protected override void OpenInit()
    {
        base.OpenInit();

        // The mask button starts disabled on every open and is enabled by showQingshu.
        qingshuZhezhaoBtObj.enabled = false;
    }
    public override void OpenShow(ViewWindowService lastV =null, bool _isAnimation = false, bool _isNeedLoading_return = true)
    {
        base.OpenShow(lastV, _isAnimation, _isNeedLoading_return);
        showQingshu();
        isPlayAnimation = _isAnimation;
        if (isPlayAnimation)
        {
            // Overrides the full scale set by showQingshu just above, so the tween grows the
            // picture from nothing.
            qingshuTexture.transform.localScale = Vector3.zero;
            //播放显示动画 延迟开启自动解密动画
            qingshuTexture.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.5f).SetEase(Ease.OutCubic).OnComplete(showQingshu);
        }
        else
        {
            showQingshu();
        }
    }

    private void showQingshu()
    {
        qingshuTexture.transform.localScale = Vector3.one;
        qingshuZhezhaoBtObj.enabled = true;
    }

    public void buttonClick_closeShowQingshu()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_click, true, 1f);
        if (isPlayAnimation)
        {
            // Cleared here so a second close goes straight to CloseShow.
            isPlayAnimation = false;
            PassTwoService.instance.getPearlHairpinGameService().closeShow_auto();
            // Disabling the mask button blocks further clicks during the 0.5 s shrink. It is
            // enabled again just before the view closes.
            qingshuZhezhaoBtObj.enabled = false;
            qingshuTexture.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutCubic).OnComplete(delegate {
                qingshuZhezhaoBtObj.enabled = true;
                CloseShow(true);
            });
        }
        else
        {
            CloseShow(true);
        }
    }
}
