/*
 * Shakes a transform when clicked by rotating it to beginTargetRotation and back to
 * endTargetRotation with DOTween, and plays a sound picked by soundEffectType. Each click adds to
 * a pending count that is capped at maxPlayCount. Each finished shake lowers the count and starts
 * the next one, so clicks during a shake are queued instead of restarting it.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 震动类
/// </summary>
public class ClickShakeAnimation : MonoBehaviour
{
    public Transform targetTransform;

    /// <summary>
    /// 可以指定震动次数
    /// </summary>
    public int maxPlayCount = 2;

    public float duration_bAni = 0.2f;
    public float duration_eAni = 1f;

    public enum SoundEffectType
    {
        Lanterns,//灯笼震动音效
        China,//瓷器震动音效
        Plants,//植物震动音效
        Wood,//木头震动音效
        Empty,//空音效
    }

    public SoundEffectType soundEffectType;

    public Vector3 beginTargetRotation;
    public Vector3 endTargetRotation;

    public AnimationCurve beginAnimationCurve;
    public AnimationCurve endAnimationCurve;

    protected int shengyuCount;

    protected bool isPlaying;

    protected virtual void Start()
    {
        isPlaying = false;
        shengyuCount = 0;

        // Uses the component's own transform when no target is assigned.
        if (targetTransform == null)
        {
            targetTransform = transform;
        }

        targetTransform.localEulerAngles = endTargetRotation;
    }

    public virtual void buttonClick_click()
    {
        playSound();

        // This caps how many shakes can be queued: with maxPlayCount 2, three quick clicks still
        // give only two shakes.
        if (shengyuCount < maxPlayCount)
        {
            shengyuCount++;
        }

        checkShengyuCount();
    }

    protected virtual void playSound()
    {
        switch (soundEffectType)
        {
            // Empty, and any value not listed here, plays no sound.
            default:
                return;
            case SoundEffectType.Lanterns:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_denglong);
                break;
            case SoundEffectType.China:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_clickCiqi);
                break;
            case SoundEffectType.Plants:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_plants);
                break;
            case SoundEffectType.Wood:
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_wood);
                break;
        }
    }

    protected virtual void checkShengyuCount()
    {
        if (shengyuCount <= 0)
            return;

        playAnimation();
    }

    protected void playAnimation()
    {
        // While a shake is running, a click only raises the count; the completion callback then
        // runs the queued shakes one after another.
        if (isPlaying)
            return;

        targetTransform.localEulerAngles = endTargetRotation;

        //当目标角度大于原始角度时  往正方向摆动  正值（小）~~正值（大） 反之负值（大	）~~~（负值（小）
        targetTransform.DOLocalRotate(beginTargetRotation, duration_bAni, RotateMode.Fast)
        .SetEase(beginAnimationCurve).OnPlay(() => { isPlaying = true; });
        // The return rotation starts after a fixed 0.2 s delay, which equals the default
        // duration_bAni. Changing duration_bAni alone therefore makes the two tweens overlap or
        // leaves a pause between them.
        targetTransform.DOLocalRotate(endTargetRotation, duration_eAni, RotateMode.Fast)
        .SetEase(endAnimationCurve).SetDelay(0.2f)
        .OnComplete(() =>
        {
            isPlaying = false;
            shengyuCount--;
            checkShengyuCount();
        });
    }
}
