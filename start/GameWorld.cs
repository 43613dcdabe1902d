// The host's part of the game: builds the objects of the start scene and of the game scene
// "DryadSophisticate" the way their scenes hold them, and registers the level prefabs. Only the
// fields the game's paths read are wired; the rest are filled with blank objects by the engine
// stand-in (Host.Build/Host.Prefab). Used by Program and by the tests.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>The version file the update-server stand-in serves, one online version for every platform.</summary>
    public static string VersionJson(string version)
    {
        string p = "{\"version\":\"" + version + "\",\"downUrl\":\"\"}";
        string t = "{\"android\":" + p + ",\"ios\":" + p + "}";
        return "{\"debug\":" + t + ",\"release\":" + t + "}";
    }

    public static CheckService checkService;
    public static GameObject beginButton;
    /// <summary>The main menu's new-game button, in the menu prefab (the live menu holds a copy at the same path).</summary>
    public static GameObject newGameButton;

    /// <summary>Host settings: where the game reads its data and saves, and the device it runs on.</summary>
    public static void Setup(string dataPath, string savePath)
    {
        Host.Reset();
        Application.dataPath = dataPath;
        Application.persistentDataPath = savePath;
        Directory.CreateDirectory(savePath);
        // The game ships for Android; CheckApp reads the Android entry of the version file.
        Application.platform = RuntimePlatform.Android;
        Host.RegisterScene("DryadSophisticate", BuildGameScene);
    }

    /// <summary>The start scene; checkUrl is where the update server's version file is.</summary>
    public static void BuildStartScene(string checkUrl)
    {
        new GameObject("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        Host.Build<YMMgr>();
        GameConfig config = Host.Prefab<GameConfig>("GameConfig");

        GameObject root = new GameObject("CheckScene");
        root.SetActive(false);
        checkService = root.AddComponent<CheckService>();
        Host.Fill(checkService);
        checkService.gameConfigPre = config.gameObject;
        checkService.checkApp.CheckUrl = checkUrl;
        checkService.testTween.enabled = false;
        // The begin button sits on the start picture shown after the intro.
        beginButton = Kit.Child(checkService.dryadDiObj.transform, "BeginButton");
        Wire(beginButton, checkService, "CkeckAppVersion");
        Wire(checkService.checkApp.updateBtObj, checkService.checkApp, "ButtonClick_UpdataVersion");
        Wire(checkService.gameLoadingService.mainObj, checkService.gameLoadingService, "buttonClick_skip");
        root.SetActive(true);
    }

    /// <summary>The game scene: the desk, the services and the panel prefabs SceneService instantiates.</summary>
    public static void BuildGameScene()
    {
        new GameObject("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        RegisterItemTable();
        RegisterLevels();

        GameObject root = new GameObject("Game");
        root.SetActive(false);
        Add<DataService>(root);
        Add<GameSoundManager>(root);
        Add<InventoryManager>(root);
        Add<LoadingService>(root).mainObj.SetActive(false);
        Add<CameraManagerService>(root);
        Add<GuidanceNotesService>(root);
        // the pools of the characters' thought bubbles (level 1) and the zither's floating notes (level 2)
        ObjPoolService pools = Add<ObjPoolService>(root);
        pools.tishiThinkPool = Host.Build<WYPoolModelForComponent>("tishiThinkPool", pools.transform);
        pools.qinqipaoModelPool = Host.Build<WYPoolModelForComponent>("qinqipaoModelPool", pools.transform);
        pools.tishiThinkPool.prefab = Host.Prefab<TishiAnimation_Think>().gameObject;
        pools.tishiThinkPool.componentName = "TishiAnimation_Think";
        pools.qinqipaoModelPool.prefab = Host.Prefab<QinqipaoModel>().gameObject;
        pools.qinqipaoModelPool.componentName = "QinqipaoModel";
        WYTishiManageService tishi = Add<WYTishiManageService>(root);
        WYTishiTCService dialog = Host.Prefab<WYTishiTCService>();
        for (int i = 0; i < dialog.buttons.Length; i++)
        {
            dialog.buttons[i] = Host.Build<TishiButtonModel>("button" + i, dialog.mainObj.transform);
            Wire(dialog.buttons[i].gameObject, dialog.buttons[i], "clickButton");
        }
        tishi.tishiTCPref = dialog.gameObject;
        tishi.tishiFCPref = Host.Prefab<WYTishiFCService>().gameObject;
        Add<TishiManageService>(root).tishiNewGamePref = Host.Prefab<NewGameTCService>().gameObject;
        Add<HotKeyService>(root).noWindows = null;
        InventoyUIManager inventoryUI = Add<InventoyUIManager>(root);
        foreach (InventoryItemUI slot in inventoryUI.itemUIs)
        {
            Kit.Child(slot.transform, "inventory").AddComponent<UISprite>();
            Kit.Child(slot.transform, "bg_choose");
        }
        inventoryUI.mainObj.SetActive(false);

        DeskService desk = Add<DeskService>(root);
        desk.overEvent_changeView.overEvent.AddListener(desk.ChangeView_now);
        desk.isOpneFPFunction = true; // the scene's setting: a focus loss saves the progress and the level
        TestEnterPass picker = Add<TestEnterPass>(root);
        Kit.MethodButtons(picker.mainObj.transform, picker, "buttonClick_last", "buttonClick_next", "buttonClick_enter");
        picker.mainObj.SetActive(false);

        SceneService scene = Add<SceneService>(root);
        MainViewService mainView = Host.Prefab<MainViewService>();
        Wire(mainView.state1, mainView, "buttonClick_startGame");
        newGameButton = Kit.Child(mainView.state1.transform.parent, "NewGameButton");
        Wire(newGameButton, mainView, "buttonClick_newGame");
        Kit.Button(mainView.dashang.transform, "enter", mainView, "Click_EnterPass");
        scene.mainViewObjPref = mainView.gameObject;
        Host.DefaultCount = 9; // the level map: nine rooms and their colour tweens, an introduction each
        ChosePassService chosePass = Host.Prefab<ChosePassService>();
        Host.DefaultCount = 3;
        chosePass.passIntroductionStrs = new string[9];
        for (int i = 0; i < 9; i++) chosePass.passIntroductionStrs[i] = "room introduction " + i;
        chosePass.hua_uv.lie = chosePass.hua_uv.hang = 1; // the flower's sheet: one frame
        foreach (ChosePassModel room in chosePass.chosePassModels) Wire(room.btn_unLockObj, room, "buttonClick_unLock");
        Wire(chosePass.enterBT.gameObject, chosePass, "buttonClick_enter");
        Kit.Button(chosePass.introductionObj.transform, "enter", chosePass, "buttonClick_enter");
        scene.chosePassObjPref = chosePass.gameObject;
        scene.soundObjPref = Host.Prefab<SettingSoundTCService>().gameObject;
        scene.passTishiObjPref = Host.Prefab<PassTishiTCService>().gameObject;
        PassCommonService common = Host.Prefab<PassCommonService>();
        common.overEvent_result = Host.Build<OverEventService>("overEvent_result", common.transform); // its own, not the desk's
        scene.passCommonObjPref = common.gameObject;
        scene.successObjPref = Host.Prefab<SuccessEffectService>().gameObject;
        scene.guidePref = Host.Prefab<GuideNav>().gameObject;
        scene.topPref = Host.Prefab<TopService>().gameObject;
        scene.tishiAfterObjPref = Host.Prefab<TishiAfterService>().gameObject;
        // The album: the pages are the only children of their holder; a page prefab of eight slots (closed
        // look, open look with the picture); two page arrows (an active and an inactive look each).
        ItemInfoCallOtherService album = Host.Prefab<ItemInfoCallOtherService>();
        ItemInfoPalService pages = album._IteminfoMainPal._ItemInfoPalService;
        pages._ItemInfoBtnService.transform.SetParent(pages.transform.parent, false);
        pages._ItemInfoShowPalService.transform.SetParent(pages.transform.parent, false);
        Kit.Button(album._IteminfoMainPal.transform, "close", album._IteminfoMainPal, "ClosePalCall");
        Wire(pages._ItemInfoShowPalService.gameObject, pages._ItemInfoShowPalService, "CloseShowPal");
        ItemInfoBtnService arrows = pages._ItemInfoBtnService;
        arrows._BtnR = Kit.Child(arrows.transform, "next").AddComponent<ItemInfoBtn>();
        arrows._BtnR._Id = 1;
        Host.Fill(arrows);
        Host.Fill(pages._ItemInfoShowPalService);
        foreach (ItemInfoBtn arrow in new[] { arrows._BtnL, arrows._BtnR }) { Kit.Child(arrow.transform, "on").AddComponent<UIButton>(); Kit.Child(arrow.transform, "off"); }
        ItemInfoPagePalService page = Kit.Child(Host.Assets, "page").AddComponent<ItemInfoPagePalService>();
        page._list_ItemInfos = new List<ItemInfoService>();
        for (int i = 0; i < ItemInfoPalService._MaxCount; i++)
        {
            GameObject slot = Kit.Child(page.transform, "slot" + i);
            Kit.Child(slot.transform, "closed");
            GameObject open = Kit.Child(slot.transform, "open");
            open.AddComponent<UIButton>();
            Kit.Child(Kit.Child(open.transform, "frame").transform, "picture").AddComponent<UISprite>();
            page._list_ItemInfos.Add(slot.AddComponent<ItemInfoService>());
        }
        pages._ItemInfoPageObj = page.gameObject;
        scene._IteminfoPref = album.gameObject;
        Kit.SetField(scene, "skipMiniGameObjPref", Host.Prefab<SkipMiniGameSercive>().gameObject);
        root.SetActive(true);
    }

    static T Add<T>(GameObject root) where T : Component
    {
        return Host.Build<T>(null, root.transform);
    }

    /// <summary>A scene's button wiring: a click on go runs target's method.</summary>
    public static UIButton Wire(GameObject go, MonoBehaviour target, string method)
    {
        return Kit.Button(go.transform, null, target, method).GetComponent<UIButton>();
    }

    /// <summary>The item table, made from the shipped spreadsheet by the game's own importer.</summary>
    static void RegisterItemTable()
    {
        ExcelDataAsset table = ScriptableObject.CreateInstance<ExcelDataAsset>();
        table.excelDatas = ExcelTool.CreatInventoryArrayWithExcel(ExcelConfig.excelPath + "inventory.xlsx");
        Host.RegisterResource("ExcelAsset/inventory", table);
    }
}
