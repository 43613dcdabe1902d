using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 12 (Pass12Service_New) — DXJ's bubble rounds and toys, the bookshelf's roller lock,
// the bolt game, LFR's talisman and the painting.
[Collection("engine")]
public class Level12_Tests
{
    // every bubble of the round showing tapped; they float to the door
    static void PopRound(Pass12Service_New pass)
    {
        Npc_dxj_paopao_lunshu round = pass._Npc_dxj_Service._game._listlanshu[pass.data._qipaoindex];
        Assert.True(round.gameObject.activeSelf);
        foreach (Npc_dxj_paopaop_pass12 bubble in round._listpaopao) Tap(bubble);
        Host.Run(3);
    }

    // the bookshelf: box 1 and the shelf's toy, then box 2 by its code
    static void EmptyShelf(Pass12Service_New pass)
    {
        Pass12ShujiaService shelf = pass._Pass12ShujiaService;
        Place(pass, "Btn_EnterShujia");
        Tap(shelf._close1);
        Pick(shelf.propButtons[0]);
        Pick(shelf.propButtons[2]);
        Tap(shelf._close2);
        for (int i = 0; i < 3; i++) Turn(shelf._game._list_moulde[i], GameWorld.Pass12LockCode[i]);
        Host.Run(2);
        Assert.True(pass.data._is_box2_gameover && shelf._open2.activeSelf);
        Pick(shelf.propButtons[1]);
        Tap(shelf.returnObj);
    }

    // the bolt game's levers: empty the upper row, pass an empty place down, push the lower row on
    static readonly string[] BoltMoves = { "Btn_addnull", "Btn_addnull", "Btn_addnull", "Changenull", "Backnull", "Btn_addnull", "Changenull", "Backnull", "Btn_addnull", "Changenull", "Btn_addnull" };

    static void Lever(GameControl_Pass12menshuan game, string name) { Tap(game.transform.Find(name).gameObject); }

