using System;
using System.IO;
using System.Linq;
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
        Tap(c, seconds);
    }

    /// <summary>Back to the menu from the open level (it saves), within the given seconds.</summary>
    public static void LeaveToMenu(float seconds = 10)
    {
        DeskService.instance.setPassToMainView();
        Assert.True(Host.RunUntil(MenuShown, seconds), "back at the menu");
    }

    /// <summary>Back to the menu and into the same level again, as the player does after leaving it half-way; returns the new level.</summary>
    public static T Reenter<T>(T pass, float seconds = 10) where T : PassManageService
    {
        LeaveToMenu(seconds);
        DeskService.instance.setNextView(ChangeViewType.MainToPass);
        Assert.True(Host.RunUntil(() => Level() is T p && p != pass && p.mainObj.activeInHierarchy, seconds), "level reopened");
        return (T)Level();
    }

    /// <summary>Opens level n as EnterLevel does, then taps through its opening story.</summary>
    public static T EnterPastStory<T>(int n, string save = null) where T : PassManageService
    {
        T pass = EnterLevel<T>(n, save);
        Tap(SceneService.instance.getPassCommonService().juqingBT.gameObject);
        return pass;
    }

    /// <summary>The save of a player in the second run, past level 9's ending for the given emotion.</summary>
    public static void SecondRun(MainData data, int emotion)
    {
        data.oneWeekOver = true;
        data.passStateDic[9] = 2;
        data.emotionID = emotion;
    }

    public static void NoErrors()
    {
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    // ---- the player's moves ----

    /// <summary>Taps an object as the player's finger does, then lets the tweens run.</summary>
    public static void Tap(GameObject go, float seconds = 1)
    {
        Host.Click(go);
        Host.Run(seconds);
    }

    public static void Tap(Component c, float seconds = 1)
    {
        Tap(c.gameObject, seconds);
    }

    /// <summary>Taps the child of parent with the given name (or path).</summary>
    public static void Tap(GameObject parent, string child, float seconds = 1)
    {
        Tap(parent.transform.Find(child).gameObject, seconds);
    }

    /// <summary>Like Tap, but first checks that the object is on screen.</summary>
    public static void TapShown(GameObject go, float seconds = 1)
    {
        Assert.True(go.activeInHierarchy, go.name + " is not on screen");
        Tap(go, seconds);
    }

    /// <summary>Goes to a place of the level: taps the button of that name on its main view.</summary>
    public static void Place(PassManageService pass, string name, float seconds = 1)
    {
        Tap(pass.mainObj, name, seconds);
    }

    /// <summary>Turns a wheel of a roller lock one place at a time (a short drag up).</summary>
    public static void Turn(RollerLockService wheel, int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            Host.Drag(wheel.scrollViewPanel_suo.gameObject, new Vector2(0, 50));
            Host.Run(0.2f);
        }
    }

    public static string Note()
    {
        return GuidanceNotesService.instance.contentLabel.text;
    }

    // ---- items: picked up, chosen in the inventory bar, used ----

    public static PropButtonService Prop(PassManageService pass, int id)
    {
        return pass.propButtonServices.First(p => p.propId == id);
    }

    /// <summary>Picks up a prop by tapping its button.</summary>
    public static void Pick(PropButtonService prop)
    {
        Tap(prop.button.gameObject);
    }

    /// <summary>Picks up the props with these ids, in turn.</summary>
    public static void Pick(PropButtonService[] props, params int[] ids)
    {
        foreach (int id in ids) Pick(props.First(p => p.propId == id));
    }

    /// <summary>Picks up the level's own props with these ids, in turn.</summary>
    public static void Pick(PassManageService pass, params int[] ids)
    {
        Pick(pass.propButtonServices, ids);
    }

    /// <summary>Gives the items as a pick-up in the level does.</summary>
    public static void Give(PassManageService pass, params int[] ids)
    {
        foreach (int id in ids) pass.pickupProp(id, true);
    }

    /// <summary>The ids of the items held, sorted (or in the order they were taken).</summary>
    public static int[] Held(bool sorted = true)
    {
        var ids = InventoryManager.instance.inventoryItemList.Select(i => i.Inventory.Id);
        return sorted ? ids.OrderBy(i => i).ToArray() : ids.ToArray();
    }

    public static bool Holds(int id)
    {
        return InventoryManager.instance.inventoryItemList.Any(i => i.Inventory.Id == id);
    }

    /// <summary>The slot of the inventory bar that holds item id.</summary>
    public static InventoryItemUI Slot(int id)
    {
        return InventoyUIManager.instance.itemUIs.First(s => s.item != null && s.item.Inventory.Id == id);
    }

    /// <summary>Chooses item id as the player does, by tapping its slot in the inventory bar, and checks it is chosen.</summary>
    public static void Choose(int id)
    {
        Host.Click(Slot(id).gameObject);
        Assert.Equal(id, InventoryManager.instance.curChooseItem.Inventory.Id);
    }

    /// <summary>Like Choose, but a slot that shows its item chosen already is not tapped again; check false leaves out the check.</summary>
    public static void ChooseUnlessChosen(int id, bool check = true)
    {
        InventoryItemUI slot = Slot(id);
        if (!slot.isChoose) Host.Click(slot.gameObject);
        if (check) Assert.Equal(id, InventoryManager.instance.curChooseItem.Inventory.Id);
    }

    /// <summary>Taps item id's slot, then waits 0.1 s, only if it is not the chosen item already; checks nothing.</summary>
    public static void ChooseUnlessCurrent(int id)
    {
        if (InventoryManager.instance.curChooseItem?.Inventory.Id != id)
            Click(Slot(id), 0.1f);
    }

    /// <summary>Chooses item id (Choose), then taps the target it is used on.</summary>
    public static void Use(int id, GameObject target, float seconds = 1)
    {
        Choose(id);
        Tap(target, seconds);
    }

    public static void Use(int id, Component target, float seconds = 1)
    {
        Use(id, target.gameObject, seconds);
    }

    /// <summary>Uses each item on the target in turn; a slot already chosen is not tapped again (ChooseUnlessChosen).</summary>
    public static void Use(Component target, params int[] ids)
    {
        foreach (int id in ids)
        {
            ChooseUnlessChosen(id);
            Tap(target);
        }
    }

    /// <summary>Like Use, but the target is checked to be on screen (TapShown).</summary>
    public static void UseShown(int id, GameObject target, float seconds = 1)
    {
        Choose(id);
        TapShown(target, seconds);
    }

    public static void UseShown(int id, Component target, float seconds = 1)
    {
        UseShown(id, target.gameObject, seconds);
    }

    /// <summary>Uses item id on the target, choosing it only if it is not the chosen item already (ChooseUnlessCurrent).</summary>
    public static void UseKeepingChoice(int id, Component target, float seconds = 1)
    {
        ChooseUnlessCurrent(id);
        Tap(target, seconds);
    }
}
