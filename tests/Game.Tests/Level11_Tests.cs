using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 11 (Pass11Service_New) — the three threads, the thread game, the stool game, the
// people's talk, the jewellery and the painting.
[Collection("engine")]
public class Level11_Tests
{
    // the three threads from the curtain, the chest's second drawer and the box
    static void PickThreads(Pass11Service_New pass)
    {
        Place(pass, "Btn_EnterCL");
        Pick(pass._Pass11CLService.propButton);
        Tap(pass._Pass11CLService.returnObj);
        Assert.False(pass._Pass11ChuangService._hongxian.activeSelf);
        Place(pass, "Btn_EnterSZT");
        Tap(pass._Pass11SZTService._list_chouti[1]);
        Pick(pass._Pass11SZTService._propbutton1101);
        Tap(pass._Pass11SZTService.returnObj);
        Place(pass, "Btn_EnterPZ");
        Pick(pass._Pass11PZService.propButton);
        Tap(pass._Pass11PZService.returnObj);
        Assert.Equal(new[] { 1100, 1101, 1102 }, Held());
    }

    // the thread game opened, its threads set in their places
    static GameControl_Pass11CX OpenThreadGame(Pass11Service_New pass)
    {
        Pass11CxService cx = pass._Pass11CXService;
        Place(pass, "Btn_EnterCXgame");
        Use(cx.propusebuttons[0], 1100);
        Use(cx.propusebuttons[1], 1102);
        Use(cx.propusebuttons[2], 1101);
        Assert.Equal(new[] { true, true, true }, pass.data._is_uselines);
        return cx.gameControl_Pass11CX;
    }

    // a thread chosen, then the holes that take its colour
    static void Colour(GameControl_Pass11CX game, int thread, params int[] holes)
    {
        Tap(game._list_lines[thread]);
        foreach (int hole in holes) Tap(game._list_bus[hole]);
        Tap(game._list_lines[thread]);
    }

    static void SolveThreads(GameControl_Pass11CX game)
    {
        for (int colour = 0; colour < 3; colour++)
            Colour(game, colour, Enumerable.Range(0, 10).Where(i => GameWorld.Pass11ThreadAnswer[i] == colour).ToArray());
    }

