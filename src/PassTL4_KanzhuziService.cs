/*
 * Runs the pillar-chopping window. Using the axe prop switches the scene from its before sprite to
 * its after sprite and lifts away the paper, which then fires the prop button. OpenInit resets
 * everything, and TwoInit then re-applies the chopped look when _is_sue_dao is set. PropInit
 * repeats the prop button click when the axe has been used but prop 2105 is neither marked in hand
 * nor in _propList.
 */
using UnityEngine;
using DG.Tweening;

public class PassTL4_KanzhuziService : ViewWindowService,IInit
{
    /// <summary>
    /// 道具按钮
    /// </summary>
    public PropButtonService propButton;
    /// <summary>
    /// 道具使用按钮
    /// </summary>
    public PropUseButtonService propUseButton;

    //-------------------------------------

    PassTL4_Data_New data_New;

    [Space(20)]
    /// <summary>
    /// 斧头
    /// </summary>
    public GameObject _dao;
    /// <summary>
    /// 斧头sprite
    /// </summary>
    public UISprite _daos;

    /// <summary>
    /// s1 砍之前
    /// </summary>
    public GameObject _s1;
    /// <summary>
    /// s2 砍之后
    /// </summary>
    public GameObject _s2;
    /// <summary>
    /// 1封口纸 
    /// </summary>
    public UISprite _prop;
    protected override void OpenInit()
    {
        data_New = PassTL4_Service_New.instance.data;

        First_GameInit();

        TwoInit();
    }

    public void Btn_Use_Dao_Fail()
    {

    }
    /// <summary>
    /// 砍柱子
    /// </summary>
    public void Btn_Use_Dao_End()
    {
        // The flag is saved before the animation, so TwoInit restores the chopped state even if
        // the window closes mid-animation.
        data_New._is_sue_dao = true;
        ZhuziAni();
    }

    /// <summary>
    /// 进入游戏时 初始化
    /// </summary>
    public void First_GameInit()
    {
        propButton.init(data_New._propHandPicDic[propButton.propId]);
        propUseButton.init(0);

        _dao.SetActive(false);
        _daos.alpha = 1;
        _dao.transform.localEulerAngles = new Vector3(0, 0, 60);

        _s1.SetActive(true);
        _s2.SetActive(false);
        _prop.alpha = 1;
    }
    /// <summary>
    /// 再次进入游戏时 初始化
    /// </summary>
    public void TwoInit()
    {
        if (data_New._is_sue_dao)
        {
            propUseButton.init(1);

            _daos.alpha = 0;
            _s1.SetActive(false);
            _s2.SetActive(true);
            _prop.alpha = 0;
        }
    }
    /// <summary>
    /// 道具初始化
    /// </summary>
    public void PropInit()
    {
        // Reads the shared data itself, so it does not depend on OpenInit having cached it.
        data_New = PassTL4_Service_New.instance.data;

        if (data_New._is_sue_dao && data_New._propHandPicDic[2105] == false && data_New._propList.Contains(2105) == false)
        {
            propButton.buttonClick_click();
        }
    }
    /// <summary>
    /// 动画
    /// </summary>
    void ZhuziAni()
    {
        Sequence seq = DOTween.Sequence();
        seq.AppendCallback(() =>
        {
            _dao.SetActive(true);
        });
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_kanfa);
        // The axe's rise and fade start from this OnComplete as separate tweens. They therefore
        // run during the following 0.3 s interval rather than as steps of the sequence.
        seq.Append(_dao.transform.DOLocalRotate(new Vector3(0, 0, 15), 0.3f).OnComplete(() =>
        {
            _dao.transform.DOLocalMoveY(_dao.transform.localPosition.y + 20, 0.3f).OnStart(() =>
            {
                DOTween.To(() => _daos.alpha, (xx) => _daos.alpha = xx, 0, 0.3f);
            });
        }));

        seq.AppendInterval(0.3f);
        // The swap happens about 0.6 s after the start: the 0.3 s rotation plus the 0.3 s
        // interval.
        seq.AppendCallback(() =>
        {
            _s1.SetActive(false);
            _s2.SetActive(true);
        });
        seq.AppendInterval(0.3f);
        seq.Append(_prop.transform.DOLocalMoveY(_prop.transform.localPosition.y + 20, 0.35f).OnStart(() =>
        {
            // The prop button click fires when the paper's 0.35 s fade ends, not when the sequence
            // ends.
            DOTween.To(() => _prop.alpha, (xx) => _prop.alpha = xx, 0, 0.35f).OnComplete(()=> 
            {
                propButton.buttonClick_click();
            });
        }));
    }
}
