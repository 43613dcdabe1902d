/*
 * Sets MainData fields directly and calls DeskService (setNextView, setPassToChosePass, and
 * setBeginPassID through reflection), then clicks or runs the engine to see the resulting view.
 * Bare replaces level resources with loader functions that build bare prefabs on demand. EnterBare
 * combines boot, menu, registration and a MainToPass change. Rooms holds one row per emotion for
 * the map tests.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the program's features rest on: DeskService's view changes and playthrough branches, the
// level map's room keys, CheckApp's version check and the demo limit. Levels here are bare
// PassManageService prefabs under the real level numbers, so DeskService's rules are seen apart from
// each level's own puzzles.
[Collection("engine")]
public class ProgramRulesTests
{
    /// <summary>
    /// Row = emotion. Column 0 is the chosePassModels index of that emotion's first room (1, 1 and
    /// 2). In row 0, column 1 (7) is the room the map test sees unlocked after the first room.
    /// </summary>
    static readonly int[,] Rooms = { { 1, 7, 4, 8 }, { 1, 5, 1, 8 }, { 2, 5, 1, 8 } };

    /// <summary>Bare levels under the given numbers, in place of the level prefabs.</summary>
    static void Bare(params int[] levels)
    {
        // Each level number gets a loader that runs when "PassPrefab/pass" + n is loaded. The
        // loader sets the level number and hides and clears _zc before returning the object.
        foreach (int n in levels)
            Host.RegisterResource("PassPrefab/pass" + n, () =>
            {
                PassManageService bare = Host.Prefab<PassManageService>("pass" + n);
                bare.level = n;
                bare._zc.gameObject.SetActive(false);
                bare._zc = null;
                return bare.gameObject;
            });
    }

    /// <summary>Boots to the menu with bare levels and opens the first as continue does.</summary>
    static PassManageService EnterBare(bool localTest, params int[] levels)
    {
        TestGame.Boot(localTest: localTest);
        TestGame.ToMenu();
        // The bare loaders are registered before setNextView, so the MainToPass change loads the
        // bare prefab for levels[0]. An empty levels array throws here.
        Bare(levels);
        DeskService.instance.mainData.curLeave = levels[0];
        DeskService.instance.setNextView(ChangeViewType.MainToPass);
        Host.Run(1);
        return TestGame.Level();
    }

    [Fact]
    public void ContinueInTheSecondRun_WithoutLevel9Done_ShowsTheDonationPanel_WhoseEnterOpensLevel9()
    {
        TestGame.Boot();
        MainViewService menu = TestGame.ToMenu();
        Bare(9);
        // Second run with level 9 not finished: continue shows the dashang panel and stays on the
        // menu, and its enter button opens level 9.
        DeskService.instance.mainData.oneWeekOver = true;
        TestGame.Click(menu.state1.transform);
        Assert.True(menu.dashang.activeSelf && !menu.state1.activeSelf && !SceneService.instance.getTopService().mainObj.activeSelf);
        Assert.Equal(ViewType.MainView, DeskService.instance.desk.curViewType);

        TestGame.Click(menu.dashang.transform.Find("enter"));
        Assert.Equal(ViewType.PassView, DeskService.instance.desk.curViewType);
        Assert.True(TestGame.Level().level == 9 && !menu.mainObj.activeSelf);
    }

    [Fact]
    public void SetBeginPassID_NewSaveStartsAt1_AFinishedFirstRunLevelMovesOn_UpToLevel9()
    {
        TestGame.Boot();
        TestGame.ToMenu();
        MainData data = DeskService.instance.mainData;
        // GetMethod returns null if the private method is renamed, and Invoke then throws.
        MethodInfo begin = typeof(DeskService).GetMethod("setBeginPassID", BindingFlags.NonPublic | BindingFlags.Instance);
        // Sets curLeave, and the state of that level when it is above 0, then returns curLeave as
        // setBeginPassID left it.
        int From(int level, bool finished)
        {
            data.curLeave = level;
            if (level > 0) data.passStateDic[level] = finished ? 2 : PassStateDictoryTable.unLock;
            begin.Invoke(DeskService.instance, null);
            return data.curLeave;
        }
        // Traced cases: 0 moves to 1; 4 unfinished stays 4; 8 finished moves to 9; 9 finished
        // stays at 9.
        Assert.Equal(1, From(0, false));
        Assert.Equal(4, From(4, false));
        Assert.Equal(9, From(8, true));
        Assert.Equal(9, From(9, true));
    }

    [Fact]
    public void GameOver_SecondRun_Level9EndingOpensTheMap_RoomEntered_ItsPaintingLeadsBackWithTheNextRoomUnlocked()
    {
        EnterBare(false, 9, 10);
        MainData data = DeskService.instance.mainData;
        data.oneWeekOver = true;
        data.passStateDic[9] = 2;
        // With oneWeekOver set and level 9 at state 2, the game-over path opens the map instead of
        // the next level, with room model 1 offered and introduction 0 shown.
        DeskService.instance.setPassToChosePass(0);
        Host.Run(1);
        ChosePassService map = SceneService.instance.getChosePassService();
        Assert.Equal(ViewType.ChosePassView, DeskService.instance.desk.curViewType);
        Assert.True(map.mainObj.activeSelf && map.introductionObj.activeSelf && map.chosePassModels[1].btn_unLockObj.activeSelf);
        Assert.Equal("room introduction 0", map.introductionLabel.text);

        TestGame.Click(map.introductionObj.transform.Find("enter"));
        PassManageService level = TestGame.Level();
        Assert.True(level.level == 10 && !map.mainObj.activeSelf);
        GameObject painting = Play.Painting(level.mainObj.transform, out HuaService hua);
        // OpenShow(600) slides mainPanel to x 600 over the next 4 seconds and enables the
        // painting's button.
        hua.OpenShow(600);
        Host.Run(4);
        Assert.True(level.mainPanel.transform.localPosition.x == 600 && painting.GetComponent<UIButton>().enabled);
        TestGame.Click(painting.transform, 4);
        Assert.Equal(ViewType.ChosePassView, DeskService.instance.desk.curViewType);
        Assert.True(level == null && map.mainObj.activeSelf && map.chosePassModels[1].btn_finishObj.activeSelf);
        // The map then shows model 1 finished, and 6 seconds later unlocks model 7 (Rooms[0, 1]),
        // shows the first flower and moves to introduction 1.
        Host.Run(6);
        Assert.True(map.chosePassModels[7].btn_unLockObj.activeSelf && map.heiHua[0].gameObject.activeSelf);
        Assert.Equal("room introduction 1", map.introductionLabel.text);
    }

    [Fact]
    public void GameOver_LocalTestBuild_GoesStraightToTheNextLevelNumber_WithoutTheMap()
    {
        // In a local-test build, game over on level 10 loads level 11 directly and sets curLeave
        // to 11, without the map.
        EnterBare(true, 10, 11);
        TestGame.SecondRun(DeskService.instance.mainData, 0);
        TestGame.Level().gameOver();
        Host.Run(2);
        Assert.True(TestGame.Level().level == 11 && TestGame.Level().mainObj.activeInHierarchy);
        Assert.Equal(ViewType.PassView, DeskService.instance.desk.curViewType);
        Assert.Equal(11, DeskService.instance.mainData.curLeave);
    }

    [Fact]
    public void LevelSelect_RoomKeys_EachEmotionOpensItsFirstRoom_OnlyLeadingFinishedKeysCount()
    {
        TestGame.Boot();
        MainViewService menu = TestGame.ToMenu();
        MainData data = DeskService.instance.mainData;
        ChosePassService map = SceneService.instance.getChosePassService();
        for (int emotion = 0; emotion < 3; emotion++)
        {
            TestGame.SecondRun(data, emotion);
            TestGame.Click(menu.state1.transform);
            Assert.True(map.chosePassModels[Rooms[emotion, 0]].btn_unLockObj.activeSelf);
            // The first introduction of emotion e is number e * 3, giving 0, 3 and 6.
            Assert.Equal("room introduction " + emotion * 3, map.introductionLabel.text);
            Play.Back();
        }
        // key 11 done but not key 10: nothing counts, the first room is offered again and entered
        data.emotionID = 0;
        data.passStateDic[11] = 2;
        TestGame.Click(menu.state1.transform);
        Assert.True(map.chosePassModels[1].btn_unLockObj.activeSelf && !map.heiHua[0].gameObject.activeSelf);
        Assert.Equal("room introduction 0", map.introductionLabel.text);
        // Entering the offered room sets curLeave to 10, the first room's key.
        Host.Click(map.introductionObj.transform.Find("enter").gameObject);
        Assert.Equal(10, data.curLeave);
    }

    [Fact]
    public void VersionCheck_NewerOnlineVersion_NoNetwork_OrNoVersionInfo_BlocksWithItsMessage()
    {
        CheckApp app = null;
        // Boots with the given online version and runs the setup before the first frame. It then
        // presses begin and checks that the game scene stays unloaded, returning the check panel's
        // message. `app` keeps the last boot's CheckApp for the checks after each call.
        string Blocked(string online, Action setup)
        {
            TestGame.Boot(online);
            app = GameWorld.checkService.checkApp;
            setup?.Invoke();
            Host.Step();
            Assert.True(Host.RunUntil(() => GameWorld.checkService.dryadDiObj.activeSelf, 60));
            Host.Click(GameWorld.beginButton);
            Host.Run(5);
            Assert.True(DeskService.instance == null && app.mainObj.activeSelf, "the game scene stays unloaded");
            return app.tishiLabel.text;
        }
        // Each case uses its own online version or server answer. The release-type case shows an
        // update button that calls updateApplication. With no network, no request is made.
        Assert.Equal("新版本体验已结束", Blocked("1.0.2", null));
        Assert.False(app.updateBtObj.activeSelf);
        Assert.Equal("船新版本，请更新", Blocked("1.1.0", () => app.type = CheckApp.VersionType.Release));
        Host.Click(app.updateBtObj);
        Assert.Contains(AndroidJavaObject.CallLog, call => call.Contains("updateApplication"));
        Assert.Equal("无网络，请开启网络后重新启动游戏。", Blocked("1.0.1", () => Application.internetReachability = NetworkReachability.NotReachable));
        Assert.Equal(0, TestGame.Server.Requests);
        Assert.Equal("未获取到更新信息", Blocked("1.0.1", () => TestGame.Server.Json = ""));
        Assert.Equal("未获取到版本信息", Blocked("1.0.1", () => TestGame.Server.Json = "{\"debug\":{}}"));
    }

    [Fact]
    public void DemoLimit_ContinuePastTheLastTrialLevel_OrFinishingIt_ShowsTheTrialPanelOnTheMenu()
    {
        TestGame.Boot();
        // The demo flag is set on the config prefab before the menu loads. Continuing at level 6
        // then shows the trial panel over the menu, and the view stays MainView.
        GameWorld.checkService.gameConfigPre.GetComponent<GameConfig>().isTaptapTest = true;
        MainViewService menu = TestGame.ToMenu();
        DeskService.instance.mainData.curLeave = 6;
        TestGame.Click(menu.state1.transform);
        TishiAfterService trial = SceneService.instance.getTishiAfterService();
        Assert.True(trial.mainObj.activeSelf && menu.mainObj.activeSelf);
        Assert.Equal("试玩版只开放到第5关,更多关卡敬请期待正式版!", trial.contentLabel.text);
        Assert.Equal(ViewType.MainView, DeskService.instance.desk.curViewType);
        TestGame.Click(trial.sureBT);
        Assert.False(trial.mainObj.activeSelf);

        EnterBare(false, 5, 6);
        // The second case sets the flag on the live GameConfig. Finishing level 5 and pressing
        // next returns to the menu with the trial panel showing, the level closed and curLeave at
        // 6.
        GameConfig.instance.isTaptapTest = true;
        TestGame.Level().gameOver();
        Host.Run(3);
        TestGame.Click(SceneService.instance.getPassCommonService().nextBT, 2);
        Assert.Equal(ViewType.MainView, DeskService.instance.desk.curViewType);
        Assert.True(SceneService.instance.getTishiAfterService().mainObj.activeSelf && SceneService.instance.getMainViewService().mainObj.activeSelf);
        Assert.True(TestGame.Level() == null && DeskService.instance.mainData.curLeave == 6);
    }
}