    [Fact]
    public void Level12_PlaysFromOpeningToThePainting_ThenLevelSelect()
    {
        var pass = TestGame.EnterLevel<Pass12Service_New>(12);
        DeskService.instance.mainData.emotionID = 0; // level 9's ending that leads to rooms 10-13
        for (int r = 0; r < 3; r++) PopRound(pass);
        Assert.Equal(3, pass.data._qipaoindex);
        Assert.True(pass.data._is_lfr_show);

        Pick(pass.propButtonServices[0]);
        EmptyShelf(pass);
        Assert.Equal(new[] { 1200, 1201, 1202, 1203 }, Held());

        // DXJ takes the four toys in order; the last brings LFR and ZYN in and the spell button
        Use(pass._Npc_dxj_Service, 1200, 1201, 1202, 1203);
        Host.Run(2);
        Assert.True(pass.data._is_use_xmq && pass._Npc_llr_Service._llrstate[1].activeSelf);
        NoErrors();

        // the spell button opens the bolt game; all bolts drawn, the window opens and LFR shows her talisman
        Tap(pass._shifa_12.transform.GetChild(0));
        Assert.True(Host.RunUntil(() => pass._Pass12MenshuanService.mainObj.activeSelf, 10), "bolt game open");
        GameControl_Pass12menshuan bolts = pass._Pass12MenshuanService._game;
        foreach (string lever in BoltMoves) Lever(bolts, lever);
        Host.Run(2);
        Assert.True(pass.data._is_jiemi2_gameover && pass._chaunghu._open.activeSelf);
        Assert.False(pass._Pass12MenshuanService.mainObj.activeSelf);
        Pick(pass._Npc_llr_Service.prop);
        Assert.True(Held().SequenceEqual(new[] { 1204 }), "the talisman 1204 taken (it needs its row in the item table)\n" + string.Join("\n", Host.Errors));
        Use(pass._Npc_llr_Service.propUse, 1204);
        Assert.True(pass.data._is_use1204);

        // the painting ends the level: marked finished, then the level select
        GameObject hua = pass._Hua.transform.GetChild(0).GetChild(0).gameObject;
        Assert.True(Host.RunUntil(() => hua.activeInHierarchy && hua.GetComponent<UIButton>().enabled, 10), "painting shown");
        Tap(hua);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 10), "level select");
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[12]);
        NoErrors();
    }

    [Fact]
    public void Level12_Bubbles_ARoundEndsWithItsLastBubble_ThenDxjTakesTheToysInOrder()
    {
        var pass = TestGame.EnterLevel<Pass12Service_New>(12);
        Give(pass, 1200, 1201);
        Npc_dxj_Service dxj = pass._Npc_dxj_Service;

        // before the bubbles DXJ takes nothing
        Use(dxj, 1200);
        Assert.False(pass.data._is_use_state[0]);

        // a bubble tapped twice while it floats away counts once; the round ends with its last one
        Npc_dxj_paopao_lunshu round = dxj._game._listlanshu[0];
        Tap(round._listpaopao[0]);
        Tap(round._listpaopao[0]);
        Host.Run(3);
        Assert.Equal(1, round._index);
        Assert.Equal(0, pass.data._qipaoindex);
        Tap(round._listpaopao[1]);
        Host.Run(3);
        Assert.Equal(1, pass.data._qipaoindex);
        Assert.True(dxj._game._listlanshu[1].gameObject.activeSelf && !round.gameObject.activeSelf);
        PopRound(pass);
        PopRound(pass);
        Assert.True(pass.data._is_lfr_show);

        // the toys only in their order
        Use(dxj, 1201);
        Assert.Equal(new[] { 1200, 1201 }, Held());
        Use(dxj, 1200, 1201);
        Assert.Empty(Held());
        Assert.Equal(new[] { true, true, false, false }, pass.data._is_use_state);
        Assert.Equal(2, pass.data._thinkindex);
        NoErrors();
    }

    [Fact]
    public void Level12_RollerLock_OnlyItsCodeOpensBox2()
    {
        var pass = TestGame.EnterLevel<Pass12Service_New>(12);
        Pass12ShujiaService shelf = pass._Pass12ShujiaService;
        Place(pass, "Btn_EnterShujia");
        Tap(shelf._close2);
        RollerLockService[] wheels = shelf._game._list_moulde.ToArray();
        int[] code = GameWorld.Pass12LockCode;

        // one wheel a place past its number: shut
        Turn(wheels[2], code[2] + 1);
        Turn(wheels[0], code[0]);
        Turn(wheels[1], code[1]);
        Host.Run(2);
        Assert.Equal(new[] { code[0], code[1], code[2] + 1 }, pass.data._box2_data);
        Assert.False(pass.data._is_box2_gameover || shelf._open2.activeSelf);

        // that wheel turned on round to its number: open
        Turn(wheels[2], 9);
        Host.Run(2);
        Assert.True(pass.data._is_box2_gameover && shelf._open2.activeSelf);
        Assert.False(shelf._game.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Level12_BoltGame_WrongLeversLeaveItShut_TheWayThroughOpensTheWindow()
    {
        var pass = TestGame.EnterLevel<Pass12Service_New>(12);
        Pass12MenshuanService view = pass._Pass12MenshuanService;
        GameControl_Pass12menshuan bolts = view._game;
        pass.Btn_EnterMenshuan(); // what the spell button calls
        Assert.True(Host.RunUntil(() => view.mainObj.activeSelf, 5));

        // the lower row pushed on before an empty place is passed down: it stays full
        foreach (string lever in new[] { "Backnull", "Changenull", "Btn_addnull", "Btn_addnull", "Btn_addnull", "Backnull" }) Lever(bolts, lever);
        Assert.All(bolts._l2, b => Assert.False(b._isnull));
        Assert.False(pass.data._is_jiemi2_gameover);

        // reopened it starts full again; the way through draws every bolt
        Tap(view.returnObj);
        pass.Btn_EnterMenshuan();
        Assert.True(Host.RunUntil(() => view.mainObj.activeSelf, 5));
        Assert.All(bolts._l1, b => Assert.False(b._isnull));
        foreach (string lever in BoltMoves) Lever(bolts, lever);
        Host.Run(2);
        Assert.True(pass.data._is_jiemi2_gameover && pass._chaunghu._open.activeSelf);
        Assert.Equal(5, pass.data._thinkindex);
        NoErrors();
    }

    [Fact]
    public void Level12_LeftHalfWay_ReopensFromItsSave()
    {
        var pass = TestGame.EnterLevel<Pass12Service_New>(12);
        for (int r = 0; r < 3; r++) PopRound(pass);
        Pick(pass.propButtonServices[0]);
        Use(pass._Npc_dxj_Service, 1200);
        Pass12ShujiaService shelf = pass._Pass12ShujiaService;
        Place(pass, "Btn_EnterShujia");
        Tap(shelf._close1);
        Tap(shelf._close2);
        Turn(shelf._game._list_moulde[0], 2);
        Host.Run(1);

        pass = Reenter(pass);
        Host.Run(1);

        Assert.Empty(Held());
        Assert.All(pass._Npc_dxj_Service._game._listlanshu, r => Assert.False(r.gameObject.activeSelf));
        Assert.True(pass._Npc_llr_Service._llrstate[0].activeSelf);
        Assert.Equal(Vector3.one, pass._Npc_dxj_Service._items[0].transform.localScale);
        Assert.Equal(Vector3.zero, pass._Npc_dxj_Service._items[1].transform.localScale);
        shelf = pass._Pass12ShujiaService;
        Place(pass, "Btn_EnterShujia");
        Assert.True(shelf._open1.activeSelf && shelf.propButtons[0].mainObj.activeSelf);
        Tap(shelf._close2);
        Assert.Equal(2, shelf._game._list_moulde[0].curId);
        Assert.Equal(new[] { 2, 0, 0 }, pass.data._box2_data);
        NoErrors();
    }
}
