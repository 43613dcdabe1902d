using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 21 (PassTL4_Service_New) — the chase, the talks, the axe and the shovel, the container
// shuffle and the credits that end the run.
[Collection("engine")]
public class Level21_Tests
{
    PassTL4_Service_New pass;

    TishiAnimation_Think Line(int i) { return pass._PassTL4_ChatService._chat1[i]._Think; }

    static void Use(int id, Component target)
    {
        ChooseUnlessChosen(id, check: false);
        Tap(target);
    }

    void Talk(int from, int to)
    {
        for (int i = from; i <= to; i++)
        {
            Assert.True(Host.RunUntil(() => Line(i).mainObj.activeSelf, 5), "line " + i);
            Tap(Line(i).DuihuaSprite);
        }
    }

    // the thief's opening line, the shovel, then the chase through the three places
    void Chase()
    {
        Tap(pass._PassTL4_ChatService._Btn_llr);
        Assert.True(Host.RunUntil(() => pass.data._npcchagestate == 1 && Line(1).mainObj.activeSelf, 10), "the thief runs");
        Pick(pass.propButtonServices, 2101);

        PassTL4_ZhuLinService grove = pass._PassTL4_ZhuLinService;
        Place(pass, "Btn_EnterZL");
        Assert.True(grove._DXJ.activeInHierarchy);
        Tap(grove._DXJ);
        Tap(grove.returnObj);

        PassTL4_TaoshuService tree = pass._PassTL4_TaoshuService;
        Place(pass, "Btn_EnterTS");
        Assert.True(tree._DXJ.activeInHierarchy);
        Tap(tree._DXJ);
        Pick(tree.propButtons, 2100, 2104);
        Tap(tree.returnObj);

        PassTL4_HoushanService hill = pass._PassTL4_HouShanService;
        Place(pass, "Btn_EnterHS");
        Use(2101, hill.propUseButton);
        Host.Run(1);
        Pick(hill.propButtons, 2102);
        Assert.True(hill._DXJ.activeInHierarchy);
        Tap(hill._DXJ);
        Tap(hill.returnObj);
        Assert.Equal(2, pass.data._npcchagestate);
    }

    // the table with the four containers: the hand hides the board and shuffles the three
    void Shuffle()
    {
        PassTL4_ZhuoZiService table = pass._PassTL4_zhuoziService;
        foreach (int id in GameWorld.Pass21Containers) Use(id, table.propUseButton);
        Assert.True(Host.RunUntil(() => pass.data._is_ChangeOver, 30), "shuffled");
        Host.Run(1);
    }

