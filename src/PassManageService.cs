/*
 * Base class for a level. openPass resets the scroll view, loads data, shows the level and starts
 * its music. Picking up and using items goes through InventoryManager, and scene changes go
 * through LoadingService. The ending scrolls the panel to gameOverPos and then reports completion
 * to DeskService. closePass stops the sound, saves, and then either destroys or hides the level.
 * Subclasses fill in the empty virtual hooks such as setData, changeView_now and saveRecordData.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 过关管理器
/// </summary>
public class PassManageService : MonoBehaviour
{
    #region  基础

    public enum PropState
    {
        NotFound,
        HadToPickUp
    }

    /// <summary>
    /// Assigned in Awake, so when several levels exist it points at the one whose Awake ran last.
    /// </summary>
    public static PassManageService instance_base;

    public UIPanel mainPanel;

    public UIScrollView mainScrollView;

    public GameObject mainObj;

    public Transform miniGameTCTransform;

    public int level;

    public OverEventService clickEvent_changeView;

    //剧情
    /// <summary>
    /// 剧情需要播放的所有按钮
    /// </summary>
    public PropButtonService[] propButtonServices;

    public string juqingStr;

    [SerializeField]
    protected GameObject gameOverBtObj;

    [SerializeField]
    protected bool isMoveToEnd = true;     //解谜完成时，是否要移动到剧情完结部分

    [SerializeField]
    protected Vector3 gameOverPos;

    protected bool isCanClickOver;

    private Tween endMoveTween;

    protected virtual void Awake()
    {
        instance_base = this;
    }

    /// <summary>
    /// The view is reset before data is set. Any leftover end scroll is killed before init runs,
    /// and mainObj is shown last.
    /// </summary>
    public virtual void openPass()
    {
        InitView();
        setData();
        if (_zc != null)
        {
            _zc.Init();
        }

        SceneService.instance.GetItemInfoCallOtherService().HideInfoPal();
        KillTheOverSeq();
        init();
        mainObj.SetActive(true);

        //播放背景音乐
        GameSoundManager.instance.playMusic(GameSoundManager.instance.audioDic.audioClip_bg_pass, true);
    }

    public void InitView()
    {
        CameraManagerService.instance.initState();

        // Fetches the scroll view from mainPanel when none is assigned, so in that case mainPanel
        // must carry a UIScrollView or openDrag fails.
        if (mainScrollView == null)
        {
            mainScrollView = mainPanel.gameObject.GetComponent<UIScrollView>();
        }

        openDrag();

        // Offset and position are reset together so the panel's clip region matches its position;
        // playMoveToEndPos keeps the same pairing.
        mainPanel.clipOffset = Vector2.zero;
        mainPanel.transform.localPosition = Vector3.zero;
    }

    protected virtual void setData()
    {
    }

    public virtual void init()
    {
        SceneService.instance.getTopService().openShow(1);

        if (gameOverBtObj != null)
        {
            gameOverBtObj.SetActive(false);
        }
    }

    #endregion 基础

    #region 物品

    /// <summary>
    /// 捡起物品，可选择是否加入物品栏
    /// </summary>
    /// <param name="_propId"></param>
    /// <param name="_isAddToPropColmn"></param>
    public virtual void pickupProp(int _propId, bool _isAddToPropColmn = false)
    {
        if (_isAddToPropColmn)
        {
            InventoryManager.instance.AddInventoryItem(_propId);
        }
    }

    public virtual void useProp(int _propId)
    {
        InventoryManager.instance.RemoveInventoryItem(_propId);
    }

    #endregion 物品

    #region  换场景

    protected int changeViewType;

    /// <summary>
    /// 需要转场时调用
    /// </summary>
    /// <param name="_changeType"></param>
    public virtual void setNextView(int _changeType)
    {
        // Stored so that code run after the loading transition can read which change was asked
        // for, because playLoading receives only clickEvent_changeView.
        changeViewType = _changeType;

        LoadingService.instance.playLoading(clickEvent_changeView);
    }

    /// <summary>
    /// 过渡后。直接换场景。无需执行上面方法
    /// </summary>
    public virtual void changeView_now()
    {
    }

    #endregion 换场景

    #region  其他方法

    /// <summary>
    /// 初始化小游戏预制体
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    protected virtual GameObject getMiniGameObj(GameObject obj)
    {
        var result = Instantiate(obj);
        // Setting parent keeps the world scale, so localScale is reset to one to make the instance
        // follow its parent's scale.
        result.transform.parent = miniGameTCTransform;
        result.transform.localScale = Vector3.one;
        return result;
    }

    public virtual void openDrag()
    {
        mainScrollView.enabled = true;
    }

    public virtual void closeDrag()
    {
        mainScrollView.enabled = false;
    }

    public virtual void saveRecordData()
    {
    }

    public virtual void ResetDragState(bool _isUnPauseDrag)
    {
    }

    #endregion 其他方法

    #region 雌的

    [Space(20)]
    public ZCService _zc;

    #endregion 雌的

    #region 物品动画

    [Space(20)]
    public List<ItemInfoModule> _ItemInfoModules;
    #endregion

    #region 胖头鱼游戏
    public virtual void resetData_twoweeks(int _curEmotionID)
    { 
    }
    #endregion

    #region 结局
    void KillTheOverSeq()
    {
        // Stops a running end scroll so it cannot move the panel or call setCanClick after the
        // level has been reopened or closed.
        if (endMoveTween != null) endMoveTween.Kill();
    }

    public virtual void playMoveToEndPos()
    {
        showOverState();

        if (endMoveTween != null) endMoveTween.Kill();

        if (isMoveToEnd)
        {
            var posx = mainPanel.transform.localPosition.x;

            // The scroll lasts distance / 100 seconds: going from x 0 to a gameOverPos.x of -1500
            // takes 15 s, after a 0.5 s delay.
            var durat = Mathf.Abs(gameOverPos.x - posx) / 100;

            endMoveTween = DOTween.To(() => { return posx; }, x => posx = x, gameOverPos.x, durat)
           .SetDelay(0.5f)
           .SetEase(Ease.InOutCubic)
           .OnUpdate(() =>
           {
               // The panel moves by posx and clipOffset moves by -posx, so the clip rectangle
               // stays fixed on screen while the content slides.
               mainPanel.transform.localPosition = new Vector3(posx, 0, 0);
               mainPanel.clipOffset = new Vector2(-posx, 0);
           }).OnComplete(() => setCanClick());
        }
        else
        {
            setCanClick();
        }
    }

    protected virtual void showOverState()
    {
        isCanClickOver = false;
        closeDrag();
        gameOverBtObj.SetActive(true);
    }

    /// <summary>
    /// Sets isCanClickOver and calls gameOver at once. Completion is therefore reported when the
    /// scroll ends, or immediately when there is no scroll, and buttonCLick_gameOver can repeat it
    /// afterwards.
    /// </summary>
    protected virtual void setCanClick()
    {
        isCanClickOver = true;
        gameOver();
    }

    public virtual void buttonCLick_gameOver()
    {
        if (!isCanClickOver)
            return;

        gameOver();
    }

    public virtual void gameOver()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_passGameOver);
        DeskService.instance.gameOverCurPass();
    }
    #endregion 结局

    #region 关闭

    public virtual void closePass()
    {
        KillTheOverSeq();
        GameSoundManager.instance.stopMusic();
        GameSoundManager.instance.stopSound();
        GameSoundManager.instance.stopOtherSound();

        saveRecordData();
        mainObj.SetActive(false);
        Destroy(gameObject);

        // Frees assets that are no longer referenced and forces a garbage collection once the
        // level object has been scheduled for destruction.
        Resources.UnloadUnusedAssets();

        System.GC.Collect();
    }

    /// <summary>
    /// 关闭，_isDestroy判断是否回收关卡资源
    /// </summary>
    /// <param name="_isDestroy"></param>
    public virtual void closePass(bool _isDestroy)
    {
        // Without destroying, the level stays loaded but hidden, and its end scroll tween is not
        // killed.
        if (_isDestroy)
        {
            closePass();
        }
        else{
            GameSoundManager.instance.stopMusic();
            GameSoundManager.instance.stopSound();
            GameSoundManager.instance.stopOtherSound();

            saveRecordData();
            mainObj.SetActive(false);
        }
    }
    #endregion 关闭
}
