/*
 * Runs the third hiding spot for the stolen object and the shovel dig, both in one view window. On
 * open, OpenInit resets every element to its starting look, and TwoInit then re-applies progress
 * from the shared PassTL4_Data_New, so reopening the window restores earlier results. The object
 * can be found here only when _dxjHideState is 2, a value the other hiding-spot windows advance to
 * from 0. Finding it sets the state to 3 and raises flags that CloseShow and the JFR chat read.
 * Using prop 2101 plays the shovel sequence and reveals the second dirt pile.
 */
using UnityEngine;
using DG.Tweening;

public class PassTL4_HoushanService : ViewWindowService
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
    /// 铲子
    /// </summary>
    public UISprite _chanzi;
    /// <summary>
    /// 铲子初始位置
    /// </summary>
    public Vector3 _chanziStartPos;

    /// <summary>
    /// 铲起序列
    /// </summary>
    Sequence _seq;

    /// <summary>
    /// 土堆2
    /// </summary>
    public GameObject _tudui2;

    [Space(20)]
    /// <summary>
    /// 道具按钮2101 2105
    /// </summary>
    public PropButtonService[] propButtons;
    /// <summary>
    /// 道具使用按钮
    /// </summary>
    public PropUseButtonService propUseButton;
    protected override void OpenInit()
    {
        data_New = PassTL4_Service_New.instance.data;

        First_GameInit();

        TwoInit();
    }
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        // Stops a shovel sequence that is still running when the window closes, so its callbacks
        // cannot change the view afterwards.
        _seq.Kill();
        data_New = PassTL4_Service_New.instance.data;
        base.CloseShow(isReturnRoLastView);

        // Only after the object has been found here (Btn_Click sets both values) does closing pass
        // control to the NPC selection and the chat service.
        if (data_New._is_findgameover && data_New._npcchagestate == 2)
        {
            PassTL4_Service_New.instance._PassTL4_NpcControl.ChooseNpc(new int[] { 3, 2, 1 });
            PassTL4_Service_New.instance._PassTL4_ChatService.Init();
        }
    }

    /// <summary>
    /// 进入 初始化
    /// </summary>
    public void First_GameInit()
    {
        for (int i = 0; i < propButtons.Length; i++)
        {
            // Each button's propId must be a key in _propHandPicDic, and the bool stored under it
            // is passed to that button's init.
            propButtons[i].init(data_New._propHandPicDic[propButtons[i].propId]);
        }

        _DXJ.SetActive(false);
        _DXJ.transform.localPosition = _startpos;

        _bg.alpha = 1;
        _isclick = false;

        _chanzi.gameObject.SetActive(false);
        _chanzi.transform.localPosition = _chanziStartPos;
        _chanzi.alpha = 1;
        // Resets the shovel's z tilt to -45 degrees, the angle that ChanziAni rotates from.
        _chanzi.transform.localEulerAngles = new Vector3(0, 0, -45);
        _tudui2.SetActive(false);

        _chat.CloseChat(false);
    }
    /// <summary>
    /// 回退 初始化
    /// </summary>
    public void TwoInit()
    {
        // Together these two checks show the object only when _zc1isover is true and _dxjHideState
        // is exactly 2.
        if (data_New._zc1isover)
        {
            _DXJ.SetActive(true);
        }

        if (data_New._dxjHideState != 2)
        {
            _DXJ.SetActive(false);
        }
        _tudui2.SetActive(data_New._is_useitem_2101);
        // The use button gets state 1 once the shovel has been used and 0 otherwise, the same
        // value ChanziAni sets.
        propUseButton.init(data_New._is_useitem_2101?1:0);
    }
    /// <summary>
    /// 展开对话
    /// </summary>
    public void Btn_Click()
    {
        // The first click while the state is 2 records the find. Any later click fades the black
        // background out over 0.35 s instead.
        if (data_New._dxjHideState == 2 && !_isclick)
        {
            _isclick = true;
            data_New._dxjHideState = 3;
            data_New._npcchagestate = 2;
            data_New._zc2isover = true;
            data_New._is_findgameover = true;

            _chat.ShowString_duihua(true);
        }
        else if(_isclick)
        {
            DOTween.To(() => _bg.alpha, (xx) => _bg.alpha = xx, 0, 0.35f);
        }
    }

    public void Btn_UseItem_2101_Fail()
    {

    }
    /// <summary>
    /// 使用铲子 
    /// </summary>
    public void Btn_UseItem_2101_End()
    {
        ChanziAni();
    }

    /// <summary>
    /// 动画部分
    /// </summary>
    void ChanziAni()
    {
        _chanzi.gameObject.SetActive(true);
        // The flag is set before the animation plays, so reopening the window mid-animation still
        // restores the dirt pile through TwoInit.
        data_New._is_useitem_2101 = true;

        _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {

        });
        
        // The sound plays when the sequence is built, not as a step of the sequence.
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_chantu);
        // The steps run in order: a move of 30 left and 30 down in 0.15 s, then a further 20
        // degree turn in 0.3 s, which takes the tilt from -45 to -65 after a fresh init.
        _seq.Append(_chanzi.transform.DOLocalMove(_chanziStartPos - new Vector3(30, 30, 0), 0.15f));
        _seq.Append(_chanzi.transform.DOLocalRotate(_chanzi.transform.localEulerAngles - new Vector3(0, 0, 20), 0.3f).OnComplete(()=> 
        {

        }));

        _seq.AppendCallback(() =>
        {
            _tudui2.SetActive(true);
            propUseButton.init(1);
        });

        // The last step moves the shovel to the y of _startpos, while the joined tween fades it to
        // alpha 0 over the same 0.6 s.
        _seq.Append(_chanzi.transform.DOLocalMoveY(_startpos.y, 0.6f));
        _seq.Join(DOTween.To(() => _chanzi.alpha, (xx) => _chanzi.alpha = xx, 0, 0.6f));
    }
}