    [Fact]
    public void Level21_PlaysFromTheChaseToTheCredits_ThenTheRunEnds()
    {
        pass = TestGame.EnterLevel<PassTL4_Service_New>(21);
        Chase();
        Talk(2, 5);
        Talk(6, 9);
        Assert.Equal(4, pass.data._npcchagestate);
        NoErrors();

        // the axe on the pillar gives 2105, the finger view 2103
        PassTL4_KanzhuziService pillar = pass._PassTL4_kanzhuziService;
        Place(pass, "Btn_EnterKZZ");
        Use(2100, pillar.propUseButton);
        Assert.True(Host.RunUntil(() => Holds(2105), 5), "the pillar's cup");
        Tap(pillar.returnObj);
        Place(pass, "Btn_EnterFinger");
        Pick(new[] { pass._PassTL4_FingerService.propButton }, 2103);
        Tap(pass._PassTL4_FingerService.returnObj);

        // the table: the four containers, the shuffle, a tap on one of the three, the credits
        Place(pass, "Btn_EnterZZ");
        Shuffle();
        Tap(pass._PassTL4_zhuoziService._list_rongqi[2]);
        Assert.True(Host.RunUntil(() => pass._window.mainObj.activeSelf, 10), "the credits");
        Host.Click(pass._window.QNBtn.gameObject);
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[21]);
        Assert.True(Host.RunUntil(TestGame.MenuShown, 5), "back to the menu");
        // the run is over: a new save, marked as past the first run
        Assert.Equal(0, DeskService.instance.mainData.curLeave);
        Assert.Equal(1, PlayerPrefs.GetInt("finish"));
        Assert.True(DeskService.instance.mainData.oneWeekOver);
        NoErrors();
    }

    [Fact]
    public void Level21_TheThiefIsFoundPlaceByPlace_TheTableWaitsForTheTalk()
    {
        pass = TestGame.EnterLevel<PassTL4_Service_New>(21);
        // before the opening line nobody hides in the grove; the table and the finger view stay shut
        Place(pass, "Btn_EnterZL");
        Assert.False(pass._PassTL4_ZhuLinService._DXJ.activeInHierarchy);
        Tap(pass._PassTL4_ZhuLinService.returnObj);
        Place(pass, "Btn_EnterZZ");
        Place(pass, "Btn_EnterFinger");
        Assert.False(pass._PassTL4_zhuoziService.mainObj.activeSelf || pass._PassTL4_FingerService.mainObj.activeSelf);

        // once she runs: the peach tree is empty until she was seen in the grove
        Tap(pass._PassTL4_ChatService._Btn_llr);
        Assert.True(Host.RunUntil(() => Line(1).mainObj.activeSelf, 10));
        Assert.False(pass._PassTL4_ChatService._Btn_llr.activeSelf);
        Place(pass, "Btn_EnterTS");
        Assert.False(pass._PassTL4_TaoshuService._DXJ.activeInHierarchy);
        Tap(pass._PassTL4_TaoshuService.returnObj);
        Place(pass, "Btn_EnterZL");
        Tap(pass._PassTL4_ZhuLinService._DXJ);
        Tap(pass._PassTL4_ZhuLinService.returnObj);
        Assert.Equal(1, pass.data._dxjHideState);
        Place(pass, "Btn_EnterTS");
        Assert.True(pass._PassTL4_TaoshuService._DXJ.activeInHierarchy);
        Tap(pass._PassTL4_TaoshuService.returnObj);

        // the talk after the chase goes line by line, with a tap on a line or on JFR; then the table opens
        Place(pass, "Btn_EnterTS");
        Tap(pass._PassTL4_TaoshuService._DXJ);
        Tap(pass._PassTL4_TaoshuService.returnObj);
        Place(pass, "Btn_EnterHS");
        Tap(pass._PassTL4_HouShanService._DXJ);
        Tap(pass._PassTL4_HouShanService.returnObj);
        Assert.True(Host.RunUntil(() => Line(2).mainObj.activeSelf, 5));
        Tap(pass._PassTL4_NpcControl._list_npcs[1]);
        Assert.True(Line(3).mainObj.activeSelf);
        Assert.False(Line(2).mainObj.activeSelf);
        Talk(3, 9);
        Place(pass, "Btn_EnterZZ");
        Assert.True(pass._PassTL4_zhuoziService.mainObj.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Level21_TheAxeCutsThePillar_TheShovelDigsTheMound_OtherItemsAreRefused()
    {
        pass = TestGame.EnterLevel<PassTL4_Service_New>(21);
        Give(pass, 2100, 2101);
        PassTL4_KanzhuziService pillar = pass._PassTL4_kanzhuziService;
        Place(pass, "Btn_EnterKZZ");
        Use(2101, pillar.propUseButton);
        Assert.False(pass.data._is_sue_dao || pillar._s2.activeSelf);
        Use(2100, pillar.propUseButton);
        Assert.True(Host.RunUntil(() => Holds(2105), 5));
        Assert.True(pass.data._is_sue_dao && pillar._s2.activeSelf);
        Assert.False(Holds(2100) || pillar.propUseButton.gameObject.activeSelf);
        Tap(pillar.returnObj);

        PassTL4_HoushanService hill = pass._PassTL4_HouShanService;
        Place(pass, "Btn_EnterHS");
        Assert.False(hill._tudui2.activeSelf);
        Use(2105, hill.propUseButton);
        Assert.False(hill._tudui2.activeSelf);
        Use(2101, hill.propUseButton);
        Host.Run(1);
        Assert.True(hill._tudui2.activeSelf && pass.data._is_useitem_2101);
        Pick(hill.propButtons, 2102);
        Assert.True(Holds(2102) && Holds(2105));
        NoErrors();
    }

    [Fact]
    public void Level21_ContainerShuffle_TheBoardMovesWithItsContainer_APickOnlyAfterTheShuffle()
    {
        pass = TestGame.EnterLevel<PassTL4_Service_New>(21);
        PassTL4_ZhuoZiService table = pass._PassTL4_zhuoziService;
        Give(pass, 2100, 2102, 2103, 2104, 2105);
        table.OpenShow(null, false, true); // what the table's place opens once the talk is over
        Host.Run(1);

        // the axe is not a container; three containers are not yet four
        Use(2100, table.propUseButton);
        foreach (int id in new[] { 2102, 2103, 2104 }) Use(id, table.propUseButton);
        Host.Run(3);
        Assert.Equal(new[] { true, true, true, false }, pass.data._is_fanzhi_rongqi);
        Assert.True(Holds(2100));
        Assert.Equal(pass._PassTL4_zhuoziService._banzhiTrna, table._banzhi.transform.parent);

        // the fourth: the hand puts the board under one of the three; a tap during the shuffle is ignored
        Use(2105, table.propUseButton);
        Assert.True(Host.RunUntil(() => table._banzhi.transform.parent != table._banzhiTrna, 10), "board hidden");
        Transform hiding = table._banzhi.transform.parent;
        Host.Run(3);
        Assert.False(pass.data._is_ChangeOver);
        Tap(table._list_rongqi[1], 0.1f);
        Assert.False(pass.data._is_choose_OneRongqi);

        // after twenty swaps the three still stand in the three places, the board still in its container
        Assert.True(Host.RunUntil(() => pass.data._is_ChangeOver, 20), "shuffled");
        Host.Run(1);
        float[] xs = Enumerable.Range(1, 3).Select(i => Mathf.Round(table._list_rongqi[i].transform.localPosition.x)).OrderBy(x => x).ToArray();
        Assert.Equal(new float[] { -200, 0, 200 }, xs);
        Assert.Equal(hiding, table._banzhi.transform.parent);
        Assert.False(table._banzhi.activeSelf);

        // a tap on it lifts it, shows the board, and the ending's credits follow
        Tap(hiding);
        Assert.True(pass.data._is_choose_OneRongqi);
        Assert.Equal(hiding.GetSiblingIndex(), pass.data._clickindex);
        Assert.True(table._banzhi.activeSelf);
        Assert.True(Host.RunUntil(() => pass._window.mainObj.activeSelf, 10), "the credits");
        Assert.True(pass._window.iGrid.transform.GetChild(1).gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Level21_LeftHalfWay_ReopensAsSaved()
    {
        string save = TestGame.NewSaveFolder();
        pass = TestGame.EnterLevel<PassTL4_Service_New>(21, save);
        Chase();
        Talk(2, 3);
        LeaveToMenu(5);

        pass = TestGame.EnterLevel<PassTL4_Service_New>(21, save);
        Assert.Equal(2, pass.data._npcchagestate);
        Assert.Equal(3, pass.data._dxjHideState);
        Assert.True(pass.data._is_useitem_2101);
        Assert.True(Holds(2100) && Holds(2102) && Holds(2104));
        Assert.False(Holds(2101));
        Assert.False(pass.propButtonServices[0].mainObj.activeSelf);
        Assert.True(pass._PassTL4_NpcControl._list_npcs[3].activeSelf && pass._PassTL4_NpcControl._list_npcs[1].activeSelf);
        // the talk starts over from its first line
        Talk(2, 5);
        Talk(6, 9);
        Assert.Equal(4, pass.data._npcchagestate);

        Place(pass, "Btn_EnterHS");
        Assert.True(pass._PassTL4_HouShanService._tudui2.activeSelf);
        Assert.False(pass._PassTL4_HouShanService._DXJ.activeInHierarchy);
        NoErrors();
    }
}
