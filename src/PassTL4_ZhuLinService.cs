/*
 * Runs the first hiding spot in the chain of windows that share _dxjHideState. Here the object is
 * shown when _zc1isover is true and the state is 0. The first click moves the state to 1, which
 * the Taoshu window waits for. OpenInit resets the view, and TwoInit then restores saved progress.
 */
using UnityEngine;
using DG.Tweening;

public class PassTL4_ZhuLinService : ViewWindowService, IInit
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

        // A state past 0 means the object was already found here, so it stays hidden.
        if (data_New._dxjHideState != 0)
        {
            _DXJ.SetActive(false); 
        }
    }
    /// <summary>
    /// 展开对话
    /// </summary>
    public void Btn_Click()
    {
        if (data_New._dxjHideState == 0 && !_isclick)
        {
            Debug.Log("ckicl");
            _isclick = true;
            data_New._dxjHideState = 1;

            _chat.ShowString_duihua(true);
        }
        else if(_isclick)
        {
            // Once the object has been clicked, further clicks fade the black background out over
            // 0.35 s.
            DOTween.To(() => _bg.alpha, (xx) => _bg.alpha = xx, 0, 0.35f);
        }
    }
}
