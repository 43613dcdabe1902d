/*
 * Runs the second hiding spot for the stolen object. The object is shown only when _zc1isover is
 * true and _dxjHideState is 1. The first click then moves the state to 2 and opens the thief
 * dialog, and later clicks fade the black background out. OpenInit resets the view before TwoInit
 * re-applies saved progress.
 */
using UnityEngine;
using DG.Tweening;

public class PassTL4_TaoshuService : ViewWindowService
{
    //-------------------------------------------

    PassTL4_Data_New data_New;

    [Space(20)]
    /// <summary>
    /// 赃物对象
    /// </summary>
    public GameObject _DXJ;
    /// <summary>
    /// 盗贼对话
    /// </summary>
    public ChatModule_pass11_1 _chat;
    /// <summary>
    /// 黑屏背景
    /// </summary>
    public UISprite _bg;
    /// <summary>
    /// 点击销毁
    /// </summary>
    bool _isclick;
    /// <summary>
    /// 初始位置
    /// </summary>
    public Vector3 _startpos;

    [Space(20)]
    /// <summary>
    /// 道具按钮2101 2105
    /// </summary>
    public PropButtonService[] propButtons;

    protected override void OpenInit()
    {
        data_New = PassTL4_Service_New.instance.data;

        First_GameInit();

        TwoInit();
    }
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
    }
    /// <summary>
    /// 进入 初始化
    /// </summary>
    public void First_GameInit()
    {
        for (int i = 0; i < propButtons.Length; i++)
        {
            // Each propId must be a key in _propHandPicDic.
            propButtons[i].init(data_New._propHandPicDic[propButtons[i].propId]);
        }

        _DXJ.SetActive(false);
        _DXJ.transform.localPosition = _startpos;

        _bg.alpha = 1;
        _isclick = false;

        _chat.CloseChat(false);
    }
    /// <summary>
    /// 回退 初始化
    /// </summary>
    public void TwoInit()
    {
        if (data_New._zc1isover)
        {
            _DXJ.SetActive(true);
        }

        if (data_New._dxjHideState != 1)
        {
            _DXJ.SetActive(false);
        }
    }
    /// <summary>
    /// 展开对话
    /// </summary>
    public void Btn_Click()
    {
        // Only state 1 counts here. Moving it to 2 makes the object findable in the Houshan window
        // instead.
        if (data_New._dxjHideState == 1 && !_isclick)
        {
            _isclick = true;
            data_New._dxjHideState = 2;

            _chat.ShowString_duihua(true);
        }
        else if (_isclick)
        {
            // After the find, each click fades the background alpha from its current value to 0 in
            // 0.35 s.
            DOTween.To(() => _bg.alpha, (xx) => _bg.alpha = xx, 0, 0.35f);
        }
    }
}
