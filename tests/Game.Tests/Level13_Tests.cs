/*
 * Drives level 13 through short helpers that all read the pass field, so each test enters the
 * level and sets pass before calling any of them. Bubble finds which think bubble is showing and
 * Talk waits for each line and taps it. TakeCandles starts with the opening talk and Gather starts
 * with TakeCandles, so both only work on a freshly entered level. The tests then check the stone,
 * the table's five places, the talks and credits, and what a save folder brings back.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 13 (Pass13Service): the opening talk, the candles lit at the stone, the table of five items,
// the closing talk and the credits that end the run.
[Collection("engine")]
public class Level13_Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this holds only the level the current test
    /// entered.
    /// </summary>
    Pass13Service pass;

    TishiAnimation_Think Bubble()
    {
        // Looks in a fixed order and returns the first bubble whose mainObj is active in the
        // hierarchy, or null when none is, which the tests read as no line showing.
        return new[] { pass.think_Dsy, pass.think_Fr, pass.think_Yh }.FirstOrDefault(t => t.mainObj.activeInHierarchy);
    }

    // taps the bubble showing, count times, each time after waiting for the line
    void Talk(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Assert.True(Host.RunUntil(() => Bubble() != null, 5), "a line is showing");
            // Bubble is asked again for the tap because the wait may be what brought the line up.
            Tap(Bubble().DuihuaSprite.gameObject);
        }
    }

    void TakeCandles()
    {
        // Three taps end the opening talk; the talk test shows that two leave the table hidden.
        Talk(3);
        Assert.True(Host.RunUntil(() => pass.desk.activeInHierarchy, 5), "the table after the talk");
        Place(pass, "zhulin");
        Pick(pass, 1300);
        // Both candles come from zhulin, and once both are taken it no longer opens.
        Pick(pass, 1301);
        Tap(pass.zlService.returnObj);
    }

    // the talk, then every prop of the level gathered and both candles lit
    void Gather()
    {
        TakeCandles();
        Place(pass, "guoshu");
        Tap(pass.gsService.bT, 2);
        Tap(pass.gsService.returnObj);
        Place(pass, "taoshu");
        Pick(pass, 1303);
        Tap(pass.tsService.returnObj);
        Pick(pass, 1304);
        Place(pass, "shitou");
        // The stone turns 1300 into 1305 and 1301 into 1306, so after Gather all five items of the
        // table are held.
        UseKeepingChoice(1300, pass.stService.useLazhu);
        UseKeepingChoice(1301, pass.stService.useLazhu);
        Tap(pass.stService.returnObj);
        foreach (int id in new[] { 1302, 1303, 1304, 1305, 1306 })
            Assert.True(Holds(id), "holds " + id);
    }

    // the table's places in useService: left lamp, right lamp, 1302, 1303, 1304
    static readonly int[] table = { 1305, 1306, 1302, 1303, 1304 };

    [Fact]
    public void Plays_from_the_talk_to_the_end_of_the_run()
    {
        pass = TestGame.EnterLevel<Pass13Service>(13);
        Gather();
        Tap(pass.desk);
        for (int i = 0; i < 5; i++)
            UseKeepingChoice(table[i], pass.useService[i]);
        Tap(pass.szService.returnObj);
        Talk(2);
        Assert.True(Host.RunUntil(() => pass.ending.mainObj.activeSelf, 5), "the credits");

        Host.Click(pass.ending.QNBtn.gameObject);
        // The level is marked 2 right after the credits button; the new save made on the way to
        // the menu sets it back to locking.
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[13]);
        Assert.True(Host.RunUntil(TestGame.MenuShown, 5), "back to the menu");
        // the run is over: a new save, marked as past the first run
        Assert.Equal(0, DeskService.instance.mainData.curLeave);
        Assert.Equal(PassStateDictoryTable.locking, DeskService.instance.mainData.passStateDic[13]);
        Assert.Equal(1, PlayerPrefs.GetInt("finish"));
        Assert.True(DeskService.instance.mainData.oneWeekOver);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_table_shows_after_the_opening_talk_and_the_npcs_replay_it()
    {
        pass = TestGame.EnterLevel<Pass13Service>(13);
        Talk(2);
        Assert.False(pass.desk.activeInHierarchy);
        Talk(1);
        Assert.True(Host.RunUntil(() => pass.desk.activeInHierarchy, 5));
        Assert.True(pass.data.duihuaOver);
        Assert.Null(Bubble());

        // The first talk button replays the opening from its first line, and three taps take it to
        // its end with no bubble left and the table still shown.
        Tap(pass.duihuaBT[0], 2);
        Assert.Equal("line 0", Bubble().label.text);
        Talk(3);
        Assert.Null(Bubble());
        Assert.True(pass.desk.activeInHierarchy);
    }

    [Fact]
    public void The_stone_lights_a_candle_and_refuses_other_items()
    {
        pass = TestGame.EnterLevel<Pass13Service>(13);
        TakeCandles();
        Place(pass, "zhulin");
        Assert.False(pass.zlService.mainObj.activeSelf);
        Place(pass, "guoshu");
        Tap(pass.gsService.bT, 2);
        Tap(pass.gsService.returnObj);
        Place(pass, "shitou");

        // An item other than a candle is refused: 1302 stays held and no lit candle appears.
        UseKeepingChoice(1302, pass.stService.useLazhu);
        Assert.True(Holds(1302));
        Assert.False(Holds(1305) || Holds(1306));

        // The candles may be lit in either order, and each is used up as its lit form appears.
        UseKeepingChoice(1301, pass.stService.useLazhu);
        Assert.True(Holds(1306));
        Assert.False(Holds(1301) || Holds(1305));
        UseKeepingChoice(1300, pass.stService.useLazhu);
        Assert.True(Holds(1305));
        // useLazhu hides once both candles are lit.
        Assert.False(pass.stService.useLazhu.gameObject.activeSelf);
    }

    [Fact]
    public void The_table_takes_each_item_at_its_place_and_ends_once_all_five_sit()
    {
        pass = TestGame.EnterLevel<Pass13Service>(13);
        Gather();
        Tap(pass.desk);
        // Right items at wrong places are refused: place 0 wants 1305 and place 3 wants 1303, so
        // both stay held and neither flag is set.
        UseKeepingChoice(1306, pass.useService[0]);
        UseKeepingChoice(1302, pass.useService[3]);
        Assert.False(pass.data.useLZL || pass.data.use1303);
        Assert.True(Holds(1306) && Holds(1302));

        for (int i = 0; i < 4; i++)
            UseKeepingChoice(table[i], pass.useService[i]);
        Assert.False(pass.szService.useL.activeSelf);
        Assert.True(pass.szService.lzL.activeSelf);
        Tap(pass.szService.returnObj);
        // Four of five is not enough: leaving the table keeps the level open, with each placed
        // item drawn and 1304's drawing hidden.
        Assert.False(pass.data.isGameOver);
        Assert.False(pass.over.activeSelf);
        Assert.True(pass.tuL.activeSelf && pass.tuR.activeSelf && pass.tu1303.activeSelf);
        Assert.False(pass.tu1304.activeSelf);

        Tap(pass.desk);
        UseKeepingChoice(1304, pass.useService[4]);
        Tap(pass.szService.returnObj);
        Assert.True(pass.data.isGameOver);
        Assert.True(pass.over.activeSelf);
        Assert.True(Host.RunUntil(() => Bubble() != null, 5));
        Assert.Equal("line 3", Bubble().label.text);
    }

    [Fact]
    public void A_level_left_half_way_reopens_as_it_was_saved()
    {
        string save = TestGame.NewSaveFolder();
        pass = TestGame.EnterLevel<Pass13Service>(13, save);
        TakeCandles();
        Place(pass, "shitou");
        UseKeepingChoice(1300, pass.stService.useLazhu);
        Tap(pass.stService.returnObj);
        Tap(pass.desk);
        UseKeepingChoice(1305, pass.useService[0]);
        Tap(pass.szService.returnObj);
        LeaveToMenu(5);

        pass = TestGame.EnterLevel<Pass13Service>(13, save);
        Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
        Assert.True(pass.desk.activeInHierarchy);
        // No bubble, as the opening talk was saved as over and is not played again.
        Assert.Null(Bubble());
        Assert.True(pass.tuL.activeSelf);
        Assert.False(pass.tuR.activeSelf);
        // Only 1300 was lit and placed at the left, so 1301 is still held unlit and the right lamp
        // stays hidden.
        Assert.True(Holds(1301));
        Assert.False(Holds(1300) || Holds(1305));
        Place(pass, "zhulin");
        Assert.False(pass.zlService.mainObj.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
