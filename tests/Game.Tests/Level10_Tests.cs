using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 10 (Pass10Service_New) — the people's items, the silk tables, the boxes, the safe's
// tile game, the pillar links and the painting.
[Collection("engine")]
public class Level10_Tests
{
    // the handkerchief and the fan, the sweat window, the first key
    static void ToKey1(Pass10Service_New pass)
    {
        Pick(pass.propButtonServices, 1000, 1001);
        Use(pass._NPC_LFRService, 1000);
        Use(pass._NPC_ZYNService_pass10, 1001);
        Assert.True(pass.data._is_lfr_cahan && pass.data._is_yn_shanshan);

        Pass10LLYChanService chan = pass._Pass10LLYCahanService;
        Tap(pass._NPC_LLYService_pass10);
        Assert.True(chan.mainObj.activeSelf);
        Tap(chan.boxCollider);
        Host.Run(2);
        Tap(chan.boxCollider);
        Host.Run(2);
        Assert.True(pass.data._is_lfr_cahan_ani && pass.data._is_zyn_shanshan_ani);
        Assert.Equal(1, pass.data._chatState);
        Tap(chan.returnObj);
        Assert.False(chan.mainObj.activeSelf);
        Pick(pass._NPC_LLYService_pass10.propButtons, 1002);
    }

    // box 1 and the six silks on the two tables, the second key
    static void ToKey2(Pass10Service_New pass)
    {
        Pass10Hezi1Service box1 = pass._Pass10Hezi1Service;
        Place(pass, "Btn_EnterHezi1");
        Use(box1.propUseButton, 1002);
        Assert.True(box1._open.activeSelf);
        Pick(box1.propButtons, 1003, 1004, 1005, 1006, 1007, 1008);
        Tap(box1.returnObj);
        Use(pass._NPC_ZYNService_pass10, 1003, 1004, 1008);
        Use(pass._NPC_LFRService, 1005, 1006, 1007);
        Assert.True(pass.data._is_sichou_over);
        Pick(pass._NPC_LLYService_pass10.propButtons, 1009);
    }

