/*
 * Drives the boot scene. It creates the persistent GameConfig, copies its version and test flag
 * into it, and logs an analytics event. It then plays the logo video followed by the loading
 * animation, while the next scene loads in the background without being activated. When
 * CkeckAppVersion is called, CheckApp runs its check, and if the game may start, LoadingGameScene
 * lets that scene activate.
 */
using DG.Tweening;
using UnityEngine;

public class CheckService : MonoBehaviour
{
    public static CheckService instance;
    /// <summary>
    /// Copied into GameConfig.instance.version by LoadConfig; CheckApp compares it with the
    /// manifest version.
    /// </summary>
    public string version = "1.0.1";
    public CheckApp checkApp;
    public GameLoadingService gameLoadingService;
    public ProgressService progressService;
    public GameObject dryadDiObj;

    public GameObject gameConfigPre;

    [Space(20)]
    public GameObject testObj;
    public bool isTest;
    public LogoVido logo;

    [Space(20)]
    public TweenAlpha testTween;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        ShowMain(false);
        LoadConfig();
        YMMgr.instance.UMEvent(SLYmPoint.EnterOpenAnimation);
        logo.videoPlayer.gameObject.SetActive(true);
        logo.OpenShow(() =>
        {
            gameLoadingService.openShow(ShowMain);
        });
        // Loading starts while the logo plays, but the scene stays inactive until
        // ProgressService.SetTrue runs through LoadingGameScene.
        progressService.OpenShow("DryadSophisticate");
    }
    void LoadConfig()
    {
        // Instantiate runs the prefab's Awake, which sets GameConfig.instance, so the next lines
        // can use it.
        DontDestroyOnLoad(Instantiate(gameConfigPre));
        GameConfig.instance.isLocalLevelTest = isTest;
        GameConfig.instance.version = version;
        testObj.SetActive(isTest);
    }
    void ShowMain()
    {
        ShowMain(true);
        testTween.ResetToBeginning();
        testTween.PlayForward();
    }
    public void CkeckAppVersion()
    {
        checkApp.CheckVersion(LoadingGameScene);
    }

    private void LoadingGameScene()
    {
        progressService.SetTrue();
    }

    void ShowMain(bool isShow)
    {
        dryadDiObj.SetActive(isShow);
    }

}
