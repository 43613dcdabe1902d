/*
 * Drives the game's top-level flow between the main view, the level-select view and individual
 * levels, and loads or resets saved progress on start. Transitions are requested through
 * setNextView, which stores a ChangeViewType in desk and starts the loading fade with
 * overEvent_changeView. ChangeView_now dispatches on that stored type to a setView_ method, which
 * sets desk.curViewType and opens or closes the matching services. mainData holds the current
 * level (curLeave), per-level state in passStateDic and the oneWeekOver flag, which
 * gameOverCurPass and setGameOverToNextPass use to pick the next level. The focus and pause
 * callbacks save progress only when enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class DeskService : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other components such as HotKeyService reach this one through it.
    /// </summary>
    public static DeskService instance;

    public DeskUI deskUI;
    public Desk desk;
    public MainData mainData;
    public OverEventService overEvent_changeView;

    private MainViewService mainViewService;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        YMMgr.instance.UMEvent("WPlayOpenAnimationLater");
        this.mainData.settings = DataService.instance.GetES3Settings();
        this.mainData.path = DataService.instance.GetFillPath();
        // Saving is on from the start; resetGameCurPass turns it off for the length of a level
        // reset.
        this.isCanSave = true;
        // With no save file at the path, progress starts from defaults; otherwise the stored
        // record is read.
        if (!ES3.FileExists(this.mainData.path, this.mainData.settings))
            this.mainData.resetData();
        else
            this.mainData.readRecordData();
        
        this.desk.curViewType = ViewType.MainView;
        // Must be fetched before the branches below, because setNewGame calls setBeginBtState on
        // it.
        this.mainViewService = SceneService.instance.getMainViewService();
        if (GameConfig.instance.isLocalLevelTest)
        {
            this.openMainView();
        }
        else if (PlayerPrefs.GetInt(GameConfig.instance.version, 0) == 0)
        {
            // The first launch of each GameConfig.version (PlayerPrefs key unset, read as 0) wipes
            // the record and starts a new game; the key is then set to 1, so later launches of
            // that version only open the main view.
            this.setNewGame();
            this.openMainView();
            PlayerPrefs.SetInt(GameConfig.instance.version, 1);
        }
        else
        {
            this.openMainView();
        }
    }

    /// <summary>
    /// Responds to the back key by view: inside a level it defers to the top service, from level
    /// select it returns to the main view, and on the main view it opens a confirmation window with
    /// a FreeSpace button and a Close button.
    /// </summary>
    public void excuteHotKey()
    {
        if (this.desk.curViewType == ViewType.PassView)
        {
            SceneService.instance.getTopService().checkHotKeyState();
        }
        else if (this.desk.curViewType == ViewType.ChosePassView)
        {
            this.setChosePassToMain();
        }
        else if (this.desk.curViewType == ViewType.MainView)
        {
            WYTishiManageService.instance.getTishiTCService().openTishiWindows("确定要退出游戏吗?", "", new[]
            {
                new WYTishiButtonData(WYButtonEventType.FreeSpace, "确定", null, null),
                new WYTishiButtonData(WYButtonEventType.Close, "取消", null, null)
            });
        }
    }


    /// <summary>
    /// Restarts the start background music and shows the main view and the top bar; the local-test
    /// panel is shown too when local level testing is on.
    /// </summary>
    public void openMainView()
    {
        GameSoundManager.instance.playMusic(GameSoundManager.instance.audioDic.audioClip_bg_start);
        this.mainViewService.openView(true);
        SceneService.instance.getTopService().openShow(0);
        if (GameConfig.instance.isLocalLevelTest)
        {
            TestEnterPass.instance.OpenShow();
        }
    }

    /// <summary>
    /// Clears the saved record and resets mainData in memory; in local level test mode it also
    /// deletes the "finish" counter that setGameOverToNextPass increments.
    /// </summary>
    public void setNewGame()
    {
        if (GameConfig.instance.isLocalLevelTest)
        {
            PlayerPrefs.DeleteKey("finish");
        }
            
        DataService.instance.clearRecord();
        this.mainData.resetData();
        this.mainViewService.setBeginBtState();
        SceneService.instance.getTopService().openShow(0);
    }

    /// <summary>
    /// Saving stays off until setView_resetPass reopens the level, so a focus loss during the fade
    /// cannot save the level record that is being cleared. Passing true plays only the fade-in half
    /// of the loading animation.
    /// </summary>
    public void resetGameCurPass()
    {
        this.isCanSave = false;
        SceneService.instance.getPassManageService(this.mainData.curLeave).closePass();
        DataService.instance.clearRecord_CurPass(this.mainData.curLeave);
        this.setNextView(ChangeViewType.ResetPass, true);
    }

    /// <summary>
    /// setBeginPassID first moves curLeave past a finished level; the checks then run in order, so
    /// local testing wins over the Taptap cap, which wins over the branch for a finished first run.
    /// </summary>
    public void setGoonGame()
    {
        this.setBeginPassID();
        if (GameConfig.instance.isLocalLevelTest)
        {
            this.mainData.curLeave = this.mainData.beginPass;
            this.setNextView(ChangeViewType.MainToPass);
        }
        else if (GameConfig.instance.isTaptapTest &&
                 this.mainData.curLeave > GameConfig.instance.maxLevel_InTaptap)
        {
            SceneService.instance.getTishiAfterService().OpenShow();
        }
        else if (this.mainData.oneWeekOver)
        {
            // Once the first run is over, level select opens only if level 9 has state 2 (the
            // value gameOverCurPass writes); otherwise DashangOpenShow is dispatched to the main
            // view service.
            if (this.mainData.passStateDic[9] == 2)
                this.setNextView(ChangeViewType.MainToChosePass);
            else
                this.setNextView(ChangeViewType.DashangOpenShow);
        }
        else
        {
            this.setNextView(ChangeViewType.MainToPass);
        }
    }

    /// <summary>
    /// Picks the level to continue from. Example: curLeave 0 becomes 1; curLeave 4 with
    /// passStateDic[4] == 2 becomes 5; curLeave 4 with any other state stays 4; 9 and above are
    /// left unchanged.
    /// </summary>
    private void setBeginPassID()
    {
        if (this.mainData.curLeave == 0)
        {
            this.mainData.curLeave = 1;
        }
        else if (this.mainData.curLeave > 0 && this.mainData.curLeave < 9)
        {
            if (this.mainData.passStateDic[this.mainData.curLeave] == 2)
            {
                this.mainData.curLeave++;
            }
        }
    }


    /// <summary>
    /// Records the emotion id in mainData before the pass-to-level-select transition starts.
    /// </summary>
    public void setPassToChosePass(int _emotionID)
    {
        this.mainData.emotionID = _emotionID;
        this.setNextView(ChangeViewType.PassToChosePass);
    }

    /// <summary>
    /// The level has to be set before the transition, because setView_chosePassToPass opens
    /// whatever curLeave holds.
    /// </summary>
    public void seChosePassToPass(int _roomID)
    {
        this.mainData.curLeave = _roomID;
        this.setNextView(ChangeViewType.ChosePassToPass);
    }

    public void setChosePassToMain()
    {
        this.setNextView(ChangeViewType.ChosePassToMain);
    }

    public void setPassToMainView()
    {
        this.setNextView(ChangeViewType.PassToMain);
    }


    /// <summary>
    /// Runs as the PassOver transition while the loading overlay covers the screen. It closes the
    /// inventory, the top bar and the current level (leavePass) first, then decides where to go
    /// from curLeave and passStateDic.
    /// </summary>
    public void setGameOverToNextPass()
    {
        InventoyUIManager.instance.CloseShow();
        SceneService.instance.getTopService().closShow();
        this.leavePass();
        if (GameConfig.instance.isLocalLevelTest)
        {
            // Local test path: levels 1 to 20 move on by one when finished and open directly;
            // otherwise the main view opens only if the current level has state 2, and nothing
            // else happens.
            if (this.mainData.curLeave > 0 && this.mainData.curLeave < 21)
            {
                if (this.mainData.passStateDic[this.mainData.curLeave] == 2)
                {
                    this.mainData.curLeave++;
                }

                SceneService.instance.getPassCommonService().closeShow();
                this.desk.curViewType = ViewType.PassView;
                this.enterPass();
            }
            else
            {
                if (this.mainData.passStateDic[this.mainData.curLeave] != 2)
                    return;
                this.desk.curViewType = ViewType.MainView;
                this.mainViewService.openView(false);
                SceneService.instance.getTopService().openShow(0);
                SceneService.instance.getPassCommonService().closeShow();
                LoadingService.instance.playLoadingAfterHalf();
                if (GameConfig.instance.isLocalLevelTest)
                {
                    TestEnterPass.instance.OpenShow();
                }
            }
        }
        else
        {
            // Normal path: a finished level below 9 is advanced before deciding. Example:
            // finishing level 5 gives curLeave 6, which is at most 9, so level 6 opens.
            this.setBeginPassID();
            if (this.mainData.curLeave <= 9)
            {
                // A Taptap test build stops at maxLevel_InTaptap: the main view comes back and the
                // notice service opens instead of the next level.
                if (GameConfig.instance.isTaptapTest &&
                    this.mainData.curLeave > GameConfig.instance.maxLevel_InTaptap)
                {
                    this.desk.curViewType = ViewType.MainView;
                    this.mainViewService.openView(false);
                    SceneService.instance.getPassCommonService().closeShow();

                    SceneService.instance.getTopService().openShow(0);
                    LoadingService.instance.playLoadingAfterHalf();
                    SceneService.instance.getTishiAfterService().OpenShow();
                    if (GameConfig.instance.isLocalLevelTest)
                    {
                        TestEnterPass.instance.OpenShow();
                    }
                }
                else
                {
                    this.desk.curViewType = ViewType.PassView;
                    this.enterPass();
                }
            }
            else if (this.mainData.curLeave > 9)
            {
                //两周目的逻辑
                if (this.mainData.curLeave == 13 || this.mainData.curLeave == 17 || this.mainData.curLeave == 21)
                {
                    // Levels 13, 17 and 21 end a second-run route: the "finish" count is
                    // incremented and reported, progress is reset through setNewGame, and
                    // oneWeekOver is set only after that reset of mainData.
                    PlayerPrefs.SetInt("finish", PlayerPrefs.GetInt("finish") + 1);
                    SLYmPoint.HowManyEnterTwoWeek(PlayerPrefs.GetInt("finish"));
                    this.setNewGame();
                    this.mainData.oneWeekOver = true;
                    this.desk.curViewType = ViewType.MainView;
                    this.mainViewService.openView(false);
                    SceneService.instance.getTopService().openShow(0);
                    SceneService.instance.getPassCommonService().closeShow();
                    LoadingService.instance.playLoadingAfterHalf();
                    if (GameConfig.instance.isLocalLevelTest)
                    {
                        TestEnterPass.instance.OpenShow();
                    }
                }
                else
                {
                    // Any other level above 9 returns to level select.
                    this.desk.curViewType = ViewType.ChosePassView;
                    SceneService.instance.getPassCommonService().closeShow();
                    SceneService.instance.getChosePassService().openView();
                    SceneService.instance.getTopService().closShow();
                    this.mainViewService.closeView();
                    LoadingService.instance.playLoadingAfterHalf();
                    if (GameConfig.instance.isLocalLevelTest)
                    {
                        TestEnterPass.instance.CloseShow();
                    }
                }
            }
        }
    }

    ///////////////////////////////////////Change View Logic
    public void setNextView(ChangeViewType _changeViewType, bool _isFirstHalf = false)
    {
        // The requested change is stored first, since ChangeView_now dispatches on it; the loading
        // fade calls setEnd on overEvent_changeView once the screen is fully covered.
        this.desk.changeViewType = _changeViewType;
        LoadingService.instance.playLoading(this.overEvent_changeView, _isFirstHalf);
    }

    /// <summary>
    /// Applies the stored transition while the overlay covers the screen; a type with no case does
    /// nothing. PassOver is handled by setGameOverToNextPass rather than by a setView_ method.
    /// </summary>
    public void ChangeView_now()
    {
        switch (this.desk.changeViewType)
        {
            case ChangeViewType.MainToPass:
                this.setView_mainToPass();
                break;
            case ChangeViewType.MainToChosePass:
                this.setView_mainToChosePass();
                break;
            case ChangeViewType.PassToMain:
                this.setView_PassToMain();
                break;
            case ChangeViewType.PassToChosePass:
                this.setView_passToChosePass();
                break;
            case ChangeViewType.ChosePassToMain:
                this.setView_chosePassToMain();
                break;
            case ChangeViewType.ChosePassToPass:
                this.setView_chosePassToPass();
                break;
            case ChangeViewType.ResetPass:
                this.setView_resetPass();
                break;
            case ChangeViewType.PassOver:
                this.setGameOverToNextPass();
                break;
            case ChangeViewType.DashangOpenShow:
                SceneService.instance.getMainViewService().OpenPassShow();
                break;
        }
    }


    /// <summary>
    /// Enters curLeave before closing the main view, and hides the local-test panel.
    /// </summary>
    private void setView_mainToPass()
    {
        this.desk.curViewType = ViewType.PassView;
        this.enterPass();
        this.mainViewService.closeView();
        if (GameConfig.instance.isLocalLevelTest)
        {
            TestEnterPass.instance.CloseShow();
        }
    }

    private void setView_mainToChosePass()
    {
        this.desk.curViewType = ViewType.ChosePassView;
        SceneService.instance.getChosePassService().openView();
        SceneService.instance.getTopService().closShow();
        this.mainViewService.closeView();
        if (GameConfig.instance.isLocalLevelTest)
        {
            TestEnterPass.instance.CloseShow();
        }
    }

    /// <summary>
    /// Restores the main view and top bar, hides the item info panel and inventory, then closes the
    /// level through leavePass, which also restarts the start music.
    /// </summary>
    private void setView_PassToMain()
    {
        this.desk.curViewType = ViewType.MainView;
        this.mainViewService.openView(false);
        SceneService.instance.getTopService().openShow(0);
        SceneService.instance.GetItemInfoCallOtherService().HideInfoPal();
        InventoyUIManager.instance.CloseShow();
        this.leavePass();
        if (GameConfig.instance.isLocalLevelTest)
        {
            TestEnterPass.instance.OpenShow();
        }
    }

    /// <summary>
    /// leavePass runs first and sets curViewType to MainView; the next line overwrites it with
    /// ChosePassView.
    /// </summary>
    private void setView_passToChosePass()
    {
        this.leavePass();
        this.desk.curViewType = ViewType.ChosePassView;
        InventoyUIManager.instance.CloseShow();
        SceneService.instance.getTopService().closShow();
        SceneService.instance.GetItemInfoCallOtherService().HideInfoPal();
        SceneService.instance.getChosePassService().openView();
    }

    private void setView_chosePassToMain()
    {
        this.desk.curViewType = ViewType.MainView;
        this.mainViewService.openView(false);
        SceneService.instance.getTopService().openShow(0);
        SceneService.instance.getChosePassService().closeShow();
        if (GameConfig.instance.isLocalLevelTest)
        {
            TestEnterPass.instance.OpenShow();
        }
    }

    private void setView_chosePassToPass()
    {
        this.desk.curViewType = ViewType.PassView;
        this.enterPass();
        SceneService.instance.getChosePassService().closeShow();
    }

    /// <summary>
    /// Reopens the same level, passing true as the second argument, then turns saving back on after
    /// resetGameCurPass turned it off.
    /// </summary>
    private void setView_resetPass()
    {
        this.desk.curViewType = ViewType.PassView;
        SceneService.instance.getPassManageService(this.mainData.curLeave, true).openPass();
        this.isCanSave = true;
    }


    private void enterPass()
    {
        if (GameConfig.instance.isLocalLevelTest)
        {
            TestEnterPass.instance.CloseShow();
        }

        Debug.Log("进入关卡 = " + this.mainData.curLeave);
        this.desk.curViewType = ViewType.PassView;
        SceneService.instance.getPassManageService(this.mainData.curLeave).openPass();
    }

    /// <summary>
    /// Closes the level service for curLeave, so curLeave must still hold the level being left when
    /// this runs.
    /// </summary>
    private void leavePass()
    {
        GameSoundManager.instance.playMusic(GameSoundManager.instance.audioDic.audioClip_bg_start);
        this.desk.curViewType = ViewType.MainView;
        Debug.Log("----------------->>> leavePass = " + this.mainData.curLeave);
        SceneService.instance.getPassManageService(this.mainData.curLeave).closePass();
    }

    private bool misFocusOnGame = true;

    /// <summary>
    /// Marks curLeave with state 2, the value setBeginPassID and setGoonGame test for. Levels below
    /// 8 show the level-end panel and stay in place; level 8 also sets oneWeekOver, and level 8 or
    /// above goes straight to the PassOver transition. The analytics event name ends in the level
    /// number, e.g. WLeavePass3.
    /// </summary>
    public void gameOverCurPass()
    {
        this.mainData.passStateDic[this.mainData.curLeave] = 2;
        if (this.mainData.curLeave == 8)
        {
            this.mainData.oneWeekOver = true;
        }
        YMMgr.instance.UMEvent("WLeavePass" + this.mainData.curLeave);
        if (this.mainData.curLeave < 8)
        {
            SceneService.instance.getPassCommonService().openShow(false);
        }
        else
        {
            this.setNextView(ChangeViewType.PassOver, false);
        }
    }

    private void OnApplicationFocus(bool focusstatus)
    {
        // Focus and pause handling runs only when isOpneFPFunction is set, and it is false by
        // default.
        if (!this.isOpneFPFunction)
            return;
        if (focusstatus)
            this.getFocus();
        else
            this.loseFocus();
    }

    private void OnApplicationPanse(bool panusestatus)
    {
        if (!this.isOpneFPFunction)
            return;
        // Not paused counts as regaining focus, paused as losing it.
        if (!panusestatus)
            this.getFocus();
        else
            this.loseFocus();
    }

    public virtual void getFocus()
    {
        this.isCanSave = true;
    }

    /// <summary>
    /// Saves mainData on every focus loss; the current level's own record is saved as well only
    /// while a level is open and isCanSave is true.
    /// </summary>
    public virtual void loseFocus()
    {
        this.misFocusOnGame = false;
        this.mainData.saveRecordData();
        if (this.desk.curViewType != ViewType.PassView)
            return;
        Debug.Log("----------------->>> loseFocus = " + this.mainData.curLeave);
        if (this.isCanSave)
        {
            SceneService.instance.getPassManageService(this.mainData.curLeave).saveRecordData();
        }
    }

    public bool isOpneFPFunction = false;
    /// <summary>
    /// Guards level saving in loseFocus; false from resetGameCurPass until setView_resetPass runs.
    /// </summary>
    private bool isCanSave = false;
}