    [Fact]
    public void Level10_PlaysFromOpeningToThePainting_ThenLevelSelect()
    {
        var pass = TestGame.EnterLevel<Pass10Service_New>(10);
        DeskService.instance.mainData.emotionID = 0; // level 9's ending that leads to rooms 10-13
        ToKey1(pass);
        ToKey2(pass);

        // box 2: the five cakes; three to LFR, two to ZYN, then the butler's cake for ZYN
        Pass10Heizi2Service box2 = pass._Pass10Hezi2Service;
        Place(pass, "Btn_EnterHezi2");
        Use(box2.propUseButton, 1009);
        Tap(box2._yaox5);
        Host.Run(1);
        Assert.Equal(new[] { 1010, 1011, 1012, 1013, 1014 }, Held());
        Tap(box2.returnObj);
        Use(pass._NPC_LFRService, 1010, 1011, 1012);
        Use(pass._NPC_ZYNService_pass10, 1013, 1014);
        Assert.Equal(4, pass.data._chatState);
        Place(pass, "Btn_EnterGJ");
        Tap(pass._PassGuanjiaService._sb);
        Host.Run(1);
        Assert.Equal(new[] { 1015 }, Held());
        Tap(pass._PassGuanjiaService.returnObj);
        Use(pass._NPC_ZYNService_pass10, 1015);
        Assert.Equal(2, pass.data._subingcount_yn);

        // the safe: the tiles in order, then 1016 for LFR and 1017 for ZYN bring the spell button
        Pass10Hezi3Service safe = pass._Pass10Hezi3Service;
        Place(pass, "Btn_EnterHezi3");
        Tap(safe._close);
        foreach (int id in GameWorld.Pass10SafeAnswer) Tap(safe._gamecontrol._list_items.First(t => t._Id == id));
        Host.Run(1);
        Assert.True(pass.data._is_xiangzi3_gameover && safe._open.activeSelf);
        Pick(safe.propButtons, 1016, 1017);
        Tap(safe.returnObj);
        Use(pass._NPC_LFRService, 1016);
        Use(pass._NPC_ZYNService_pass10, 1017);
        Host.Run(1);
        NoErrors();

        // the spell button opens the pillar game; both rings linked
        Tap(pass._btn_shifa.transform.GetChild(0));
        Pass10XLgameService xl = pass._Pass10XLgameService;
        Assert.True(Host.RunUntil(() => xl.mainObj.activeSelf, 10), "pillar game open");
        Host.Run(1);
        foreach (int[] ring in GameWorld.Pass10PillarRings)
            for (int i = 0; i < ring.Length; i++)
            {
                Tap(Pillar(pass, ring[i]));
                Tap(Pillar(pass, ring[(i + 1) % ring.Length]));
            }
        Host.Run(2);
        Assert.True(pass.data._is_lxgameover);
        Assert.False(xl.mainObj.activeSelf);

        // the painting ends the level: marked finished, then the level select
        GameObject hua = pass._Hua.transform.GetChild(0).GetChild(0).gameObject;
        Assert.True(Host.RunUntil(() => hua.GetComponent<UIButton>().enabled, 10), "painting shown");
        Tap(hua);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 10), "level select");
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[10]);
        NoErrors();
    }

    [Fact]
    public void Level10_Locks_BoxNeedsItsKey_SafeNeedsTheButlersCakeAndTheTileOrder()
    {
        var pass = TestGame.EnterLevel<Pass10Service_New>(10);
        Give(pass, 1001, 1002);
        Pass10Hezi1Service box1 = pass._Pass10Hezi1Service;
        Place(pass, "Btn_EnterHezi1");
        Use(box1.propUseButton, 1001);
        Assert.Equal("被锁住了", Note());
        Assert.False(box1._open.activeSelf);
        Use(box1.propUseButton, 1002);
        Assert.True(box1._open.activeSelf && pass.data._is_useitem_1002);
        Tap(box1.returnObj);

        // the safe stays shut before the butler's cake is taken
        Pass10Hezi3Service safe = pass._Pass10Hezi3Service;
        GameControl_pass10_1 tiles = safe._gamecontrol;
        Place(pass, "Btn_EnterHezi3");
        Tap(safe._close);
        Assert.False(tiles.gameObject.activeSelf);
        Tap(safe.returnObj);
        pass.data._is_guanjiasb = true; // as the butler's table leaves it

        // nine tiles in a wrong order leave it shut; the right order after them opens it
        Place(pass, "Btn_EnterHezi3");
        Tap(safe._close);
        Assert.True(tiles.gameObject.activeSelf);
        foreach (int id in GameWorld.Pass10SafeAnswer.Reverse()) Tap(tiles._list_items.First(t => t._Id == id));
        Host.Run(2);
        Assert.False(pass.data._is_xiangzi3_gameover);
        foreach (int id in GameWorld.Pass10SafeAnswer) Tap(tiles._list_items.First(t => t._Id == id));
        Host.Run(1);
        Assert.True(pass.data._is_xiangzi3_gameover && safe._open.activeSelf && !safe._close.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Level10_Cakes_ZynTakesTwoAndLfrThree_ThenTheButlersCakeLetsZynTakeMore()
    {
        var pass = TestGame.EnterLevel<Pass10Service_New>(10);
        Give(pass, 1010, 1011, 1012, 1013, 1014, 1017);
        NPC_ZYNService_pass10 zyn = pass._NPC_ZYNService_pass10;
        Use(zyn, 1017, 1010, 1011, 1012);
        Assert.Equal(new[] { 1012, 1013, 1014, 1017 }, Held());
        Assert.Equal(1, pass.data._subingcount_yn);

        // the butler's table opens only when LFR has three cakes
        Place(pass, "Btn_EnterGJ");
        Assert.False(pass._PassGuanjiaService.mainObj.activeSelf);
        Use(pass._NPC_LFRService, 1012, 1013, 1014);
        Assert.Equal(2, pass.data._subingcount_fr);
        Place(pass, "Btn_EnterGJ");
        Tap(pass._PassGuanjiaService._sb);
        Host.Run(1);
        Tap(pass._PassGuanjiaService.returnObj);
        Assert.Equal(new[] { 1015, 1017 }, Held());

        Use(zyn, 1015, 1017);
        Assert.Empty(Held());
        Assert.True(pass.data._is_usehuajiasb && pass.data._is_useitem_1017);
        Assert.Equal(2, pass.data._subingcount_yn);
        NoErrors();
    }

    [Fact]
    public void Level10_Pillars_OnlyTheNextPillarLinks_AndBothRingsWin()
    {
        var pass = TestGame.EnterLevel<Pass10Service_New>(10);
        pass.Btn_EnterXLgame(); // what the spell button calls
        Assert.True(Host.RunUntil(() => pass._Pass10XLgameService.mainObj.activeSelf, 5));
        Host.Run(1);
        int[] ring1 = GameWorld.Pass10PillarRings[0], ring2 = GameWorld.Pass10PillarRings[1];

        // a pillar that is not the next one of the ring does not link, and the choice is dropped
        Tap(Pillar(pass, ring1[0]));
        Tap(Pillar(pass, ring1[2]));
        Assert.Null(Pillar(pass, ring1[0])._nextzhuzi);
        Assert.Null(pass._Pass10XLgameService._gamecontrol._zhongzhuanzhuzi);

        // one ring closed is not yet a win
        for (int i = 0; i < ring1.Length; i++) { Tap(Pillar(pass, ring1[i])); Tap(Pillar(pass, ring1[(i + 1) % 6])); }
        Host.Run(2);
        Assert.Equal(Pillar(pass, ring1[1]), Pillar(pass, ring1[0])._nextzhuzi);
        Assert.False(pass.data._is_lxgameover);

        // both rings: the game closes and the painting shows
        for (int i = 0; i < ring2.Length; i++) { Tap(Pillar(pass, ring2[i])); Tap(Pillar(pass, ring2[(i + 1) % 6])); }
        Host.Run(2);
        Assert.True(pass.data._is_lxgameover);
        Assert.True(pass._Hua.transform.GetChild(0).gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Level10_LeftHalfWay_ReopensFromItsSave()
    {
        var pass = TestGame.EnterLevel<Pass10Service_New>(10);
        ToKey1(pass);
        Place(pass, "Btn_EnterHezi1");
        Use(pass._Pass10Hezi1Service.propUseButton, 1002);
        Pick(pass._Pass10Hezi1Service.propButtons, 1003, 1004, 1005);
        Tap(pass._Pass10Hezi1Service.returnObj);
        Use(pass._NPC_ZYNService_pass10, 1004, 1003);

        pass = Reenter(pass);
        Host.Run(1);

        Assert.Equal(new[] { 1005 }, Held());
        Assert.False(pass.propButtonServices[0].mainObj.activeSelf);
        Assert.False(pass._NPC_LLYService_pass10.propButtons[0].mainObj.activeSelf);
        Assert.Equal(new[] { 2, 0, -1 }, pass.data._sichou_data_yn);
        Pass10ZhuoziService tables = pass._Pass10ZhuoziService;
        Assert.True(tables._yns[2].activeSelf && tables._yns[0].activeSelf && !tables._yns[1].activeSelf);
        Assert.Equal(tables._yn[0], tables._yns[2].transform.localPosition);
        Place(pass, "Btn_EnterHezi1");
        Assert.True(pass._Pass10Hezi1Service._open.activeSelf);
        Assert.False(pass._Pass10Hezi1Service.propButtons[0].mainObj.activeSelf);
        Assert.True(pass._Pass10Hezi1Service.propButtons[5].mainObj.activeSelf);
        NoErrors();
    }

    static pass10zhuziservice Pillar(Pass10Service_New pass, int id) { return pass._Pass10XLgameService._gamecontrol._list_zhuzi.First(p => p.Id == id); }
}
