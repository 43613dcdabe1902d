/*
 * Lights three candles in a fixed order, and each step widens a mask texture and moves a collider.
 * In the shared Pass6_NewData, _zhezhaomovedCount (0 to 3) decides which button works and indexes
 * _RectWight and _boxSize, while _is_useFire records which candles burn. LazhuInit must run before
 * any button, because it fetches the data. It resets every candle and button, then relights those
 * recorded as used. Each button tweens the mask width from the previous step's value to the next
 * over 0.6 s, then marks the matching prop-use button as used.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
/// <summary>
/// pass_6_new腊烛调程序
/// </summary>
public class LazhuService : MonoBehaviour, IInit
{
    /// <summary>
    /// 腊烛对象，用于初始化
    /// </summary>
    public List<Lazhu> _lazhus;

    /// <summary>
    /// Its uvRect width is driven by _RectWight, and its height is always written as 0.
    /// </summary>
    public UITexture _zhezhao;

    private Pass6_NewData data;

    /// <summary>
    /// 道具使用按钮脚本
    /// </summary>
    public PropUseButtonService[] propUseButtonServices;

    public PropButtonService propButton;

    [Space(30)]
    public List<float> _RectWight;
    public List<Vector3> _boxSize;
    public BoxCollider _box;



    #region UI控制

    /// <summary>
    /// Acts only at step 0. For example, it sets the count to 1, moves the collider to _boxSize[1]
    /// and tweens the width from _RectWight[0] to _RectWight[1].
    /// </summary>
    public void Btn_FireFistlazhu()
    {
        if (data._zhezhaomovedCount==0)
        {
            _lazhus[0].Openfire();
            data._is_useFire[0] = true;
            data._zhezhaomovedCount = 1;
            _box.center = _boxSize[data._zhezhaomovedCount];
            float yy = _RectWight[0];
            // Both lambdas capture yy: the tween writes into the local, and OnUpdate copies it
            // into the mask each frame.
            DOTween.To(() => yy, xx => yy = xx, _RectWight[data._zhezhaomovedCount], 0.6f).OnUpdate(() => {
                _zhezhao.uvRect = new Rect(0, 0, yy, 0);
            }).OnComplete(() => {
                // The first two steps also trigger propButton's click when the mask finishes; the
                // third step does not.
                propButton.buttonClick_click();
                propUseButtonServices[0].init(1);
            });
        }


    }

    public void Btn_TwoFistlazhu()
    {
        if (data._zhezhaomovedCount == 1)
        {
            _lazhus[1].Openfire();
            data._is_useFire[1] = true;
            data._zhezhaomovedCount = 2;
            _box.center = _boxSize[data._zhezhaomovedCount];
            float yy = _RectWight[1];
            DOTween.To(() => yy, xx => yy = xx, _RectWight[data._zhezhaomovedCount], 0.6f).OnUpdate(() => {
                _zhezhao.uvRect = new Rect(0, 0, yy, 0);
            }).OnComplete(() => {
                propButton.buttonClick_click();
                propUseButtonServices[1].init(1);
            });
        }

    }

    /// <summary>
    /// The final step, accepted only at count 2; it leaves the count at 3.
    /// </summary>
    public void Btn_ThereFistlazhu()
    {
        if (data._zhezhaomovedCount == 2)
        {
            _lazhus[2].Openfire();
            data._is_useFire[2] = true;
            data._zhezhaomovedCount = 3;
            _box.center = _boxSize[data._zhezhaomovedCount];
            float yy = _RectWight[2];
            DOTween.To(() => yy, xx => yy = xx, _RectWight[data._zhezhaomovedCount], 0.6f).OnUpdate(() => {
                _zhezhao.uvRect = new Rect(0, 0, yy, 0);
            }).OnComplete(() => {
                propUseButtonServices[2].init(1);
            });
        }
    }
    #endregion


    public void LazhuInit()
    {
        data = Pass6_NewService.instance.data;
        First_GameInit();
        TwoInit();
    }

    /// <summary>
    /// 首次进入游戏的界面调用
    /// </summary>
    public void First_GameInit()
    {

        for (int i = 0; i < _lazhus.Count; i++)
        {
            _lazhus[i].CloseFire();
        }

        for (int i = 0; i < propUseButtonServices.Length; i++)
        {
            propUseButtonServices[i].init(0);
        }

        // Restores the mask and collider for the saved step rather than step 0, so a reload keeps
        // progress.
        _zhezhao.uvRect = new Rect(0, 0, _RectWight[data._zhezhaomovedCount], 0);
        _box.center = _boxSize[data._zhezhaomovedCount];
    }


    /// <summary>
    /// 全部进入时刷新页面
    /// </summary>
    public void TwoInit()
    {
        // Assumes propUseButtonServices and _lazhus hold at least as many entries as _is_useFire.
        for (int i = 0; i < data._is_useFire.Length; i++)
        {
            if (data._is_useFire[i])
            {
                propUseButtonServices[i].init(1);
                _lazhus[i].Openfire();
            }
        }
    }

}
