/*
 * Runs one level: it loads or resets the saved level state, rebuilds inventory, NPC, stove and
 * popup windows from it, and then advances that state as props are used and dialog is clicked.
 * Pickup and use calls keep data.propList and data.propHadPickupDic in step with the base service.
 * Flags on data decide what init_NPC and init_yaolu show, so after a flag changes these are re-run
 * to redraw the scene. Two DOTween sequences, one for camera panning and one shared by the stove
 * and NPC animations, are killed before a replacement starts and when the pass closes. Once the
 * dialog passes step 3 and gameLV exceeds 2, Over marks the level finished.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class Pass15Service : PassManageService
{
    /// <summary>
    /// Each of these buttons is initialised with 0 by init_UseProp.
    /// </summary>
    public PropUseButtonService[] useService;
    #region 初始化
    public static Pass15Service instance;
    public Pass15Data data;
    [Header("弹窗")]
    public Pass15chouti choutiService;
    public Pass15fei feiService;
    public Pass15yaogui yaoguiService;
    public Pass15yaolu yaoluService;
    public Pass15Scene1 scene1Service;
    public Pass15Scene2 scene2Service;
    public Pass15Scene3 scene3Service;
    public Pass15tishi tishiService;
    public Pass15game gameService;
    [Header("NPC")]
    public NGUIAtlas atlas;
    /// <summary>
    /// NPC stage objects; SetDsy leaves at most one of them active, chosen by index.
    /// </summary>
    public GameObject[] dsyState;
    public ShifaService shifa;
    [Header("对话")]
    public DuihuaData[] duihuaArr;
    public TishiAnimation_Think think_dsy;
    public TishiAnimation_Think think_yn;
    /// <summary>
    /// Camera pan tween; movePos kills any running one before it builds the next, so two pans never
    /// fight over the panel position.
    /// </summary>
    private Sequence moveSeq;
    public ZCService zCService;
    /// <summary>
    /// Stove stage objects, switched by SetYaolu the same way as dsyState.
    /// </summary>
    public GameObject[] yaolu;
    /// <summary>
    /// Shared by Use1518, PlayYaoluFalse and PlayYaoluTrue, so starting any of them cancels
    /// whichever of the others is still pending.
    /// </summary>
    private Sequence yaoluSeq;
    public HuaService huaService;
    public UISprite sprite;

    #region 初始化
    public void init_UseProp()
    {
        for (int i = 0; i < useService.Length; i++)
        {
            useService[i].init(0);
        }
    }
    /// <summary>
    /// Each button reads its own propId from propHadPickupDic, so that dictionary must already hold
    /// every button's id when init runs.
    /// </summary>
    public void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }
    #endregion
    /// <summary>
    /// The prop is added to propList at most once, and only when it goes to the prop column, but it
    /// is marked as picked up in every case.
    /// </summary>
    public override void pickupProp(int _propId, bool _isAddToPropColumn = true)
    {
        base.pickupProp(_propId, _isAddToPropColumn);
        if (_isAddToPropColumn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }
        data.propHadPickupDic[_propId] = true;
    }
    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        data.propList.Remove(_propId);
    }
    /// <summary>
    /// Sets the static instance and the base-class instance, so both Pass15Service.instance and
    /// instance_base reach this object.
    /// </summary>
    void Awake()
    {
        instance = this;
        instance_base = this;
    }
    /// <summary>
    /// The save path depends on level; when no file exists yet the data is reset, otherwise it is
    /// read back.
    /// </summary>
    protected override void setData()
    {
        base.setData();
        data.settings = DataService.instance.GetES3Settings();
        data.path = DataService.instance.GetFillPath(level);
        Debug.Log(data.path);
        if (ES3.FileExists(data.path, data.settings) == false)
        { //判断存档文件是否存在
            Debug.Log("重置数据");
            data.resetData(); //重置数据
        }
        else
        {
            Debug.Log("读取数据");
            data.readRecordData();
        }
    }
    public override void saveRecordData()
    {
        base.saveRecordData();
        data.saveRecordData();
    }
    /// <summary>
    /// The order matters: the inventory is rebuilt from propList first, pending tweens are killed
    /// before scene state is redrawn, and the popup windows are closed last. The intro is shown and
    /// the analytics event is sent only on the first entry, and isFirstInPass is cleared so later
    /// entries skip them.
    /// </summary>
    public override void init()
    {
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        CameraManagerService.instance.initState();
        init_seq();
        init_PropButton();
        init_UseProp();
        init_Scene();
        init_Service();
        if (data.isFirstInPass)
        {
            data.isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass15");
        }
        if (data.isGameOver)
        {
            Over();
        }
    }
    void init_Service()
    {
        choutiService.CloseShow();
        feiService.CloseShow();
        yaoguiService.CloseShow();
        yaoluService.CloseShow();
        scene1Service.CloseShow();
        scene2Service.CloseShow();
        scene3Service.CloseShow();
        tishiService.CloseShow();
        gameService.CloseShow();
    }

    #endregion
    /// <summary>
    /// The drawer only opens until prop 1500 has been picked up.
    /// </summary>
    public void Enter_chouti()
    {
        if (!data.propHadPickupDic[1500])
        {
            choutiService.OpenShow();
        }
    }
    /// <summary>
    /// Only available after the fei puzzle is solved and before useYaoTrue is set.
    /// </summary>
    public void Enter_yaogui()
    {
        if (data.isFeiJiemi && !data.useYaoTrue)
        {
            yaoguiService.OpenShow();
        }
    }
    public void Enter_yaolu()
    {
        yaoluService.OpenShow();
    }
    public void Enter_sixu()
    {
        scene1Service.OpenShow();
    }
    void init_Scene()
    {
        huaService.CloseShow();
        init_NPC();
        init_yaolu();
    }

    #region NPC
    /// <summary>
    /// Later checks overwrite earlier SetDsy calls, so the last matching condition wins. Example:
    /// use1500 and isFeiJiemi true, use1518 false gives stage 1, then stage 2, and no shifa. With
    /// use1500 true and the puzzle unsolved, shifa opens and its callback opens the fei window.
    /// Once duihuaID is past 3 the NPC sits at stage 5, and either the think bubble appears (gameLV
    /// up to 2) or Over runs.
    /// </summary>
    public void init_NPC()
    {
        shifa.CloseShow();
        think_dsy.closeTishi(false);
        think_yn.closeTishi(false);
        if (data.use1500)
        {
            SetDsy(1);
        }
        else
        {
            SetDsy(0);
        }
        if(data.use1500 && !data.isFeiJiemi)
        {
            shifa.OpenShow(delegate
            {
                feiService.OpenShow();
            });
        }
        if (data.isFeiJiemi)
        {
            SetDsy(2);
        }
        if (data.use1518 && data.duihuaID <= 3)
        {
            SetDsy(4);
            init_duihua();
        }
        if(data.duihuaID > 3)
        {
            SetDsy(5);
            if (data.gameLV <= 2)
            {
                think_dsy.init(true);
            }
            else
            {
                Over();
            }
        }
    }
    /// <summary>
    /// The line is shown only in one state: 1500 used, fei puzzle solved, 1518 not yet used.
    /// </summary>
    public void Click_yn()
    {
        if (data.use1500)
        {
            if (data.isFeiJiemi)
            {
                if (!data.use1518)
                {
                    think_yn.init("医书上有一止咳良方，川贝、桔梗、紫苑、陈皮煎水服用。", TishiAnimation_Think.ShowType.Dubai);
                }
            }
        }
    }
    public void Click_Dsy()
    {
        think_dsy.init("好热。", TishiAnimation_Think.ShowType.Dubai);
    }
    /// <summary>
    /// Every object is hidden first; an index outside the array leaves the NPC with none shown.
    /// </summary>
    void SetDsy(int j)
    {
        for (int i = 0; i < dsyState.Length; i++)
        {
            dsyState[i].SetActive(false);
        }
        if (j >= 0 && j < dsyState.Length)
        {
            dsyState[j].SetActive(true);
        }
    }
    #endregion
    /// <summary>
    /// Shows stage 3 with a sound for 3 seconds, then calls init_NPC, which now sees use1518 and
    /// moves to stage 4 and the dialog while duihuaID is 3 or less.
    /// </summary>
    public void Use1518()
    {
        data.use1518 = true;
        if (yaoluSeq != null)
        {
            yaoluSeq.Kill();
        }
        yaoluSeq = DOTween.Sequence();
        yaoluSeq.AppendCallback(delegate
        {
            SetDsy(3);
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_yanshui);
        });
        yaoluSeq.AppendInterval(3f);
        yaoluSeq.AppendCallback(delegate
        {
            init_NPC();
        });

    }
    /// <summary>
    /// id is captured before the pan, so the dialog line shown matches the step that was current
    /// when the pan began.
    /// </summary>
    void init_duihua()
    {
        int id = data.duihuaID;
        movePos(duihuaArr[id].endPos, delegate {
            think_dsy.closeTishi(false);
            think_yn.closeTishi(false);
            duihuaArr[id].think.initDuihua(duihuaArr[id].str);
        });
    }
    /// <summary>
    /// The duration scales with distance at 200 units per second, e.g. from x 0 to -600 takes 3
    /// seconds. The scroll view is disabled so dragging cannot fight the tween, and it is
    /// re-enabled before the callback runs.
    /// </summary>
    void movePos(float _pos,Action call = null)
    {
        float posx = mainPanel.transform.localPosition.x;
        float _time = Mathf.Abs(_pos - posx) / 200f;
        mainScrollView.enabled = false;
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }
        moveSeq = DOTween.Sequence();
        moveSeq.Append(DOTween.To
            (() => posx, x => posx = x, _pos, _time).SetEase(Ease.InOutCubic)
            .OnUpdate(delegate
            {
                mainPanel.transform.localPosition = new Vector3(posx, 0, 0);
                // The clip offset moves opposite to the panel so the visible region stays fixed on
                // screen while the content scrolls.
                mainPanel.clipOffset = new Vector2(-posx, 0);
            }));
        moveSeq.AppendCallback(delegate
        {
            mainScrollView.enabled = true;
            if (call != null)
            {
                call();
            }
        });
    }
    /// <summary>
    /// Steps 0 to 3 each pan to their own entry in duihuaArr; going past 3 plays the zCService
    /// transition and then init_NPC, which shows stage 5.
    /// </summary>
    public void Click_duihua()
    {
        data.duihuaID++;
        if(data.duihuaID > 3)
        {
            zCService.PlayShow(init_NPC);
            return;
        }
        init_duihua();
    }
    public void Use1500()
    {
        data.use1500 = true;
        init_NPC();
    }
    /// <summary>
    /// The boiling loop is always stopped first so a rebuild never stacks a second copy. It plays
    /// again only in the state where useYaoTrue is set and 1517 is unused.
    /// </summary>
    public void init_yaolu()
    {
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_two_shuishaokai.name);
        SetYaolu(0);
        if (data.useYaoTrue && !data.use1517)
        {
            GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_two_shuishaokai, true);
            SetYaolu(2);
        }
        if (data.use1517)
        {
            SetYaolu(4);
        }
    }
    /// <summary>
    /// Shows stage 1 for 3.25 seconds, then returns the stove to stage 0.
    /// </summary>
    public void PlayYaoluFalse()
    {
        if (yaoluSeq != null)
        {
            yaoluSeq.Kill();
        }
        yaoluSeq = DOTween.Sequence();
        yaoluSeq.AppendCallback(delegate
        {
            SetYaolu(1);
        });
        yaoluSeq.AppendInterval(3.25f);
        yaoluSeq.AppendCallback(delegate
        {
            SetYaolu(0);
        });
    }
    /// <summary>
    /// Shows stage 3 for 3.15 seconds, then leaves the stove at stage 4, the same state init_yaolu
    /// restores once use1517 is set.
    /// </summary>
    public void PlayYaoluTrue()
    {
        if (yaoluSeq != null)
        {
            yaoluSeq.Kill();
        }
        yaoluSeq = DOTween.Sequence();
        yaoluSeq.AppendCallback(delegate
        {
            SetYaolu(3);
        });
        yaoluSeq.AppendInterval(3.15f);
        yaoluSeq.AppendCallback(delegate
        {
            SetYaolu(4);
        });
    }
    public void Use1517true()
    {
        data.use1517 = true;
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_two_shuishaokai.name);
        PlayYaoluTrue();
    }
    /// <summary>
    /// A negative index hides every stove object.
    /// </summary>
    void SetYaolu(int _index)
    {
        for (int i = 0; i < yaolu.Length; i++)
        {
            yaolu[i].SetActive(false);
        }
        if(_index >= 0)
        yaolu[_index].SetActive(true);
    }
    void init_seq()
    {
        if (yaoluSeq != null)
        {
            yaoluSeq.Kill();
        }
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }
    }
    /// <summary>
    /// The flag is saved with the rest of data, so re-entering the level calls Over again from
    /// init.
    /// </summary>
    void Over()
    {
        data.isGameOver = true;
        huaService.OpenShow(1515);
    }
    /// <summary>
    /// Tweens are killed before the base close so that no pending callback changes the scene after
    /// the pass is gone.
    /// </summary>
    public override void closePass()
    {
        init_seq();
        V3.Tween.TTime.KillAll();
        base.closePass();
    }
    public void Audio_kesou()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_keshou);
    }
    public void Audio_feiteng()
    {

    }
    /// <summary>
    /// The fill rises from 0 to 0.65 in 0.5 seconds and yoyos back to 0, so one pour lasts 1
    /// second.
    /// </summary>
    public void Audio_daoshui()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_pourWater);
        sprite.fillAmount = 0;
        DOTween.To(() => sprite.fillAmount, x => sprite.fillAmount = x, 0.65f, 0.5f).SetLoops(2, LoopType.Yoyo);
    }
}
