/*
 * Central scene manager that holds UI panels created on demand. Each getter instantiates its
 * prefab on the first call, parents it under a DeskService UI root, resets its scale and caches
 * the component, then returns that cached component on later calls. The level getter loads level
 * prefabs by number from Resources. It reuses the loaded level unless a reset or a different
 * number is asked for.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 场景总管理器
/// </summary>
public class SceneService : MonoBehaviour
{
    /// <summary>
    /// A global access point assigned in Awake; every getter here needs this Awake to have run
    /// first.
    /// </summary>
    public static SceneService instance;

    public Camera mainCamera;
    public Camera commonCamera;

    public GaussianBlur gaussianBlur;

    private void Awake()
    {
        instance = this;
    }

    #region 提示界面

    private GameObject tishiAfterObj;
    public GameObject tishiAfterObjPref;
    private TishiAfterService tishiAfterService;

    public TishiAfterService getTishiAfterService()
    {
        // This checks the GameObject, not the component, so once the panel object is destroyed the
        // next call builds a new one. The prefab must carry TishiAfterService, or the cached value
        // is null.
        if (tishiAfterObj == null)
        {
            tishiAfterObj = Instantiate(tishiAfterObjPref);
            tishiAfterObj.transform.parent = DeskService.instance.deskUI.mainTransform;
            tishiAfterObj.transform.localScale = Vector3.one;

            tishiAfterService = tishiAfterObj.GetComponent<TishiAfterService>();
        }

        return tishiAfterService;
    }

    #endregion 提示界面

    #region 目录界面

    /// <summary>
    /// Each panel keeps three fields: the live instance, the prefab it is copied from, and the
    /// cached component.
    /// </summary>
    private GameObject mainViewObj;
    public GameObject mainViewObjPref;
    private MainViewService mainViewService;

    public MainViewService getMainViewService()
    {
        if (mainViewObj == null)
        {
            mainViewObj = Instantiate(mainViewObjPref);
            mainViewObj.transform.parent = DeskService.instance.deskUI.mainTransform;
            mainViewObj.transform.localScale = Vector3.one;

            mainViewService = mainViewObj.GetComponent<MainViewService>();
        }

        return mainViewService;
    }

    #endregion 目录界面

    #region 选择过关界面

    private GameObject chosePassObj;
    public GameObject chosePassObjPref;
    private ChosePassService chosePassService;

    public ChosePassService getChosePassService()
    {
        if (chosePassObj == null)
        {
            chosePassObj = Instantiate(chosePassObjPref);
            chosePassObj.transform.parent = DeskService.instance.deskUI.mainTransform;
            chosePassObj.transform.localScale = Vector3.one;

            chosePassService = chosePassObj.GetComponent<ChosePassService>();
        }

        return chosePassService;
    }

    #endregion 选择过关界面

    #region 设置界面

    private GameObject soundObj;
    public GameObject soundObjPref;
    private SettingSoundTCService settingSoundTService;

    public SettingSoundTCService getSettingSoundTCService(Transform _tran)
    {
        if (soundObj == null)
        {
            soundObj = Instantiate(soundObjPref);
            // Unlike the other panels, the parent comes from the caller, but only on the first
            // call. Later calls return the same instance under its original parent, whatever _tran
            // is.
            soundObj.transform.parent = _tran;
            soundObj.transform.localScale = Vector3.one;

            settingSoundTService = soundObj.GetComponent<SettingSoundTCService>();
        }
        return settingSoundTService;
    }

    #endregion 设置界面

    #region 提示窗口界面

    private GameObject passTishiObj;
    public GameObject passTishiObjPref;
    private PassTishiTCService passTishiService;

    public PassTishiTCService getPassTishiTCService()
    {
        if (passTishiObj == null)
        {
            passTishiObj = Instantiate(passTishiObjPref);
            // Prompt windows go under commonTransform rather than mainTransform, as do the
            // success, top, skip-game and item-info panels.
            passTishiObj.transform.parent = DeskService.instance.deskUI.commonTransform;
            passTishiObj.transform.localScale = Vector3.one;

            passTishiService = passTishiObj.GetComponent<PassTishiTCService>();
        }

        return passTishiService;
    }

    #endregion 提示窗口界面

    #region 直接提示界面界面

    private GameObject passCommonObj;
    public GameObject passCommonObjPref;
    private PassCommonService passCommonService;

    public PassCommonService getPassCommonService()
    {
        if (passCommonObj == null)
        {
            passCommonObj = Instantiate(passCommonObjPref);
            passCommonObj.transform.parent = DeskService.instance.deskUI.commonTransform;
            passCommonObj.transform.localScale = Vector3.one;

            passCommonService = passCommonObj.GetComponent<PassCommonService>();
        }

        return passCommonService;
    }

    #endregion 直接提示界面界面

    #region 成功动画

    private GameObject successObj;
    public GameObject successObjPref;
    private SuccessEffectService successEffectService;

    public SuccessEffectService getSuccessEffectService()
    {
        if (successObj == null)
        {
            successObj = Instantiate(successObjPref);
            successObj.transform.parent = DeskService.instance.deskUI.commonTransform;
            successObj.transform.localScale = Vector3.one;

            successEffectService = successObj.GetComponent<SuccessEffectService>();
        }
        return successEffectService;
    }

    #endregion 成功动画

    #region 引导界面

    private GameObject guideObj;
    public GameObject guidePref;
    private GuideNav guideNav;

    public GuideNav getGuideNav()
    {
        if (guideObj == null)
        {
            // Instantiated without a parent, so a localPosition of zero here means the world
            // origin.
            guideObj = Instantiate(guidePref);
            guideObj.transform.localPosition = Vector3.zero;
            guideObj.transform.localScale = Vector3.one;

            guideNav = guideObj.GetComponent<GuideNav>();
        }

        return guideNav;
    }

    #endregion 引导界面

    #region 顶部物理

    private GameObject topObj;
    public GameObject topPref;
    private TopService topService;

    public TopService getTopService()
    {
        if (topObj == null)
        {
            topObj = Instantiate(topPref);
            topObj.transform.parent = DeskService.instance.deskUI.commonTransform;
            // Position is zeroed as well as scale, so the bar sits at its parent's origin.
            topObj.transform.localPosition = Vector3.zero;
            topObj.transform.localScale = Vector3.one;

            topService = topObj.GetComponent<TopService>();
        }

        return topService;
    }

    #endregion 顶部物理

    #region 跳过小游戏窗口

    [SerializeField]
    private GameObject skipMiniGameObjPref;
    private SkipMiniGameSercive skipMiniGameService;

    public SkipMiniGameSercive getSkipMiniGameService()
    {
        // This checks the cached component instead of the object; a destroyed component compares
        // equal to null in Unity, so it is recreated as well.
        if (skipMiniGameService == null)
        {
            GameObject _obj = Instantiate(skipMiniGameObjPref);
            _obj.transform.parent = DeskService.instance.deskUI.commonTransform;
            _obj.transform.localPosition = Vector3.zero;
            _obj.transform.localScale = Vector3.one;

            skipMiniGameService = _obj.GetComponent<SkipMiniGameSercive>();
        }

        return skipMiniGameService;
    }

    #endregion 跳过小游戏窗口

    #region 关卡界面

    private GameObject passObj;
    private PassManageService passService;

    public PassManageService getPassManageService(int i, bool isReset = false)
    {
        // When Resources holds no prefab for pass{i}, nothing is created and whatever level is
        // cached, possibly null, is returned.
        if (Resources.Load("PassPrefab/pass" + i) != null)
        {
            // A reset always creates a new instance, and the previous level object is left as it
            // is here.
            if (isReset)
            {
                passObj = Resources.Load("PassPrefab/pass" + i) as GameObject;
                passObj = Instantiate(passObj);
                passObj.transform.parent = DeskService.instance.deskUI.passTransform;
                passObj.transform.localScale = Vector3.one;

                passService = passObj.GetComponent<PassManageService>();
            }
            else if (passService == null || passService.level != i)
            {
                passObj = Resources.Load("PassPrefab/pass" + i) as GameObject;
                passObj = Instantiate(passObj);
                passObj.transform.parent = DeskService.instance.deskUI.passTransform;
                passObj.transform.localScale = Vector3.one;

                passService = passObj.GetComponent<PassManageService>();
            }
        }

        return passService;
    }

    #endregion 关卡界面

    #region 物品详细界面
    private ItemInfoCallOtherService _ItemInfoCallOtherService;
    public GameObject _IteminfoPref;
    public ItemInfoCallOtherService GetItemInfoCallOtherService()
    {
        if (_ItemInfoCallOtherService == null)
        {
            var _obj = Instantiate(_IteminfoPref);
            // SetParent keeps the world position here, so position and scale are then reset to
            // local values.
            _obj.transform.SetParent(DeskService.instance.deskUI.commonTransform);
            _obj.transform.localPosition = Vector3.zero;
            _obj.transform.localScale = Vector3.one;
            _ItemInfoCallOtherService = _obj.GetComponent<ItemInfoCallOtherService>();
            return _ItemInfoCallOtherService;
        }
        return _ItemInfoCallOtherService;
    }
    #endregion 物品详细界面
}
