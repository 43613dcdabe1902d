/*
 * Drives whole features from TestGame.Boot through the menu to what the game shows or saves, using
 * the test host's clicks, key presses and engine time. Play supplies the device-side inputs (the
 * back key, losing focus), reads saved values from the ES3 file and builds a painting ending.
 * Several tests boot twice into the same save folder to see what survives a restart. Others set
 * MainData fields directly so a later stage can be reached without playing the levels before it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The program's own features, each from the start program's boot (logo, intro, begin button, version
// check, game scene, menu) to the result the game shows or saves, driven by the player's input.
[Collection("engine")]
public class ProgramFeaturesTests
{
    [Fact]
    public void Start_IntroSkippedBeginButtonPassesTheVersionCheck_MenuOnANewSave()
    {
        TestGame.Boot();
        CheckService check = GameWorld.checkService;
        // One frame starts the boot before the test waits up to 60 seconds for the intro video.
        Host.Step();
        Assert.True(Host.RunUntil(() => check.gameLoadingService.videoPlayer.isPlaying, 60), "the intro after the logo");
        // Clicking the video's main object skips the intro and brings up the begin screen.
        Host.Click(check.gameLoadingService.mainObj);
        Assert.True(check.dryadDiObj.activeSelf);
        Host.Run(2);
        // Two seconds after the begin screen appears there is still no game scene and no server
        // request. Both wait for the begin button.
        Assert.True(DeskService.instance == null && TestGame.Server.Requests == 0, "nothing loads before the begin button");

        Host.Click(GameWorld.beginButton);
        Assert.True(Host.RunUntil(TestGame.MenuShown, 60));
        // The begin button makes exactly one server request, the version check, before the menu
        // appears.
        Assert.Equal(1, TestGame.Server.Requests);
        Assert.False(check.checkApp.mainObj.activeSelf);
        Assert.Equal("开始游戏", SceneService.instance.getMainViewService().btLabel.text);
        // A new save has curLeave 0 and level 1 unlocked.
        Assert.Equal(0, Play.Saved<int>("curLeave"));
        Assert.Equal(PassStateDictoryTable.unLock, Play.Saved<Dictionary<int, int>>("passStateDic")[1]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Views_StartResetReturnLevelSelectAndTheBackKeyOnEach()
    {
        TestGame.Boot();
        MainViewService menu = TestGame.ToMenu();
        Desk desk = DeskService.instance.desk;
        TopService top = SceneService.instance.getTopService();
        TestGame.Click(menu.state1.transform);
        Assert.True(Host.RunUntil(() => top.mainObj.activeSelf, 40), "the HUD after level 1's opening");
        PassManageService level = TestGame.Level();
        Assert.Equal(ViewType.PassView, desk.curViewType);
        Assert.True(level.level == 1 && level.mainObj.activeInHierarchy && !menu.mainObj.activeSelf && top.passStateObj.activeSelf);

        // On a level, the back key asks the return-to-menu question. A second back closes the
        // question and the level stays open.
        Play.Back();
        PassTishiTCService ask = SceneService.instance.getPassTishiTCService();
        Assert.True(ask.mainObj.activeSelf);
        Assert.Equal("确定要返回主界面吗?", ask.contentLabel.text);
        Play.Back();
        Assert.False(ask.mainObj.activeSelf);

        TestGame.Click(top.resetBT);
        Assert.Equal("确定要重新开始本关吗?", ask.contentLabel.text);
        // Confirming a reset destroys the level instance and loads level 1 again, so the old
        // reference now compares equal to null.
        TestGame.Click(ask.sureBT, 2);
        Assert.True(level == null, "the old level is gone");
        Assert.True(TestGame.Level().level == 1 && TestGame.Level().mainObj.activeInHierarchy);
        Assert.Equal(ViewType.PassView, desk.curViewType);

        TestGame.Click(top.returnBT);
        TestGame.Click(ask.sureBT);
        Assert.Equal(ViewType.MainView, desk.curViewType);
        Assert.True(menu.mainObj.activeSelf && !top.passStateObj.activeSelf && TestGame.Level() == null);
        // After leaving a level, the menu button's label switches from the new-game text to the
        // continue text.
        Assert.Equal("继续游戏", menu.btLabel.text);

        // second run after level 9's first ending: the menu goes to level select, the back key comes back
        MainData data = DeskService.instance.mainData;
        TestGame.SecondRun(data, 0);
        TestGame.Click(menu.state1.transform);
        ChosePassService map = SceneService.instance.getChosePassService();
        Assert.Equal(ViewType.ChosePassView, desk.curViewType);
        Assert.True(map.mainObj.activeSelf && !menu.mainObj.activeSelf);
        // From level select, the back key leads to the menu. From the menu it opens the quit
        // question.
        Play.Back();
        Assert.Equal(ViewType.MainView, desk.curViewType);
        Assert.True(!map.mainObj.activeSelf && menu.mainObj.activeSelf);
        Play.Back();
        Assert.True(WYTishiManageService.instance.getTishiTCService().mainObj.activeSelf, "the quit question");
    }

    [Fact]
    public void SaveAndRestore_ProgressAndLevelRecordSurviveARestart_NewGameAndNewVersionClearThem()
    {
        string save = TestGame.NewSaveFolder();
        TestGame.Boot(save: save);
        TestGame.Click(TestGame.ToMenu().state1.transform);
        int prop = Play.PickFirstProp();
        // Losing focus is what writes the progress here. curLeave is 1 in the file without the
        // level being left.
        Play.LoseFocus();
        Assert.Equal(1, Play.Saved<int>("curLeave"));

        // Boots again into the same folder. Both the continue label and the picked-up prop must
        // come back from disk.
        TestGame.Boot(save: save);
        MainViewService menu = TestGame.ToMenu();
        Assert.Equal("继续游戏", menu.btLabel.text);
        TestGame.Click(menu.state1.transform);
        Assert.Equal(1, TestGame.Level().level);
        Assert.True(TestGame.Level().propButtonServices[prop].isPickUp, "the level's record is restored");

        TopService top = SceneService.instance.getTopService();
        TestGame.Click(top.returnBT);
        TestGame.Click(SceneService.instance.getPassTishiTCService().sureBT);
        // Leaving the level through the return question writes the level's own file, Pass1.es3.
        Assert.True(ES3.FileExists("Pass1.es3", DataService.instance.GetES3Settings()), "saved on leaving");
        // The new-game button is found under the menu by the name of GameWorld.newGameButton.
        Host.Click(menu.transform.Find(GameWorld.newGameButton.name).gameObject);
        // Confirming a new game resets curLeave to 0 and deletes the level file written above.
        TestGame.Click(TishiManageService.instance.getNewGameTCService().sureBT);
        Assert.Equal("开始游戏", menu.btLabel.text);
        Assert.Equal(0, Play.Saved<int>("curLeave"));
        Assert.False(ES3.FileExists("Pass1.es3", DataService.instance.GetES3Settings()));

        // progress again, then a new version of the game starts a new game by itself
        TestGame.Click(menu.state1.transform);
        Play.PickFirstProp();
        Play.LoseFocus();
        // Boots with a different version string into the save that has progress. The menu then
        // offers a new game and the level file is gone, without any click on the new-game button.
        TestGame.Boot("1.0.2", save: save);
        GameWorld.checkService.version = "1.0.2";
        Assert.Equal("开始游戏", TestGame.ToMenu().btLabel.text);
        Assert.Equal(0, Play.Saved<int>("curLeave"));
        Assert.False(ES3.FileExists("Pass1.es3", DataService.instance.GetES3Settings()));
    }

    [Fact]
    public void LevelSelect_ThreeRoomsDone_FlowerAnimationShowsTheEnterButton_EntersTheLastRoom()
    {
        TestGame.Boot();
        MainViewService menu = TestGame.ToMenu();
        MainData data = DeskService.instance.mainData;
        TestGame.SecondRun(data, 0);
        // State 2 on keys 10 to 12 marks the first three rooms done, on top of the second-run
        // state.
        for (int key = 10; key <= 12; key++) data.passStateDic[key] = 2;
        TestGame.Click(menu.state1.transform);
        ChosePassService map = SceneService.instance.getChosePassService();
        // Right after opening, the enter button is still scaled to zero.
        Assert.True(map.mainObj.activeSelf && map.enterBT.localScale == Vector3.zero);

        // After 8 seconds the animation has finished. The first three flowers are full size,
        // huaPar is back at the origin, tuPar has shrunk to zero and the enter button is full
        // size. Model 8 shows as finished and no room introduction is open.
        Host.Run(8);
        Assert.All(map.heiHua.Take(3), flower => Assert.True(flower.gameObject.activeSelf && flower.localScale == Vector3.one));
        Assert.True(map.huaPar.localPosition == Vector3.zero && map.tuPar.localScale == Vector3.zero && map.enterBT.localScale == Vector3.one);
        Assert.True(map.chosePassModels[8].btn_finishObj.activeSelf && !map.introductionObj.activeSelf);

        TestGame.Click(map.enterBT);
        Assert.Equal(ViewType.PassView, DeskService.instance.desk.curViewType);
        // The enter button leads to level 13.
        Assert.True(TestGame.Level().level == 13 && TestGame.Level().mainObj.activeInHierarchy && !map.mainObj.activeSelf);
    }

    [Fact]
    public void Inventory_PickUpChooseAndUse_WrongTargetFailsTheRightOneTakesTheItem()
    {
        TestGame.Boot();
        TestGame.ToMenu();
        // Builds a bare room by hand: an empty inventory, one prop with id 100, and two targets
        // that need 100 and 101. Their events are recorded in `said`.
        Transform room = new GameObject("room").transform;
        Host.Build<PassManageService>("level", room);
        InventoryManager.instance.ReadOwnInventoryInData(new List<int>());
        InventoyUIManager bar = InventoyUIManager.instance;
        Assert.True(bar.mainObj.activeSelf);
        PropButtonService prop = Host.Build<PropButtonService>("prop", room);
        prop.propId = 100;
        prop.init(false);
        var said = new List<string>();
        // Each target logs "yes n" on success and "no n" on failure, so the order of outcomes can
        // be compared as one list.
        PropUseButtonService Target(int need)
        {
            PropUseButtonService target = Host.Build<PropUseButtonService>("use" + need, room);
            target.needPropList.Add(need);
            target.successEvent.AddListener(() => said.Add("yes " + need));
            target.failureEvent.AddListener(() => said.Add("no " + need));
            target.init();
            return target;
        }
        // Each pick, choice and use is checked on the bar's first slot and on InventoryManager's
        // current choice.
        PropUseButtonService stove = Target(100), desk = Target(101);

        TestGame.Click(prop.button);
        InventoryItemUI slot = bar.itemUIs[0];
        Assert.True(prop.isPickUp && !prop.mainObj.activeSelf);
        Assert.Equal(100, slot.item.Inventory.Id);
        Assert.Equal(InventoryManager.instance.inventoryDic[100].Icon, slot.transform.Find("inventory").GetComponent<UISprite>().spriteName);

        // Clicking the stove before any item is chosen fails and logs "no 100".
        TestGame.Click(stove);
        TestGame.Click(slot);
        Assert.Same(slot.item, InventoryManager.instance.curChooseItem);
        Assert.True(slot.isChoose);
        // With item 100 chosen, the desk (needs 101) fails and the stove (needs 100) succeeds,
        // giving "no 100", "no 101", "yes 100".
        TestGame.Click(desk);
        TestGame.Click(stove);
        Assert.Equal(new[] { "no 100", "no 101", "yes 100" }, said);
        // A successful use empties the inventory, clears the choice and the slot, and hides the
        // target it was used on. The other target stays visible.
        Assert.Empty(InventoryManager.instance.inventoryItemList);
        Assert.True(InventoryManager.instance.curChooseItem == null && slot.item == null && !slot.isChoose);
        Assert.True(!stove.mainObj.activeSelf && desk.mainObj.activeSelf);
    }

    [Fact]
    public void Hud_VolumesKeptAfterARestart_AlbumMarksWhatWasPickedAndShowsItsDetail()
    {
        string save = TestGame.NewSaveFolder();
        TestGame.Boot(save: save);
        TestGame.ToMenu();
        TestGame.Click(SceneService.instance.getTopService().settingBT);
        SettingSoundTCService sound = SceneService.instance.getSettingSoundTCService(null);
        Assert.True(sound.mainObj.activeSelf);
        // A new save starts with music at full volume.
        Assert.Equal(1f, sound.musicSlider.value);
        // The values are set on the sliders directly, and closing the panel is what the restart
        // below has to see saved.
        sound.musicSlider.value = 0.25f;
        sound.soundSlider.value = 0.5f;
        TestGame.Click(sound.closeBT);
        Assert.False(sound.mainObj.activeSelf);

        TestGame.Boot(save: save);
        MainViewService menu = TestGame.ToMenu();
        TopService top = SceneService.instance.getTopService();
        TestGame.Click(top.settingBT);
        sound = SceneService.instance.getSettingSoundTCService(null);
        Assert.Equal(0.25f, sound.musicSlider.value);
        Assert.Equal(0.5f, sound.soundSlider.value);
        // The restored sound value reaches GameSoundManager as well as the slider.
        Assert.Equal(0.5f, GameSoundManager.instance.soundVolume);
        TestGame.Click(sound.closeBT);

        // the album of a level: two entries as its prefab lists them, the first one's prop picked up
        TestGame.Click(menu.state1.transform);
        Assert.True(Host.RunUntil(() => top.mainObj.activeSelf, 40));
        PassManageService level = TestGame.Level();
        int picked = level.propButtonServices[Play.PickFirstProp()].propId;
        // Replaces the level's album with two entries. The first is keyed to the id of the prop
        // just picked up. The second is keyed to -1, which is not the picked prop's id.
        level._ItemInfoModules = new List<ItemInfoModule>
        {
            new ItemInfoModule { _Id = new List<int> { picked }, _sname = "prop_" + picked, _sinfo = "what it is", _name = "one" },
            new ItemInfoModule { _Id = new List<int> { -1 }, _sname = "other", _sinfo = "", _name = "two" },
        };
        TestGame.Click(top.itemInfoBT);
        ItemInfoPalService pages = SceneService.instance.GetItemInfoCallOtherService()._IteminfoMainPal._ItemInfoPalService;
        Assert.True(pages.gameObject.activeInHierarchy);
        // Two entries fit on one page, so the page label reads "1/1".
        Assert.Equal("1/1", pages._ItemInfoBtnService._lable.text);
        ItemInfoService[] slots = pages.GetComponentsInChildren<ItemInfoService>();
        Assert.Equal(2, slots.Length);
        // Child 1 of a slot is shown only for the entry whose prop was picked up. Clicking it
        // opens the detail with that entry's _sinfo text.
        Assert.True(slots[0].transform.GetChild(1).gameObject.activeSelf && !slots[1].transform.GetChild(1).gameObject.activeSelf);
        TestGame.Click(slots[0].transform.GetChild(1));
        Assert.True(pages._ItemInfoShowPalService.gameObject.activeSelf);
        Assert.Equal("what it is", pages._ItemInfoShowPalService._ItemInfo.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Dialogs_QuitQuestionWithTwoButtons_ServerNoticeRisesFadesAndHides()
    {
        TestGame.Boot();
        TestGame.ToMenu();
        // The back key on the menu opens the quit question at full scale.
        Play.Back();
        WYTishiTCService dialog = WYTishiManageService.instance.getTishiTCService();
        Assert.True(dialog.mainObj.activeSelf && dialog.mainObj.transform.localScale == Vector3.one);
        Assert.Equal("确定要退出游戏吗?", dialog.contentText.text);
        // Of the four dialog buttons, only indices 1 (confirm) and 3 (cancel) are shown. Cancel
        // just closes the question, and confirm requests the quit.
        Assert.Equal(new[] { false, true, false, true }, dialog.buttons.Select(b => b.gameObject.activeSelf));
        Assert.Equal("确定", dialog.buttons[1].tishiButtonText.text);
        Assert.Equal("取消", dialog.buttons[3].tishiButtonText.text);
        TestGame.Click(dialog.buttons[3]);
        Assert.True(!dialog.mainObj.activeSelf && !Host.QuitRequested, "取消 closes the question");
        Play.Back();
        TestGame.Click(dialog.buttons[1]);
        Assert.True(Host.QuitRequested, "确定 quits");

        // analytical takes a JSON message. Type "F" with an info text shows the floating notice
        // carrying that text.
        WYTishiManageService.instance.analytical("{\"type\":\"F\",\"info\":\"网络连接失败\"}");
        WYTishiFCService notice = WYTishiManageService.instance.getTishiFCService();
        Assert.True(notice.mainObj.activeSelf);
        Assert.Equal("网络连接失败", notice.contentLaber.text);
        // After 1.8 seconds the notice has partly faded and moved up. After 3.3 seconds in total
        // it is hidden.
        Host.Run(1.8f);
        Assert.True(notice.uiPanel.alpha < 1 && notice.mainObj.transform.localPosition.y > 0);
        Host.Run(1.5f);
        Assert.False(notice.mainObj.activeSelf);
    }

    [Fact]
    public void Endings_CreditsScrollDonateAndCopy_BackToTheHallEndsTheRun()
    {
        Pass13Service pass = TestGame.EnterLevel<Pass13Service>(13);
        EndingWindow ending = pass.ending;
        // Ending 3 shows grid child 3 and hides child 1. Dragging stays disabled while the credits
        // scroll.
        ending.Play(3);
        Assert.True(ending.mainObj.activeSelf && ending.iGrid.transform.GetChild(3).gameObject.activeSelf && !ending.iGrid.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("返回大厅", ending.QNBtn.GetComponentInChildren<UILabel>().text);
        Assert.All(ending.zhezhao, drag => Assert.False(drag.enabled));
        // After 50 seconds the bar is about halfway. After 105 seconds it is at 1 and dragging is
        // enabled again.
        Host.Run(50);
        Assert.InRange(ending.scrollBar.value, 0.45f, 0.55f);
        Host.Run(55);
        Assert.Equal(1f, ending.scrollBar.value);
        Assert.All(ending.zhezhao, drag => Assert.True(drag.enabled));
        // Setting the bar to 0 reads back 0.1, so the ending keeps the scroll value at or above
        // 0.1.
        ending.scrollBar.value = 0;
        Assert.Equal(0.1f, ending.scrollBar.value);

        // The donate button opens the donation page, and the copy button goes through the Android
        // clipboard call and shows a note.
        TestGame.Click(ending.mainObj.transform.Find("DSBtn"));
        Assert.Contains("https://www.studio.example/manage/donation", Host.OpenedUrls);
        TestGame.Click(ending.mainObj.transform.Find("CopyBtn"));
        Assert.Contains(AndroidJavaObject.CallLog, call => call.Contains("copyTextToClipboard") && call.EndsWith("123456789)"));
        Assert.Equal("群号复制到剪切板成功！", TestGame.Note());

        // Returning to the hall ends the first run. oneWeekOver is set, curLeave goes back to 0,
        // the menu button shows the second-run label and PlayerPrefs "finish" becomes 1.
        TestGame.Click(ending.QNBtn, 2);
        MainData data = DeskService.instance.mainData;
        Assert.Equal(ViewType.MainView, DeskService.instance.desk.curViewType);
        Assert.Equal("二周目", SceneService.instance.getMainViewService().btLabel.text);
        Assert.True(data.oneWeekOver && data.curLeave == 0 && pass == null);
        Assert.Equal(1, PlayerPrefs.GetInt("finish"));
    }
}

/// <summary>The player's and the device's part, shared by the program tests.</summary>
public static class Play
{
    /// <summary>
    /// The key is held for exactly one frame, so game code that reads Escape once per frame sees
    /// one press. One second then passes for the view change it causes.
    /// </summary>
    public static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        Host.Step();
        Input.ReleaseKey(KeyCode.Escape);
        Host.Run(1);
    }

    /// <summary>The app loses focus (the player leaves it): Unity sends OnApplicationFocus(false).</summary>
    public static void LoseFocus()
    {
        DeskService.instance.SendMessage("OnApplicationFocus", false);
    }

    public static T Saved<T>(string key)
    {
        // Reads from the file at GetFillPath with the same ES3 settings the game uses to write it.
        return ES3.Load<T>(key, DataService.instance.GetFillPath(), DataService.instance.GetES3Settings());
    }

    /// <summary>Picks up the first prop in sight in the open level; returns its index.</summary>
    public static int PickFirstProp()
    {
        PropButtonService[] props = TestGame.Level().propButtonServices;
        // FindIndex returns -1 when no visible prop is left, and the indexing below then throws.
        int i = System.Array.FindIndex(props, p => p.button.gameObject.activeInHierarchy && !p.isPickUp);
        TestGame.Click(props[i].button);
        Assert.True(props[i].isPickUp);
        return i;
    }

    /// <summary>A painting ending as its prefab holds it: child 0 holds the painting's button and the mask.</summary>
    public static GameObject Painting(Transform parent, out HuaService hua)
    {
        hua = Host.Build<HuaService>("hua", parent);
        GameObject main = new GameObject("main"), button = new GameObject("painting");
        main.transform.SetParent(hua.transform, false);
        button.transform.SetParent(main.transform, false);
        new GameObject("zhezhao").transform.SetParent(main.transform, false);
        // The painting's button is wired to HuaService's Click_BT, under the hua / main / painting
        // path that HuaService reads, next to the mask.
        GameWorld.Wire(button, hua, "Click_BT");
        return button;
    }
}
