/*
 * Drives a three-layer NGUI hint bubble that shows a sprite, a thinking texture, a monologue label
 * or a dialogue box. Each entry point sets showType and the close flag. setBeginShow then prepares
 * alphas and visibility, and playAnimation builds a DOTween sequence that fades the three
 * background layers in one after another, holds, and fades them out in reverse. alphaValues is the
 * shared state: tweens write it, and the setAlpha_id methods copy it onto widgets. isCanAddNew
 * blocks new bubbles until shortly before a run ends or the bubble is closed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class TishiAnimation_Think : MonoBehaviour
{
    /// <summary>
    /// Sprite shows showSprite, Sixu shows enterSixuObj and sixuTexture, Duihua uses the separate
    /// DuihuaSprite frame, and Dubai shows the label over the three background sprites.
    /// </summary>
    public enum ShowType
    {
        Sprite,
        Sixu,
        Duihua,
        Dubai
    }

    private ShowType showType;

    public GameObject mainObj; //主對象
    public float showTime = 3;//顯示時間
    public UISprite[] diSprites;//底框精靈
    public UISprite DuihuaSprite;
    public UISprite showSprite;
    public UILabel label;
    public UnityEngine.Events.UnityEvent nextEvent = new UnityEvent();
    public UnityEngine.Events.UnityEvent overEvent = new UnityEvent();
    public GameObject enterSixuObj;
    public UITexture sixuTexture;
    public UnityEngine.Events.UnityEvent pressEvent = new UnityEvent();//隐藏显示差异 - 按下触发的事件

    /// <summary>
    /// Index 0 and 1 are the first two background layers. Index 2 is the last layer together with
    /// the content widget, which is showSprite, label, sixuTexture or DuihuaSprite depending on
    /// showType.
    /// </summary>
    private float[] alphaValues = new float[3];//底框精靈的alpha值
    /// <summary>
    /// Fade-in duration per layer: 0.3s normally, or 0 when that layer was already fully opaque
    /// from a bubble still on screen.
    /// </summary>
    private float[] beginRunTimes = new float[3];
    /// <summary>
    /// True from setBeginShow until the bubble is hidden. While it is true, a new bubble keeps the
    /// current layer alphas instead of starting from 0.
    /// </summary>
    private bool isPlay;//是否可以連續播放
    /// <summary>
    /// Cleared by setBeginShow and set again by setCanClick, which runs 0.5s before the fade-out or
    /// on any closeTishi. The init methods return early while it is false.
    /// </summary>
    private bool isCanAddNew = true;//是否可以添加新的动画
    /// <summary>
    /// When true, playAnimation only fades in and never closes on its own, and buttonClick_press is
    /// allowed to fire pressEvent.
    /// </summary>
    private bool isNotClose = false;//是否不可關閉

    /// <summary>
    /// Hold time computed by setShowStyle from showTime and, for text styles, from the label
    /// length.
    /// </summary>
    private float duration = 0;//當前状态的時間
    public Sequence seq;

    /// <summary>
    /// Callback for the InitSay/PlaySay pair. setBeginShow clears it, so it has to be set after
    /// setup, which is what PlaySay does.
    /// </summary>
    private System.Action finishAni = null;

    /// <summary>
    /// 设置 对话框
    /// </summary>
    public void init(bool _isNotClose, UnityEvent _event = null)
    {
        // While a bubble is still running the whole call is ignored, style and close flag included.
        if (this.isCanAddNew == false)
        {
            return;
        }
        this.showType = ShowType.Sixu;
        this.isNotClose = _isNotClose;
        if (_event != null)
        {
            // pressEvent is replaced only when an event is passed; otherwise the one from an
            // earlier call stays.
            this.pressEvent = _event;
        }
        this.setBeginShow();
        this.playAnimation();

    }

    /// <summary>
    /// 设置 表情类
    /// </summary>
    public void init(NGUIAtlas _uiAtlas, string _spriteName, bool _isNotClose = false, UnityEvent _event = null)
    {
        if (this.isCanAddNew == false)
        {
            return;
        }
        this.showType = ShowType.Sprite;
        this.isNotClose = _isNotClose;
        if (_event != null)
        {
            this.pressEvent = _event;
        }
        this.showSprite.atlas = _uiAtlas;
        this.showSprite.spriteName = _spriteName;
        // The sprite is resized to its native pixel size after the atlas and sprite name change.
        showSprite.MakePixelPerfect();

        this.setBeginShow();
        this.playAnimation();
    }

    /// <summary>
    /// 设置 提示类
    /// </summary>
    /// <param name="_content"></param>
    public void init(string _content, ShowType _showType = ShowType.Dubai, bool _isNotClose = false)
    {
        if (this.isCanAddNew == false)
        {
            return;
        }
        this.showType = _showType;
        this.isNotClose = _isNotClose;
        this.label.text = _content;

        this.setBeginShow();
        this.playAnimation();
    }

    /// <summary>
    /// The dialogue bubble is always non-closing, so it stays up after fading in until closeTishi
    /// or Click_duihua hides it.
    /// </summary>
    public void initDuihua(string _content)
    {
        if (this.isCanAddNew == false)
        {
            return;
        }
        this.showType = ShowType.Duihua;
        this.isNotClose = true;
        this.label.text = _content;

        this.setBeginShow();
        this.playAnimation();
    }


    /// <summary>
    /// For Duihua, closeTishi(false) hides the bubble at once; nextEvent fires after that.
    /// </summary>
    public void Click_duihua()
    {
        closeTishi(false);
        if (this.nextEvent != null)
        {
            this.nextEvent.Invoke();
        }
    }

    /// <summary>
    /// 设置开始显示
    /// </summary>
    private void setBeginShow()
    {
        mainObj.SetActive(true);

        // Default state: every layer fades in over 0.3s starting from alpha 0.
        for (int i = 0; i < alphaValues.Length; i++)
        {
            beginRunTimes[i] = 0.3f;
            alphaValues[i] = 0;
        }

        // The bubble is locked, and any callback left by an earlier PlaySay is dropped.
        isCanAddNew = false;
        this.finishAni = null;

        // A bubble is still showing. Its current alphas are kept so the new fade-in continues from
        // where they are, and a layer already at 1 gets a zero-length fade.
        if (this.isPlay == true)
        {

            //快速消失判断
            if (this.showType == ShowType.Duihua)
            {
                // With no DuihuaSprite, the method returns before setShowStyle, so duration and
                // widget visibility are not updated.
                if(this.DuihuaSprite == null)
                {
                    return;
                }
                // The dialogue fade-in uses beginRunTimes[0] as its duration but alphaValues[2] as
                // its value.
                if (this.DuihuaSprite.alpha == 1)
                {
                    beginRunTimes[0] = 0;
                }
                else
                {
                    alphaValues[2] = this.DuihuaSprite.alpha;
                }
            }
            else
            {
                if (diSprites[0].alpha == 1)
                {
                    beginRunTimes[0] = 0;
                }
                else
                {
                    alphaValues[0] = diSprites[0].alpha;
                }

                if (diSprites[1].alpha == 1)
                {
                    beginRunTimes[1] = 0;
                }
                else
                {
                    alphaValues[1] = diSprites[1].alpha;
                }

                if (diSprites[2].alpha == 1)
                {
                    beginRunTimes[2] = 0;
                }
                else
                {
                    alphaValues[2] = diSprites[2].alpha;
                }

            }

        }

        else
        {
            // First bubble: isPlay is turned on and all alphas stay at 0.
            this.isPlay = true;
        }

        //设置展示的样式
        this.setShowStyle();
    }

    /// <summary>
    /// 动画播放
    /// </summary>
    private void playAnimation()
    {
        //DoKill清理动画缓存
        if (seq != null)
        {
            seq.Kill(false);
        }

        // The old sequence was killed without completing, so its overAnimation and overEvent do
        // not run for the interrupted bubble.
        seq = DOTween.Sequence();

        //统一播放入场动画
        if (this.isNotClose == false)
        {
            //入场动效

            if (this.showType == ShowType.Duihua)
            {
                this.seq.Append(DOTween.To(() => { return alphaValues[2]; }, x => alphaValues[2] = x, 1, beginRunTimes[0])
            .OnUpdate(() => { setAlpha_id2(); }));
                // The hold is shortened by 0.5s so that setCanClick fires 0.5s before the
                // fade-out. With showTime 3 and a short text, that is a 2.5s hold, the unlock,
                // then a 0.5s wait.
                this.seq.AppendInterval(this.duration - 0.5f);
                //可关闭时间需提前
                this.seq.AppendCallback(setCanClick);
                this.seq.AppendInterval(0.5f);
                //结束动画
                this.seq.Append(DOTween.To(() => { return alphaValues[2]; }, x => alphaValues[2] = x, 0, 0.3f)
                    .OnUpdate(() => { setAlpha_id2(); }));

                this.seq.OnComplete(delegate ()
                {
                    overAnimation();
                });
                return;
            }
            //入场动效
            this.seq.Append(DOTween.To(() => { return alphaValues[0]; }, x => alphaValues[0] = x, 1, beginRunTimes[0])
            .OnUpdate(() => { setAlpha_id0(); }));

            // Each later layer waits 0.05s and then fades over its beginRunTimes entry. On a fresh
            // bubble the full fade-in takes 0.3 + 0.35 + 0.35 = 1.0s.
            this.seq.Append(DOTween.To(() => { return alphaValues[1]; }, x => alphaValues[1] = x, 1, beginRunTimes[1]).SetDelay(0.05f)
                .OnUpdate(() => { setAlpha_id1(); }));

            this.seq.Append(DOTween.To(() => { return alphaValues[2]; }, x => alphaValues[2] = x, 1, beginRunTimes[2]).SetDelay(0.05f)
                .OnUpdate(() => { setAlpha_id2(); }));

            this.seq.AppendInterval(this.duration - 0.5f);
            //可关闭时间需提前
            this.seq.AppendCallback(setCanClick);
            this.seq.AppendInterval(0.5f);

            //结束动画
            this.seq.Append(DOTween.To(() => { return alphaValues[2]; }, x => alphaValues[2] = x, 0, 0.3f)
                    .OnUpdate(() => { setAlpha_id2(); }));

            this.seq.Append(DOTween.To(() => { return alphaValues[1]; }, x => alphaValues[1] = x, 0, 0.3f).SetDelay(0.05f)
                    .OnUpdate(() => { setAlpha_id1(); }));

            this.seq.Append(DOTween.To(() => { return alphaValues[0]; }, x => alphaValues[0] = x, 0, 0.3f).SetDelay(0.05f)
                    .OnUpdate(() => { setAlpha_id0(); }));

            this.seq.OnComplete(delegate ()
            {
                overAnimation();
            });
        }
        else
        {
            // Non-closing path: only the fade-in is built, with no hold, unlock or overAnimation,
            // so isCanAddNew stays false until closeTishi.
            if (this.showType == ShowType.Duihua)
            {
                this.seq.Append(DOTween.To(() => { return alphaValues[2]; }, x => alphaValues[2] = x, 1, beginRunTimes[0])
              .OnUpdate(() => { setAlpha_id2(); }));

            }
            else
            {
                //入场动效
                this.seq.Append(DOTween.To(() => { return alphaValues[0]; }, x => alphaValues[0] = x, 1, beginRunTimes[0])
               .OnUpdate(() => { setAlpha_id0(); }));

                this.seq.Append(DOTween.To(() => { return alphaValues[1]; }, x => alphaValues[1] = x, 1, beginRunTimes[1]).SetDelay(0.05f)
                    .OnUpdate(() => { setAlpha_id1(); }));

                this.seq.Append(DOTween.To(() => { return alphaValues[2]; }, x => alphaValues[2] = x, 1, beginRunTimes[2]).SetDelay(0.05f)
                    .OnUpdate(() => { setAlpha_id2(); }));
            }
            // Used by PlaySay: finishAni runs as soon as the fade-in ends.
            seq.OnComplete(delegate ()
            {
                if (this.finishAni != null)
                {
                    this.finishAni();
                }
            });
        }

    }

    private void setCanClick()
    {
        isCanAddNew = true;
    }

    private void setAlpha_id0()
    {
        diSprites[0].alpha = this.alphaValues[0];
    }

    private void setAlpha_id1()
    {
        diSprites[1].alpha = this.alphaValues[1];
    }

    /// <summary>
    /// Besides the last background layer, index 2 also fades the content widget for the current
    /// style. Sixu falls into the default case and fades sixuTexture.
    /// </summary>
    private void setAlpha_id2()
    {
        switch (showType)
        {
            case ShowType.Sprite:
                diSprites[2].alpha = this.alphaValues[2];
                showSprite.alpha = this.alphaValues[2];
                break;
            case ShowType.Duihua:
                {
                    if (this.DuihuaSprite == null)
                    {
                        return;
                    }
                    this.DuihuaSprite.alpha = this.alphaValues[2];
                    this.label.alpha = this.alphaValues[2];
                    break;
                }

            case ShowType.Dubai:
                diSprites[2].alpha = this.alphaValues[2];
                label.alpha = this.alphaValues[2];
                break;
            default:
                diSprites[2].alpha = this.alphaValues[2];
                sixuTexture.alpha = this.alphaValues[2];
                break;
        }
    }

    /// <summary>
    /// The non-Duihua branch reads alphaValues[j] and setAlpha_id2 writes diSprites[2], so those
    /// styles rely on exactly three background sprites.
    /// </summary>
    private void setShowStyle()
    {
        if (showType == ShowType.Duihua)
        {
            if (this.DuihuaSprite == null)
            {
                return;
            }
            this.DuihuaSprite.alpha = this.alphaValues[2];
            this.DuihuaSprite.gameObject.SetActive(true);
            // The dialogue style shows only DuihuaSprite and hides all three background layers.
            for (int j = 0; j < this.diSprites.Length; j++)
            {
                this.diSprites[j].gameObject.SetActive(false);
            }
        }
        else
        {
            if (this.DuihuaSprite != null)
            {
                this.DuihuaSprite.gameObject.SetActive(false);
            }
            for (int j = 0; j < this.diSprites.Length; j++)
            {
                this.diSprites[j].gameObject.SetActive(true);
                this.diSprites[j].alpha = this.alphaValues[j];
            }
        }

        switch (this.showType)
        {
            case ShowType.Sprite:
                {
                    this.duration = this.showTime;
                    this.label.gameObject.SetActive(false);
                    this.showSprite.gameObject.SetActive(true);
                    if (this.enterSixuObj != null)
                    {
                        this.enterSixuObj.SetActive(false);
                    }
                    // Content starts at the last layer's alpha, so it fades in together with that
                    // layer.
                    this.showSprite.alpha = this.alphaValues[this.diSprites.Length - 1];
                    break;
                }

            case ShowType.Duihua:
                {
                    if (this.label.text.Length < 15)
                    {
                        this.duration = this.showTime;
                    }
                    else
                    {
                        // Long texts get 0.2s more per character from the fifteenth on. Example:
                        // 25 characters with showTime 3 gives 3 + (25 - 15) * 0.2 = 5s.
                        this.duration = this.showTime + (this.label.text.Length - 15) * 0.2f;
                    }

                    if (this.enterSixuObj != null)
                    {
                        enterSixuObj.SetActive(false);
                    }
                    this.showSprite.gameObject.SetActive(false);
                    this.label.gameObject.SetActive(true);
                    this.label.alpha = this.alphaValues[this.diSprites.Length - 1];

                    break;
                }
            case ShowType.Dubai:
                {
                    if (this.label.text.Length < 15)
                    {
                        this.duration = this.showTime;
                    }
                    else
                    {
                        this.duration = this.showTime + (this.label.text.Length - 15) * 0.2f;
                    }

                    if (this.enterSixuObj != null)
                    {
                        enterSixuObj.SetActive(false);
                    }
                    this.showSprite.gameObject.SetActive(false);
                    this.label.gameObject.SetActive(true);
                    this.label.alpha = this.alphaValues[this.diSprites.Length - 1];
                    break;
                }
            case ShowType.Sixu:
                {
                    this.duration = this.showTime;
                    // Unlike the other styles, Sixu uses enterSixuObj without a null check, so it
                    // must be assigned for this style.
                    this.enterSixuObj.SetActive(true);
                    this.showSprite.gameObject.SetActive(false);
                    this.label.gameObject.SetActive(false);
                    sixuTexture.alpha = this.alphaValues[this.diSprites.Length - 1];
                    break;
                }
        }
    }

    /// <summary>
    /// 关闭提示
    /// </summary>
    /// <param name="_iscallback">方法中回调后隐藏</param>
    public virtual void closeTishi(bool _iscallback = false)
    {
        // Both branches unlock new bubbles first. With _iscallback true the sequence is only
        // killed: the bubble stays on screen at its current alphas and isPlay keeps its value.
        if (_iscallback == false)
        {
            this.setCanClick();
            //相框提示特殊情快速消失
            if (this.showType == ShowType.Sprite || this.showType == ShowType.Dubai)
            {
                CloseXiangfa();
            }
            else
            {
                this.isPlay = false;
                if (this.seq != null)
                {
                    this.seq.Kill(false);
                }
                this.mainObj.SetActive(false);
            }
        }
        else
        {
            this.setCanClick();
            if (this.seq != null)
            {
                this.seq.Kill(false);
            }
        }
    }

    private void overAnimation()
    {
        // Reached only from auto-closing sequences. The immediate and quick close paths hide the
        // bubble without invoking overEvent.
        this.isPlay = false;
        this.mainObj.SetActive(false);
        // finishAni runs only while overEvent is non-null; each new bubble clears it.
        if (overEvent != null)
        {
            overEvent.Invoke();
            if (this.finishAni != null)
            {
                this.finishAni();
            }
        }
    }

    public void buttonClick_press()
    {
        // Press handling is active only for non-closing bubbles.
        if (this.isNotClose == false)
        {
            return;
        }

        if (this.pressEvent != null)
        {
            this.pressEvent.Invoke();
        }
    }


    public void InitSay(string _content)
    {
        // Unlike the init methods, this skips the isCanAddNew check and does not start any
        // animation; PlaySay has to follow it.
        this.showType = ShowType.Duihua;
        this.isNotClose = true;
        this.label.text = _content;

        this.setBeginShow();
    }
    public void PlaySay(System.Action _callBack)
    {
        // The callback is stored after setup, because setBeginShow clears finishAni.
        this.finishAni = _callBack;
        this.playAnimation();
    }
    public void CloseSay()
    {
        closeTishi(false);
    }

    /// <summary>
    /// 快速消失
    /// </summary>
    protected void CloseXiangfa()
    {
        if (this.seq != null)
        {
            this.seq.Kill(false);
        }

        this.seq = DOTween.Sequence();

        // Each fade starts from the layer's current alpha and always lasts 0.3s, plus a 0.05s
        // delay for the second and third layers.
        this.seq.Append(DOTween.To(() => { return alphaValues[2]; }, x => alphaValues[2] = x, 0, 0.3f)
                .OnUpdate(() => { setAlpha_id2(); }));

        this.seq.Append(DOTween.To(() => { return alphaValues[1]; }, x => alphaValues[1] = x, 0, 0.3f).SetDelay(0.05f)
                .OnUpdate(() => { setAlpha_id1(); }));

        this.seq.Append(DOTween.To(() => { return alphaValues[0]; }, x => alphaValues[0] = x, 0, 0.3f).SetDelay(0.05f)
                .OnUpdate(() => { setAlpha_id0(); }));

        this.seq.OnComplete(delegate ()
        {
            // Only here is isPlay cleared for the quick close, so a bubble started during this
            // fade still keeps the current alphas.
            this.mainObj.SetActive(false);
            this.isPlay = false;
        });
    }
}
