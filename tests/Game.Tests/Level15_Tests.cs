/*
 * Drives level 15 through helpers that follow the play order and read the shared pass field:
 * GiveFan opens the tap game, TapGame solves it, TakeHerbs and Brew fill the furnace, and ToPins
 * enters the level itself and plays up to the first pin board. The boards array holds the pins
 * each board needs raised, and PinBoard taps exactly those. Close taps a view's return child
 * rather than the view's returnObj. The tests check the tap count, the cabinet's drawers, the
 * recipe, the pin boards and a reload from a save folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 15 (Pass15Service): the fan from the drawer for the feverish master, the tap game, the four
// herbs of the recipe brewed in the furnace, the medicine, the talk, the master's thoughts with the
// pin game of three boards, and the painting.
[Collection("engine")]
public class Level15_Tests
{
    Pass15Service pass;

    // the raised pins of each board (Pass15game's answer, shown on the hint pages)
    static readonly int[][] boards =
    {
        new[] { 1, 3, 5, 6, 11 },
        new[] { 0, 3, 4, 5, 7, 10 },
        new[] { 0, 2, 3, 4, 6, 9, 11 },
    };

    /// <summary>
    /// Taps the first child of returnObj; the seconds go on to Tap and are 1.5 unless given.
    /// </summary>
    static void Close(ViewWindowService w, float seconds = 1.5f)
    {
        Tap(w.returnObj.transform.GetChild(0).gameObject, seconds);
    }

    // the fan from the drawer, the master takes it, the spell opens the tap game
    void GiveFan()
    {
        // The drawer is opened by its close object, gives the fan 1500 and is closed before the
        // master takes the fan at useService[0].
        Place(pass, "chouti");
        Tap(pass.choutiService.close);
        Pick(pass.propButtonServices[0]);
        Close(pass.choutiService);
        UseKeepingChoice(1500, pass.useService[0]);
        GameObject spell = pass.shifa.transform.GetChild(0).gameObject;
        Assert.True(Host.RunUntil(() => spell.activeInHierarchy && spell.GetComponent<UIButton>().isEnabled, 5), "the spell button");
        Tap(spell, 3);
        Assert.True(pass.feiService.mainObj.activeSelf, "the tap game");
    }

    // taps the place that pops up, four times
    void TapGame()
    {
        for (int i = 0; i < 4; i++)
        {
            // Each round waits up to 3 for a place to show, clicks the first one showing and steps
            // once; four clean rounds finish the game, as the tap test counts.
            Assert.True(Host.RunUntil(() => pass.feiService.feiBT.Any(b => b.gameObject.activeInHierarchy), 3), "a place pops up");
            Host.Click(pass.feiService.feiBT.First(b => b.gameObject.activeInHierarchy).gameObject);
            Host.Step();
        }
        Assert.True(Host.RunUntil(() => !pass.feiService.mainObj.activeSelf, 5), "the tap game closes");
    }

    void TakeHerbs(params int[] drawers)
    {
        Place(pass, "yaogui");
        foreach (int d in drawers)
        {
            // Each drawer is opened and its herb picked before the next, since opening one drawer
            // closes the one already open; drawer d's herb is at propBtServices[d].
            Tap(pass.yaoguiService.drawerModels[d].drawer_CloseObj);
            Pick(pass.yaoguiService.propBtServices[d]);
        }
        Close(pass.yaoguiService);
    }

    void Brew(params int[] herbs)
    {
        // yaolu[0] opens the furnace, and the herbs go in in the order given.
        Tap(pass.yaolu[0]);
        foreach (int herb in herbs)
            UseKeepingChoice(herb, pass.yaoluService.use);
        Host.Run(2);
    }

    void PinBoard(int board)
    {
        foreach (int pin in boards[board])
            Tap(pass.gameService.buttons[pin].gameObject, 0.1f);
    }

    // everything before the pins: fan, tap game, brew, medicine, talk, the three thought scenes
    void ToPins()
    {
        // Enters the level itself, so a test starting with ToPins does not.
        pass = TestGame.EnterLevel<Pass15Service>(15);
        GiveFan();
        TapGame();
        // dsyState[2] shows once the tap game is done.
        Assert.True(pass.dsyState[2].activeSelf);
        TakeHerbs(0, 1, 2, 3);
        Brew(1501, 1502, 1503, 1504);
        Assert.True(pass.yaolu[2].activeSelf, "the brew boils");
        // The boiled brew gives 1517 for useService[1], then 1518 for useService[2].
        Pick(pass.propButtonServices[1]);
        UseKeepingChoice(1517, pass.useService[1], 4);
        Pick(pass.propButtonServices[2]);
        UseKeepingChoice(1518, pass.useService[2], 4);

        for (int i = 0; i < 4; i++)
        {
            // The four lines come one per entry of duihuaArr, each tapped once it shows.
            TishiAnimation_Think bubble = pass.duihuaArr[i].think;
            Assert.True(Host.RunUntil(() => bubble.DuihuaSprite.gameObject.activeInHierarchy, 5), "line " + i);
            Tap(bubble.DuihuaSprite.gameObject);
        }
        Assert.True(Host.RunUntil(() => pass.think_dsy.enterSixuObj.activeInHierarchy, 5), "the thought");
        // The thought opens scene1, and each scene's next leads on until scene3's opens the pins.
        Tap(pass.think_dsy.enterSixuObj, 1.5f);
        Tap(pass.scene1Service.mainObj.transform.Find("next").gameObject, 1.5f);
        Tap(pass.scene2Service.mainObj.transform.Find("next").gameObject, 1.5f);
        Tap(pass.scene3Service.mainObj.transform.Find("next").gameObject, 1.5f);
    }

    [Fact]
    public void Plays_from_the_drawer_to_the_painting()
    {
        ToPins();
        for (int board = 0; board < 3; board++)
        {
            // Boards are solved in order, and each board shows only when it is the next.
            Assert.True(pass.gameService.ban[board].activeInHierarchy, "board " + board);
            PinBoard(board);
            Host.Run(3);
        }
        // gameLV counts solved boards and so ends at 3.
        Assert.Equal(3, pass.data.gameLV);
        Assert.False(pass.gameService.mainObj.activeSelf);
        Assert.True(pass.scene3Service.npc[3].activeSelf, "the plague is over");
        // the pins opened again after the last board: a tap on one is harmless
        Tap(pass.scene3Service.mainObj.transform.Find("next").gameObject, 1.5f);
        Tap(pass.gameService.buttons[0].gameObject, 0.1f);
        // The views close from scene3 back to scene1, and after that the level is over.
        Close(pass.gameService);
        Close(pass.scene3Service);
        Close(pass.scene2Service);
        Close(pass.scene1Service);

        Assert.True(pass.data.isGameOver);
        GameObject painting = pass.huaService.transform.GetChild(0).GetChild(0).gameObject;
        Assert.True(Host.RunUntil(() => painting.activeInHierarchy && painting.GetComponent<UIButton>().isEnabled, 15), "the painting");
        Assert.Empty(Host.Errors);

        Tap(painting, 4);
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[15]);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 5), "level select");
    }

    [Fact]
    public void The_tap_game_counts_four_taps_in_a_row()
    {
        pass = TestGame.EnterLevel<Pass15Service>(15);
        Place(pass, "yaogui");
        // The cabinet stays shut until the tap game is solved.
        Assert.False(pass.yaoguiService.mainObj.activeSelf);
        GiveFan();
        GameObject beside = pass.feiService.mainObj.transform.Find("beside").gameObject;
        // three taps, one beside, then four in a row
        for (int i = 0; i < 8; i++)
        {
            Assert.False(pass.data.isFeiJiemi);
            Assert.True(Host.RunUntil(() => pass.feiService.feiBT.Any(b => b.gameObject.activeInHierarchy), 3));
            // Click 3 goes beside the places and restarts the count: clicks 0 to 2 make three,
            // clicks 4 to 7 make four in a row, so isFeiJiemi is false before every one of the
            // eight clicks and true only after the last.
            Host.Click(i == 3 ? beside : pass.feiService.feiBT.First(b => b.gameObject.activeInHierarchy).gameObject);
            Host.Step();
        }
        Assert.True(pass.data.isFeiJiemi);
        Assert.True(Host.RunUntil(() => !pass.feiService.mainObj.activeSelf, 5));
        Place(pass, "yaogui");
        Assert.True(pass.yaoguiService.mainObj.activeSelf);
    }

    [Fact]
    public void The_cabinet_opens_one_drawer_at_a_time_and_gives_four_herbs()
    {
        pass = TestGame.EnterLevel<Pass15Service>(15);
        GiveFan();
        TapGame();
        Place(pass, "yaogui");
        DrawerModel[] drawers = pass.yaoguiService.drawerModels;
        Tap(drawers[5].drawer_CloseObj);
        Tap(drawers[6].drawer_CloseObj);
        // Opening drawer 6 closed drawer 5.
        Assert.False(drawers[5].isOpen);
        Assert.True(drawers[6].isOpen);
        Pick(pass.yaoguiService.propBtServices[6]);
        Pick(pass.yaoguiService.propBtServices[6]);
        // A drawer gives its herb more than once: two picks give two 1507.
        Assert.Equal(2, InventoryManager.instance.inventoryItemList.Count(i => i.Inventory.Id == 1507));
        Assert.False(pass.yaoguiService.zhedang.activeSelf);
        Tap(drawers[0].drawer_CloseObj);
        Pick(pass.yaoguiService.propBtServices[0]);
        Pick(pass.yaoguiService.propBtServices[0]);
        // zhedang shows only at the fourth herb, here two from drawer 6 and two from drawer 0.
        Assert.True(pass.yaoguiService.zhedang.activeSelf);
    }

    [Fact]
    public void The_furnace_brews_only_the_four_herbs_of_the_recipe()
    {
        pass = TestGame.EnterLevel<Pass15Service>(15);
        GiveFan();
        TapGame();
        TakeHerbs(0, 1, 2, 5);
        Brew(1501, 1502, 1503);
        // With three herbs in, the four slots read 0, 1501, 1502, 1503.
        Assert.Equal(new[] { 0, 1501, 1502, 1503 }, pass.data.useYaoList.ToArray());
        UseKeepingChoice(1506, pass.yaoluService.use);
        Host.Run(1);
        // A wrong fourth herb, 1506 from drawer 5, fails the brew: yaolu[1] shows, the slots are
        // zeroed, all four herbs are gone from the inventory, and after a while yaolu[0] is back.
        Assert.False(pass.data.useYaoTrue);
        Assert.True(pass.yaolu[1].activeSelf, "the wrong brew");
        Assert.Equal(new[] { 0, 0, 0, 0 }, pass.data.useYaoList.ToArray());
        Assert.Equal(0, InventoryManager.instance.inventoryItemList.Count);
        Host.Run(4);
        Assert.True(pass.yaolu[0].activeSelf);

        TakeHerbs(3, 2, 1, 0);
        // The recipe holds in any order: drawers opened and herbs put in another order still brew.
        Brew(1504, 1502, 1503, 1501);
        Assert.True(pass.data.useYaoTrue);
        Assert.True(pass.yaolu[2].activeSelf);
        Place(pass, "yaogui");
        // After the right brew the cabinet no longer opens.
        Assert.False(pass.yaoguiService.mainObj.activeSelf);
    }

    [Fact]
    public void The_pins_move_on_only_when_the_board_matches()
    {
        ToPins();
        // the hint pages of the thoughts show the boards
        Tap(pass.scene2Service.mainObj.transform.Find("hint1").gameObject, 1.5f);
        // hint1 in scene2 shows only the second of the four hint buttons.
        Assert.Equal(new[] { false, true, false, false }, pass.tishiService.btObj.Select(b => b.activeSelf));
        Close(pass.tishiService);
        Pass15game game = pass.gameService;
        // Pin 0 tapped twice goes back down but pin 2 stays raised, so board 0's pins plus pin 2
        // do not match and gameLV stays 0.
        Tap(game.buttons[0].gameObject, 0.1f);
        Tap(game.buttons[0].gameObject, 0.1f);
        Tap(game.buttons[2].gameObject, 0.1f);
        PinBoard(0);
        Host.Run(3);
        Assert.Equal(0, pass.data.gameLV);
        Assert.True(game.zhen[2].activeSelf);
        // Lowering pin 2 makes the board match: gameLV becomes 1, board 1 shows and every zhen is
        // lowered.
        Tap(game.buttons[2].gameObject, 3);
        Assert.Equal(1, pass.data.gameLV);
        Assert.True(game.ban[1].activeInHierarchy);
        Assert.All(game.zhen, z => Assert.False(z.activeSelf));
    }

    [Fact]
    public void A_level_left_half_way_reopens_as_it_was_saved()
    {
        string save = TestGame.NewSaveFolder();
        pass = TestGame.EnterLevel<Pass15Service>(15, save);
        GiveFan();
        TapGame();
        TakeHerbs(0, 1, 2, 3);
        // Only 1501 and 1502 go into the furnace before leaving.
        Brew(1501, 1502);
        Close(pass.yaoluService);
        LeaveToMenu(5);

        pass = TestGame.EnterLevel<Pass15Service>(15, save);
        Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
        // The reload keeps the tap game done, the fan given and the spell button hidden, with 1503
        // and 1504 still held.
        Assert.True(pass.dsyState[2].activeSelf);
        Assert.False(pass.shifa.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Holds(1503) && Holds(1504));
        Assert.False(Holds(1501) || Holds(1500));
        Place(pass, "yaogui");
        // Drawer 3, opened last, is open again while drawer 0 is shut.
        Assert.True(pass.yaoguiService.drawerModels[3].isOpen);
        Assert.False(pass.yaoguiService.drawerModels[0].isOpen);
        Close(pass.yaoguiService);
        // The two saved herbs still count: adding the other two completes the brew.
        Brew(1503, 1504);
        Assert.True(pass.data.useYaoTrue);
        Assert.Empty(Host.Errors);
    }
}
