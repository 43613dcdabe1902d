using System;
using System.IO;
using UnityEngine;
using Xunit;

// Every test class that touches the engine's static state joins this collection, so they run one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>
/// Builds the game the way the start program does (start/GameWorld.cs), with a fresh save folder.
/// </summary>
public static class TestGame
{
    public static UpdateServer.VersionServer Server;

    /// <summary>Fresh engine and save folder, the start scene built; the update server serves onlineVersion.</summary>
    public static void Boot(string onlineVersion = "1.0.1", bool localTest = false, string save = null)
    {
        Server?.Stop();
        Server = new UpdateServer.VersionServer();
        Server.Start(GameWorld.VersionJson(onlineVersion));
        GameWorld.Setup(Program.FindData(), save ?? NewSaveFolder());
        GameWorld.BuildStartScene(Server.Url);
        GameWorld.checkService.isTest = localTest;
        GameWorld.checkService.gameConfigPre.GetComponent<GameConfig>().isLocalLevelTest = localTest;
    }

    public static string NewSaveFolder()
    {
        return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>From the start scene through the videos, the begin button and the version check to the main menu.</summary>
    public static MainViewService ToMenu()
    {
        Host.Step();
        Assert.True(Host.RunUntil(() => GameWorld.checkService.dryadDiObj.activeSelf, 60), "start picture");
        Host.Click(GameWorld.beginButton);
        Assert.True(Host.RunUntil(MenuShown, 60), "main menu: " + GameWorld.checkService.checkApp.tishiLabel.text + string.Join("\n", Host.Errors));
        return SceneService.instance.getMainViewService();
    }

    public static bool MenuShown()
    {
        if (DeskService.instance == null) return false;
        MainViewService menu = SceneService.instance.getMainViewService();
        return DeskService.instance.desk.curViewType == ViewType.MainView && menu.mainObj.activeSelf && menu.btLabel.text != "";
    }

    /// <summary>
    /// Boots to the menu, then opens level n as DeskService opens it (curLeave, the fade, enterPass) and
    /// returns its service once it shows.
    /// </summary>
    public static T EnterLevel<T>(int n, string save = null) where T : PassManageService
    {
        Boot(save: save);
        ToMenu();
        DeskService.instance.mainData.curLeave = n;
        DeskService.instance.setNextView(ChangeViewType.MainToPass);
        Assert.True(Host.RunUntil(() => Level() is T pass && pass.level == n && pass.mainObj.activeInHierarchy, 10), "level " + n + " opened");
        Host.Run(1);
        return (T)Level();
    }

    public static PassManageService Level()
    {
        return PassManageService.instance_base;
    }

    /// <summary>Clicks a button or any object with click handlers, then lets the tweens run.</summary>
    public static void Click(Component c, float seconds = 1)
    {
        Host.Click(c.gameObject);
        Host.Run(seconds);
    }
}
