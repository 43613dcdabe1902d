using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 20 (PassTL3_Service_New) — the talk, the box lock, the hairpins, the worms and the bird,
// the butler, the colour-dot game and the painting.
[Collection("engine")]
public class Level20_Tests
{
    PassTL3_Service_New pass;

    TishiAnimation_Think Line(int i) { return pass._ChatService._chat1[i]._Think; }

    // taps the talk's lines from..to as each shows
    void Talk(int from, int to)
    {
        for (int i = from; i <= to; i++)
        {
            Assert.True(Host.RunUntil(() => Line(i).mainObj.activeSelf, 5), "line " + i);
            Tap(Line(i).DuihuaSprite);
        }
    }

    void OpenBox()
    {
        Place(pass, "Btn_EnterHZ");
        Tap(pass._PassTL3_HeziService._close);
        RollerLockService[] wheels = pass._PassTL3_HeziService._game._list_moulde.ToArray();
        for (int i = 0; i < 3; i++) Turn(wheels[i], GameWorld.Pass20BoxCode[i]);
        Host.Run(2);
    }

    // presses[k] taps on hairpin button k + 1
    void Pins(params int[] presses)
    {
        GameControl_PassTL3_zhuchai pins = pass._PassTL3_ZhuchuaiService._game;
        for (int k = 0; k < 3; k++)
            for (int n = 0; n < presses[k]; n++)
                Tap(pins.transform.Find("Btn_Chazi" + (k + 1)).gameObject, 0.4f);
    }

    // the box, the spell button, the hairpins, the talk that brings the bird
    void ToBird()
    {
        Talk(0, 1);
        OpenBox();
        Assert.True(pass.data._is_boxgameOver && pass._PassTL3_HeziService._open.activeSelf);
        Tap(pass._PassTL3_HeziService.returnObj, 2);
        Tap(pass._Shifa.transform.GetChild(0), 1);
        Assert.True(Host.RunUntil(() => pass._PassTL3_ZhuchuaiService.mainObj.activeSelf, 10), "hairpins open");
        Pins(2, 3, 2);
        Assert.True(Host.RunUntil(() => pass.data._is_toufagameOver && !pass._PassTL3_ZhuchuaiService.mainObj.activeSelf, 5), "hairpins done");
        Talk(2, 3);
    }

    void Worms(params int[] spots)
    {
        foreach (int i in spots)
        {
            if (i < 2) Tap(pass._list_shitou[i]); else Tap(pass._list_caocong[i - 2], 1.5f);
            Tap(pass._PassTL3_AddpropService.propButtons[i].button);
        }
    }

    // the dot game as the thought bubble's button opens it
    Gamecontrol_PassTL3_think OpenThought()
    {
        pass.Btn_EnterThink();
        Assert.True(Host.RunUntil(() => pass._PssTL3_think_Service.mainObj.activeSelf, 5), "dot game open");
        Host.Run(0.5f);
        return pass._PssTL3_think_Service._game;
    }

    static void Step(Gamecontrol_PassTL3_think game, params string[] points)
    {
        foreach (string p in points)
            Tap(game._list_points.First(x => x.name == p), 0.2f);
    }

    static void Dots(Gamecontrol_PassTL3_think game, params int[] colours)
    {
        foreach (int c in colours)
            Step(game, GameWorld.Pass20DotPaths[c]);
    }