    [Fact]
    public void Level11_PlaysFromOpeningToThePainting_ThenLevelSelect()
    {
        var pass = TestGame.EnterLevel<Pass11Service_New>(11);
        DeskService.instance.mainData.emotionID = 0; // level 9's ending that leads to rooms 10-13
        Tap(pass._NPC_ZYNService._list_states[0]);
        PickThreads(pass);

        // the thread game: the holes coloured as the pattern; it closes and the spell button shows
        SolveThreads(OpenThreadGame(pass));
        Host.Run(2);
        Assert.True(pass.data._iscxgameover && pass._NPC_ZYNService._yifuopen.activeSelf);
        Assert.False(pass._Pass11CXService.mainObj.activeSelf);

        // the spell button opens the stool game; the five right picks knock ZYN down
        Tap(pass._sf.transform.GetChild(0));
        GameControl_Pa11DZ stools = pass._Pass11DZService.gameControl_Pa11DZ;
        Assert.True(Host.RunUntil(() => pass._Pass11DZService.mainObj.activeSelf, 10), "stool game open");
        Host.Run(1);
        foreach (int id in GameWorld.Pass11StoolAnswer) Tap(stools._list_lws[id]);
        Host.Run(2);
        Assert.True(pass.data._is_btnshifa_click && pass.data._is_ynshuaidao);
        Assert.Equal(1, pass.data._chatStates);

        // fallen ZYN lies down; the long talk tapped through brings LFR's jewellery
        Tap(pass._NPC_ZYNService._list_states[2]);
        Host.Run(2);
        Assert.True(pass.data._is_yntangxia && pass._NPC_ZYNService._list_states[3].activeSelf);
        for (int i = 2; i <= 5; i++) Tap(pass._Pass11ChatService._chat1[i]._Think.mainObj);
        Assert.Equal(Vector3.one, pass._NPC_LFRService.propButton.transform.localScale);
        Pick(pass._NPC_LFRService.propButton);

        // the jewellery for ZYN, her book brings 1104 and 1105 for the jewellery box
        Use(pass._NPC_ZYNService.propUseButton, 1103);
        Assert.True(pass._NPC_ZYNService._antaibook.activeSelf);
        foreach (PropButtonService p in pass._NPC_ZYNService.propButtons) Pick(p);
        Place(pass, "BTn_EnterSSH");
        Use(pass._Pass11SSHService.propUseButton, 1104, 1105);
        Assert.Equal(2, pass.data._is_shoulian_fangzhi);
        NoErrors();

        // the painting ends the level: marked finished, then the level select
        GameObject hua = pass._Hua.transform.GetChild(0).GetChild(0).gameObject;
        Assert.True(Host.RunUntil(() => hua.activeInHierarchy && hua.GetComponent<UIButton>().enabled, 10), "painting shown");
        Tap(hua);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 10), "level select");
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[11]);
        NoErrors();
    }

    [Fact]
    public void Level11_ThreadGame_EachThreadInItsPlace_HolesTakeTheChosenColour_OnlyThePatternWins()
    {
        var pass = TestGame.EnterLevel<Pass11Service_New>(11);
        PickThreads(pass);
        Pass11CxService cx = pass._Pass11CXService;
        GameControl_Pass11CX game = cx.gameControl_Pass11CX;

        // a thread fits only its own place
        Place(pass, "Btn_EnterCXgame");
        Use(cx.propusebuttons[0], 1101);
        Assert.Contains(1101, Held());
        Assert.False(game._list_lines[0].gameObject.activeSelf);
        OpenThreadGame(pass);

        // no thread chosen: a hole stays as it is
        Tap(game._list_bus[0]);
        Assert.Equal(-1, pass.data._isoverLine[0]);

        // every hole but one as the pattern: not yet solved; the last one right: solved
        int last = GameWorld.Pass11ThreadAnswer[9], wrong = (last + 1) % 3;
        for (int colour = 0; colour < 3; colour++)
            Colour(game, colour, Enumerable.Range(0, 10).Where(i => i == 9 ? colour == wrong : GameWorld.Pass11ThreadAnswer[i] == colour).ToArray());
        Host.Run(2);
        Assert.False(pass.data._iscxgameover);
        Colour(game, last, 9);
        Host.Run(2);
        Assert.True(pass.data._iscxgameover);
        Assert.Equal(GameWorld.Pass11ThreadAnswer, pass.data._isoverLine);
        NoErrors();
    }

    [Fact]
    public void Level11_StoolGame_FiveTurns_AWrongPickStartsOver_FiveRightPicksWin()
    {
        var pass = TestGame.EnterLevel<Pass11Service_New>(11);
        pass.Btn_EnterDZ(); // what the spell button calls
        Assert.True(Host.RunUntil(() => pass._Pass11DZService.mainObj.activeSelf, 5));
        Host.Run(1);
        GameControl_Pa11DZ game = pass._Pass11DZService.gameControl_Pa11DZ;
        int[] right = GameWorld.Pass11StoolAnswer;

        // the first pair's wrong one: a turn gone, the pair still there
        Tap(game._list_lws[5]);
        Assert.Equal("4", game._lable.spriteName);
        Assert.True(game._list_lws[0].gameObject.activeSelf);
        foreach (int id in right.Take(4)) Tap(game._list_lws[id]);
        Assert.Equal("5", game._lable.spriteName);
        Assert.True(game._list_lws[0].gameObject.activeSelf && game._list_lws[5].gameObject.activeSelf);
        Assert.False(pass.data._is_btnshifa_click);

        foreach (int id in right) Tap(game._list_lws[id]);
        Host.Run(2);
        Assert.True(pass.data._is_btnshifa_click && pass.data._is_ynshuaidao);
        Assert.False(pass._Pass11DZService.mainObj.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Level11_LeftHalfWay_ReopensFromItsSave()
    {
        var pass = TestGame.EnterLevel<Pass11Service_New>(11);
        PickThreads(pass);
        GameControl_Pass11CX game = OpenThreadGame(pass);
        Colour(game, 0, 0, 1);

        pass = Reenter(pass);
        Host.Run(1);

        Assert.Empty(Held());
        Assert.False(pass._Pass11ChuangService._hongxian.activeSelf);
        Place(pass, "Btn_EnterCL");
        Assert.False(pass._Pass11CLService.propButton.mainObj.activeSelf);
        Tap(pass._Pass11CLService.returnObj);
        Place(pass, "Btn_EnterCXgame");
        game = pass._Pass11CXService.gameControl_Pass11CX;
        Assert.True(game._list_lines.All(l => l.gameObject.activeSelf));
        Assert.False(pass._Pass11CXService.propusebuttons[0].gameObject.activeSelf);
        Assert.Equal(new[] { 0, 0, -1 }, pass.data._isoverLine.Take(3));
        Assert.Equal(new Color(1, 0, 0, 0.2f), game._list_bus[1]._sprite.color);
        Assert.Equal(new Color(1, 1, 1, 0.2f), game._list_bus[2]._sprite.color);
        NoErrors();
    }
}
