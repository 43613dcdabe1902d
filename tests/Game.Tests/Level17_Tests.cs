/*
 * Plays level 17 through the TestGame helpers. Grove picks the two grove items, Cut opens the bush
 * and cuts one flower, PetalGame waits for the petal game to close by itself, and Lay uses items
 * on the five places. The full-play fact goes on to the closing talk and the credits, then checks
 * that the run was reset. The other facts check the choice of flower, which item each place
 * accepts, and reopening from a save folder.
 */
using UnityEngine;
using Xunit;
using static TestGame;

// Level 17 (Pass17Service): a flower cut from the bush, the second miss's petal game that gives 1702,
// the items of the scene and the bamboo grove, the five places they are laid in, the closing talk and
// the credits that end the run.
[Collection("engine")]
public class Level17_Tests
{
    Pass17Service pass;

    /// <summary>
    /// Taps the first child of returnObj rather than returnObj itself.
    /// </summary>
    static void Close(ViewWindowService w)
    {
        Tap(w.returnObj.transform.GetChild(0).gameObject);
    }

    void Grove()
    {
        Place(pass, "zhuling");
        Pick(pass, 1703);
        Pick(pass, 1704);
        Close(pass.zlService);
    }

    void Cut(GameObject flower)
    {
        Tap(pass.huaBT);
        Assert.True(pass.huaService.mainObj.activeSelf, "the bush");
        // Waits 2 s after the cut before the bush is closed.
        Tap(flower, 2);
        Close(pass.huaService);
    }

    // the second miss plays her petal game and closes it herself
    void PetalGame()
    {
        Tap(pass.exjBT);
        Assert.True(pass.sihuaService.mainObj.activeSelf, "the petal game");
        // Waits up to 20 s for the game to close by itself, then 1 s more.
        Assert.True(Host.RunUntil(() => !pass.sihuaService.mainObj.activeSelf, 20), "the petal game ends");
        Host.Run(1);
    }

    void Lay(params int[] ids)
    {
        foreach (int id in ids)
            UseKeepingChoice(id, pass.useService[id - 1700]);
    }

    [Fact]
    public void Plays_from_the_flower_to_the_end_of_the_run()
    {
        pass = TestGame.EnterLevel<Pass17Service>(17);
        Pick(pass, 1700);
        Grove();
        Cut(pass.huaService.useL);
        PetalGame();
        Lay(1700, 1701, 1702, 1703, 1704);
        Assert.True(pass.data.isGameOver);

        TishiAnimation_Think exj = pass.think_exj;
        for (int i = 0; i < 3; i++)
        {
            // Each line must show together with duihuaBT[0] before it is tapped to go on to the
            // next one.
            Assert.True(Host.RunUntil(() => exj.mainObj.activeInHierarchy && pass.duihuaBT[0].activeSelf, 8), "line " + i);
            Assert.Equal("line " + i, exj.label.text);
            Tap(pass.duihuaBT[0]);
        }
        Assert.True(Host.RunUntil(() => pass.ending.mainObj.activeSelf, 5), "the credits");
        Assert.Empty(Host.Errors);

        Host.Click(pass.ending.QNBtn.gameObject);
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[17]);
        Assert.True(Host.RunUntil(TestGame.MenuShown, 5), "back to the menu");
        // the run is over: a new save, marked as past the first run
        Assert.Equal(0, DeskService.instance.mainData.curLeave);
        Assert.Equal(PassStateDictoryTable.locking, DeskService.instance.mainData.passStateDic[17]);
        Assert.Equal(1, PlayerPrefs.GetInt("finish"));
        Assert.True(DeskService.instance.mainData.oneWeekOver);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void One_flower_is_cut_and_the_second_miss_plays_only_after_it()
    {
        pass = TestGame.EnterLevel<Pass17Service>(17);
        Assert.False(pass.exjBT.activeSelf);
        // Cutting the right flower gives 1701 and hides huaBT. Calling Enter_hua directly
        // afterwards still leaves the bush closed.
        Cut(pass.huaService.useR);
        Assert.True(pass.data.huaR && !pass.data.huaL);
        Assert.True(Holds(1701));
        Assert.False(pass.huaBT.activeSelf);
        pass.Enter_hua();
        Host.Run(1);
        Assert.False(pass.huaService.mainObj.activeSelf);

        // the right flower cut, she pulls the petals of the left one
        Tap(pass.exjBT);
        // With the right flower cut, the petal game shows only the left flower.
        Assert.True(pass.sihuaService.huaL.gameObject.activeSelf);
        Assert.False(pass.sihuaService.huaR.gameObject.activeSelf);
        Assert.True(Host.RunUntil(() => !pass.sihuaService.mainObj.activeSelf, 20));
        Assert.True(Holds(1702));
        Assert.True(pass.data.isExjDonghua);
        Assert.False(pass.exjBT.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Each_place_takes_only_its_item_and_the_fifth_ends_the_level()
    {
        pass = TestGame.EnterLevel<Pass17Service>(17);
        Pick(pass, 1700);
        Grove();
        // 1703 used on useService[0] is refused: it is still held and tu1700 stays hidden.
        UseKeepingChoice(1703, pass.useService[0]);
        Assert.True(Holds(1703));
        Assert.False(pass.tu1700.activeSelf);
        Lay(1700, 1703, 1704);
        Assert.False(Holds(1700) || Holds(1703) || Holds(1704));
        Assert.True(pass.tu1700.activeSelf && pass.tu1703.activeSelf && pass.tu1704.activeSelf);
        Assert.False(pass.tu1701.activeSelf);

        Cut(pass.huaService.useL);
        PetalGame();
        // Four items laid do not end the level. The fifth, 1702, sets isGameOver and shows the
        // over object.
        Lay(1701);
        Assert.False(pass.data.isGameOver);
        Assert.False(pass.over.activeSelf);
        Lay(1702);
        Assert.True(pass.data.isGameOver);
        Assert.True(pass.over.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_level_left_half_way_reopens_as_it_was_saved()
    {
        string save = TestGame.NewSaveFolder();
        pass = TestGame.EnterLevel<Pass17Service>(17, save);
        Pick(pass, 1700);
        Cut(pass.huaService.useL);
        Lay(1700);
        LeaveToMenu(5);

        pass = TestGame.EnterLevel<Pass17Service>(17, save);
        // After reopening, the pass view is closed, the left flower stays cut, and the petal game
        // can still be played.
        Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
        Assert.True(pass.data.huaL);
        Assert.False(pass.huaBT.activeSelf);
        Assert.True(pass.exjBT.activeSelf);
        Assert.True(pass.tu1700.activeSelf);
        Assert.False(Prop(pass, 1700).mainObj.activeSelf);
        Assert.True(Holds(1701));
        Assert.False(Holds(1700));
        PetalGame();
        Assert.True(Holds(1702));
        Assert.Empty(Host.Errors);
    }
}