    [Fact]
    public void Level20_PlaysFromTheTalkToThePainting_ThenLevelSelect()
    {
        pass = TestGame.EnterLevel<PassTL3_Service_New>(20);
        DeskService.instance.mainData.emotionID = 2; // level 9's ending that leads to rooms 18-21
        ToBird();
        NoErrors();

        // two worms: the bird drops twice, the second time from its perch over the butler
        Worms(0, 1);
        Assert.Equal(new[] { 2001 }, Held(sorted: false));
        ChooseUnlessChosen(2001);
        Tap(pass._PassTL3_xn_Service, 1.5f);
        Tap(pass._PassTL3_xn_Service, 1);
        Assert.True(pass.data._is_guanjia_haveshi);
        Assert.True(Host.RunUntil(() => pass._PassTL3_gj_Service._chat1._Think.mainObj.activeSelf, 5), "butler speaks");
        Tap(pass._PassTL3_gj_Service._chat1._Think.DuihuaSprite, 3);
        Talk(4, 7);
        Assert.True(Host.RunUntil(() => Line(8).mainObj.activeSelf, 5), "the thought");
        // it fades by itself; a tap on the girl brings it back
        Assert.True(Host.RunUntil(() => !Line(8).mainObj.activeSelf, 10), "the thought fades");
        Tap(pass.mainObj.transform.Find("girl").gameObject, 0.5f);
        Assert.True(Line(8).mainObj.activeSelf);
        NoErrors();

        // the thought opens the dot game; three colours linked
        Tap(Line(8).enterSixuObj);
        PassTL3_think_Service thought = pass._PssTL3_think_Service;
        Assert.True(Host.RunUntil(() => thought.mainObj.activeSelf, 5), "dot game open");
        Host.Run(0.5f);
        Dots(thought._game, 0, 1, 2);
        Host.Run(2);
        Assert.True(pass.data._is_thinkgameover);
        Tap(thought.returnObj);
        Assert.True(Line(9).mainObj.activeSelf);

        // the painting ends the level: marked finished, then the level select
        GameObject hua = pass._Hua.transform.GetChild(0).GetChild(0).gameObject;
        Assert.True(Host.RunUntil(() => hua.GetComponent<UIButton>().enabled, 10), "painting shown");
        Tap(hua);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 10), "level select");
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[20]);
        NoErrors();
    }

    [Fact]
    public void Level20_BoxOpensOnlyAtItsCode_HairpinsOnlyAtTheirStops()
    {
        pass = TestGame.EnterLevel<PassTL3_Service_New>(20);
        PassTL3_hezi1Service box = pass._PassTL3_HeziService;
        Place(pass, "Btn_EnterHZ");
        Tap(box._close);
        RollerLockService[] wheels = box._game._list_moulde.ToArray();
        int[] code = GameWorld.Pass20BoxCode;

        // the last wheel one place past its number: shut
        Turn(wheels[2], code[2] + 1);
        Turn(wheels[0], code[0]);
        Turn(wheels[1], code[1]);
        Host.Run(2);
        Assert.Equal(new[] { code[0], code[1], code[2] + 1 }, pass.data._box_data);
        Assert.False(pass.data._is_boxgameOver || box._open.activeSelf);

        // turned on round to its number: open, and leaving the box brings the spell button
        Turn(wheels[2], 9);
        Host.Run(2);
        Assert.True(pass.data._is_boxgameOver && box._open.activeSelf);
        Assert.False(box._game.gameObject.activeSelf);
        Tap(box.returnObj, 2);
        Tap(pass._Shifa.transform.GetChild(0));
        Assert.True(Host.RunUntil(() => pass._PassTL3_ZhuchuaiService.mainObj.activeSelf, 10), "hairpins open");

        // each button moves two of the three pins one stop on: once each leaves them apart
        GameControl_PassTL3_zhuchai pins = pass._PassTL3_ZhuchuaiService._game;
        Pins(1, 1, 1);
        Host.Run(2);
        Assert.Equal(new[] { 3, 3, 3 }, new[] { pins._chazi1._curindex, pins._chazi2._curindex, pins._chazi3._curindex });
        Assert.False(pass.data._is_toufagameOver);

        // two, three and two presses in all: pins 1 and 3 round to their first stop, pin 2 at its last
        Pins(1, 2, 1);
        Assert.True(Host.RunUntil(() => !pass._PassTL3_ZhuchuaiService.mainObj.activeSelf, 5), "hairpins done");
        Assert.True(pass.data._is_toufagameOver && pass._PassTl3_dxj_Service._xin.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Level20_TheBirdDropsOncePerWorm_OnlyADropFromItsPerchHitsTheButler()
    {
        pass = TestGame.EnterLevel<PassTL3_Service_New>(20);
        PassTL3_xn_Service bird = pass._PassTL3_xn_Service;

        // nothing chosen: the bird stays on its branch
        Tap(bird);
        Assert.Equal(0, pass.data._xnState);
        Assert.Equal(0, bird._shiTran.childCount);

        // one worm: one drop from the branch onto the ground; the bird flies to its perch and home
        Worms(2);
        Assert.Equal(new[] { 2000 }, Held(sorted: false));
        ChooseUnlessChosen(2000);
        Tap(bird, 1.5f);
        Assert.Empty(Held(sorted: false));
        Assert.Equal(1, pass.data._xnState);
        Assert.Equal(GameWorld.Pass20Perch, bird.transform.localPosition);
        Assert.Equal(1, bird._shiTran.childCount);
        Tap(bird, 2);
        Assert.Equal(0, pass.data._xnState);
        Assert.Equal(GameWorld.Pass20Branch, bird.transform.localPosition);
        Host.Run(3);
        Assert.Equal(0, bird._shiTran.childCount);
        Assert.False(pass.data._is_guanjia_haveshi);

        // the worms are back in their places; two of them: the second drop, from the perch, hits the butler
        Assert.True(pass._PassTL3_AddpropService.propButtons[2].mainObj.activeSelf);
        Assert.Equal(0, pass.data._chongzicount);
        Worms(2, 4);
        Assert.Equal(new[] { 2001 }, Held(sorted: false));
        ChooseUnlessChosen(2001);
        Tap(bird, 1.5f);
        Tap(bird, 1);
        Assert.True(pass.data._is_guanjia_haveshi);
        Assert.True(Host.RunUntil(() => pass._PassTL3_gj_Service._chat1._Think.mainObj.activeSelf, 5), "butler speaks");
        NoErrors();
    }

    [Fact]
    public void Level20_DotGame_EachColourMustPassAllItsPoints_ASharedPointTakesTwo()
    {
        pass = TestGame.EnterLevel<PassTL3_Service_New>(20);
        Gamecontrol_PassTL3_think game = OpenThought();
        Tl3_point P(string name) => game._list_points.First(x => x.name == name);

        // a step away from yellow's end throws its path away
        Step(game, "01", "12");
        Assert.Empty(pass.data._pointscokiiesY);
        Assert.Equal(-1, game._curCoolr);
        Host.Run(0.5f);
        Assert.Equal(0, game._linsTrna[0].childCount);

        // a step onto a point of another colour is not taken; yellow's three points close it
        Step(game, "01", "11");
        Assert.Equal(new[] { 1 }, pass.data._pointscokiiesY);
        Step(game, "02", "03");
        Host.Run(0.5f);
        Assert.Equal(new[] { true, false, false }, game._LinesBool);
        Assert.Equal(1, game._overlines[0].alpha);
        Assert.Equal(3, game._linsTrna[0].childCount);

        // blue crosses "12", which stays open for green; green ends there and the game is solved
        Dots(game, 1);
        Assert.False(P("12").Isoccupy);
        Assert.Equal(new[] { 2 }, P("12")._houxuantype1);
        Assert.False(pass.data._is_thinkgameover);
        Dots(game, 2);
        Host.Run(2);
        Assert.True(P("12").Isoccupy);
        Assert.True(pass.data._is_thinkgameover);
        Assert.Equal(4, pass.data._chatstate);
        NoErrors();
    }

    [Fact]
    public void Level20_LeftHalfWay_ReopensAsSaved()
    {
        string save = TestGame.NewSaveFolder();
        pass = TestGame.EnterLevel<PassTL3_Service_New>(20, save);
        Talk(0, 1);
        OpenBox();
        Tap(pass._PassTL3_HeziService.returnObj, 2);
        Worms(3);
        Gamecontrol_PassTL3_think game = OpenThought();
        Dots(game, 0);
        Step(game, "11", "12");
        Tap(pass._PssTL3_think_Service.returnObj);
        LeaveToMenu(5);

        pass = TestGame.EnterLevel<PassTL3_Service_New>(20, save);
        Assert.Equal(1, pass.data._chatstate);
        Assert.True(pass.data._is_boxgameOver);
        Assert.True(pass._Shifa.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(new[] { 2000 }, Held(sorted: false));
        Assert.False(pass._PassTL3_AddpropService.propButtons[3].mainObj.activeSelf);
        Assert.True(pass._PassTL3_AddpropService.propButtons[2].mainObj.activeSelf);

        // the dot game replays its saved steps: yellow linked, blue at "12"
        game = OpenThought();
        Assert.True(game._LinesBool[0]);
        Assert.Equal("12", game._list_PointSource[1].name);
        Step(game, "13", "23");
        Assert.True(game._LinesBool[1]);
        NoErrors();
    }
}
