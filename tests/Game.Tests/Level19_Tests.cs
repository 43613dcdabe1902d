/*
 * Plays level 19 through the TestGame helpers. The steps share the pass field and run in a fixed
 * order: Gather, TakeHerbs, OpenStove, Brew, picking the medicine, DrinkAndCast, SolveMaze, giving
 * the sword to the old man, and his talk. PlayToPainting chains them. The stove fact feeds wrong
 * herbs, the maze fact presses into a wall and closes the maze unsolved, and two facts leave and
 * reopen the level from a save folder, one partway through and one at the painting.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 19 (Pass19Service): the old man's licorice, the fire starter in the hint drawer, the new bowl,
// herbs from the cabinet, the brew at the stove, the medicine for the master, the spell into the sword
// rack and the maze, the fallen sword for the old man, his closing talk and the black peach painting.
[Collection("engine")]
public class Level19_Tests
{
    Pass19Service pass;

    // opens the level as a player of the run through levels 18-21 reaches it (emotion 2 of level 9)
    void Enter(string save = null)
    {
        pass = TestGame.EnterLevel<Pass19Service>(19, save);
        DeskService.instance.mainData.emotionID = 2;
    }

    /// <summary>
    /// useService[0] takes items for the old man and [3] for the master. OpenStove uses [1] for
    /// 1900 and [2] for 1901.
    /// </summary>
    PropUseButtonService OldMan => pass.useService[0];
    PropUseButtonService Master => pass.useService[3];

    static void Close(ViewWindowService w)
    {
        // Taps returnObj directly.
        Tap(w.returnObj);
    }

    // the old man's first words, his licorice, the fire starter, the new bowl
    void Gather()
    {
        // Clicking the old man and running 3 s must leave the licorice shown.
        TestGame.Click(OldMan, 3);
        Assert.True(pass.gancao.activeInHierarchy, "the licorice");
        TestGame.Click(pass.gancaoControl.button);
        Place(pass, "ButtonClick_enterYaoCai1");
        // Finds the drawer by name under the hint view. Opening it lets 1900 be picked.
        Tap(pass.yaocai1Service.mainObj.transform.Find("drawer").gameObject);
        Pick(pass, 1900);
        Close(pass.yaocai1Service);
        Pick(pass, 1901);
    }

    void TakeHerbs(params int[] ids)
    {
        Place(pass, "BtnClick_YaoGui");
        foreach (int id in ids)
        {
            // The herb id minus 1908 indexes both the drawer and its prop button. For example,
            // 1908 maps to 0 and 1913 maps to 5, which the save fact checks through
            // drawerModels[5].isOpen.
            DrawerModel drawer = pass.yaogui.drawerModels[id - 1908];
            Tap(drawer.drawer_CloseObj);
            TestGame.Click(pass.yaogui.propBtServices[id - 1908].button);
        }
        Close(pass.yaogui);
    }

    void OpenStove()
    {
        Place(pass, "BtnClick_AoYao");
        Tap(pass.aoYao.lugaiBtObj);
        UseKeepingChoice(1900, pass.useService[1]);
        UseKeepingChoice(1901, pass.useService[2]);
    }

    void Brew(params int[] herbs)
    {
        foreach (int id in herbs)
            UseKeepingChoice(id, pass.aoYao.propUseBtService);
        // Runs 7 s after the herbs so the brew can finish.
        Host.Run(7);
    }

    GameObject SpellButton()
    {
        return pass.shifaBtn.transform.GetChild(0).gameObject;
    }

    // the medicine for the master, then the spell that opens the rack and the maze
    void DrinkAndCast()
    {
        // Gives the medicine with a 2 s step. The spell button must then become shown and enabled.
        UseKeepingChoice(1902, Master, 2);
        Assert.True(Host.RunUntil(() => SpellButton().activeInHierarchy && SpellButton().GetComponent<UIButton>().isEnabled, 5), "the spell");
        Tap(SpellButton(), 3);
        Assert.True(Host.RunUntil(() => pass.miGongGameService.mainObj.activeInHierarchy, 5), "the maze");
    }

    void Press(int button)
    {
        Tap(pass.miGongGameService.btns[button].gameObject, 0.5f);
    }

    void SolveMaze()
    {
        // Presses the path from GameWorld at 0.5 s per step. The sword's button must be enabled
        // once the maze closes.
        foreach (int b in GameWorld.Pass19MazePath)
            Press(b);
        Assert.True(Host.RunUntil(() => pass.data.dataInfo.isFinishSwordGame, 2), "the exit");
        Assert.True(Host.RunUntil(() => !pass.miGongGameService.mainObj.activeSelf && pass.sword.GetComponent<PropButtonService>().button.enabled, 5), "the sword falls");
    }

    TishiAnimation_Think Line()
    {
        // Returns whichever speaker is showing, checking the old man before dsy, and null when
        // neither is.
        return new[] { pass.think_Oldmansay, pass.think_dsy }.FirstOrDefault(t => t.mainObj.activeInHierarchy);
    }

    GameObject Painting()
    {
        return pass.blackTaohua.transform.GetChild(0).GetChild(0).gameObject;
    }

    // from the opening to the painting
    void PlayToPainting()
    {
        Gather();
        // Three herbs come from the cabinet, and the licorice 1915 from Gather makes the fourth.
        TakeHerbs(1908, 1911, 1913);
        OpenStove();
        Brew(1908, 1911, 1913, 1915);
        Assert.True(pass.data.dataInfo.isAoyaoChengGong);
        Pick(pass, 1902);
        Close(pass.aoYao);
        DrinkAndCast();
        SolveMaze();
        Pick(pass, 1903);
        UseKeepingChoice(1903, OldMan);
        // The closing talk has four lines, and each one is read from whichever speaker shows it.
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Host.RunUntil(() => Line() != null, 5), "line " + i);
            Assert.Equal("line " + i, Line().label.text);
            Tap(Line().DuihuaSprite.gameObject);
        }

        Assert.True(Host.RunUntil(() => Painting().activeInHierarchy && Painting().GetComponent<UIButton>().isEnabled, 10), "the painting");
    }

    [Fact]
    public void Plays_from_the_old_man_to_the_painting()
    {
        Enter();
        PlayToPainting();
        Assert.True(pass.data.dataInfo.isGameOver);
        Assert.Empty(Host.Errors);

        Tap(Painting(), 4);
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[19]);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 5), "level select");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_stove_brews_the_medicine_only_from_the_right_four_herbs_with_fire_and_a_new_bowl()
    {
        Enter();
        TestGame.Click(OldMan, 3);
        Place(pass, "ButtonClick_enterYaoCai1");
        Tap(pass.yaocai1Service.mainObj.transform.Find("drawer").gameObject);
        Pick(pass, 1900);
        Close(pass.yaocai1Service);
        Pick(pass, 1901);

        // the pouch takes four herbs: the cabinet is covered and the licorice stays
        TakeHerbs(1909, 1910, 1912, 1914);
        Place(pass, "BtnClick_YaoGui");
        Assert.True(pass.yaogui.zhedang.activeSelf);
        Close(pass.yaogui);
        TestGame.Click(pass.gancaoControl.button);
        Assert.False(Holds(1915));
        Assert.Equal(4, pass.data.dataInfo.yaoCount);

        // four herbs wait in the pot for the fire and the new bowl; wrong ones spoil the brew
        Place(pass, "BtnClick_AoYao");
        Tap(pass.aoYao.lugaiBtObj);
        // Herbs added before the fire and the bowl wait in useSuccessYaoList, and the use button
        // is masked. Adding the fire keeps them. Adding the bowl brews them: the wrong four spoil,
        // the list is cleared, yaoCount returns to 0, and no medicine bowl shows.
        Brew(1909, 1910, 1912, 1914);
        Assert.Equal(4, pass.data.dataInfo.useSuccessYaoList.Count);
        Assert.True(pass.aoYao.useYaoBtZhezhao.activeSelf);
        UseKeepingChoice(1900, pass.useService[1]);
        Assert.Equal(4, pass.data.dataInfo.useSuccessYaoList.Count);
        UseKeepingChoice(1901, pass.useService[2], 7);
        Assert.Empty(pass.data.dataInfo.useSuccessYaoList);
        Assert.False(pass.data.dataInfo.isAoyaoChengGong);
        Assert.False(pass.aoYao.wanWithYao.activeSelf);
        Assert.False(pass.aoYao.useYaoBtZhezhao.activeSelf);
        Assert.Equal(0, pass.data.dataInfo.yaoCount);
        Close(pass.aoYao);

        // the right four, the licorice among them
        TestGame.Click(pass.gancaoControl.button);
        TakeHerbs(1908, 1911, 1913);
        Place(pass, "BtnClick_AoYao");
        Tap(pass.aoYao.lugaiBtObj);
        Brew(1908, 1911, 1913, 1915);
        Assert.True(pass.data.dataInfo.isAoyaoChengGong);
        Assert.True(pass.aoYao.wanWithYao.activeSelf);
        Pick(pass, 1902);
        Assert.True(pass.data.dataInfo.isGetWithYaoWan);
        // Once 1902 is picked, neither bowl object remains shown.
        Assert.False(pass.wanHao.activeSelf || pass.wanHuai.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_maze_walls_stop_the_body_and_its_exit_drops_the_sword()
    {
        Enter();
        Gather();
        TakeHerbs(1908, 1911, 1913);
        OpenStove();
        Brew(1908, 1911, 1913, 1915);
        Pick(pass, 1902);
        Close(pass.aoYao);
        // The sword rack button is hidden before the spell is cast.
        Assert.False(pass.jianjiaBtn.activeSelf);
        DrinkAndCast();
        Assert.True(pass.jianjiaService.migongEnter.activeSelf);
        Assert.False(pass.sword.GetComponent<PropButtonService>().button.enabled);

        // up runs into the wall above the start
        Transform body = pass.miGongGameService.player.transform;
        // Two presses of button 0 stop the body against the wall, with its y position between 1
        // and 15.
        Press(0);
        Press(0);
        Assert.InRange(body.localPosition.y, 1, 15);
        Assert.False(pass.data.dataInfo.isFinishSwordGame);

        // left unsolved, the spell button comes back to open it again
        Close(pass.miGongGameService);
        Assert.True(Host.RunUntil(() => SpellButton().activeInHierarchy && SpellButton().GetComponent<UIButton>().isEnabled, 5), "the spell again");
        Tap(SpellButton(), 3);
        Assert.True(Host.RunUntil(() => pass.miGongGameService.mainObj.activeInHierarchy, 5), "the maze again");
        SolveMaze();
        Assert.False(pass.jianjiaService.mainObj.activeSelf);
        Pick(pass, 1903);
        Assert.True(Holds(1903));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_level_left_half_way_reopens_as_it_was_saved()
    {
        string save = TestGame.NewSaveFolder();
        Enter(save);
        Gather();
        TakeHerbs(1908, 1911, 1913);
        OpenStove();
        // Only two herbs are brewed before leaving.
        Brew(1908, 1911);
        Close(pass.aoYao);
        LeaveToMenu(5);

        Enter(save);
        Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
        Assert.True(pass.gancao.activeSelf);
        Assert.True(Holds(1913) && Holds(1915));
        Assert.False(Holds(1900) || Holds(1901) || Holds(1908));
        Assert.False(Prop(pass, 1900).mainObj.activeSelf);
        // On reopening, the bowl, the fire and the open lid are restored from the save. The
        // remaining two herbs then finish the brew.
        Assert.True(pass.wanHao.activeSelf);
        Place(pass, "BtnClick_YaoGui");
        Assert.True(pass.yaogui.drawerModels[5].isOpen);
        Close(pass.yaogui);
        Place(pass, "BtnClick_AoYao");
        Assert.True(pass.aoYao.fire.activeSelf);
        Assert.False(pass.aoYao.lugaiBtObj.activeSelf);
        Brew(1913, 1915);
        Assert.True(pass.data.dataInfo.isAoyaoChengGong);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_level_left_at_its_painting_ends_when_reopened()
    {
        string save = TestGame.NewSaveFolder();
        Enter(save);
        PlayToPainting();
        LeaveToMenu(5);
        // Leaving at the painting does not mark the level as 2.
        Assert.NotEqual(2, DeskService.instance.mainData.passStateDic[19]);

        // Boots afresh from the same save and enters level select with emotion 2 and curLeave 19.
        // Level 19 then reads 2, so the game ends on reopening.
        TestGame.Boot(save: save);
        TestGame.ToMenu();
        DeskService.instance.mainData.emotionID = 2;
        DeskService.instance.mainData.curLeave = 19;
        DeskService.instance.setNextView(ChangeViewType.MainToPass);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 10), "level select");
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[19]);
        Assert.Empty(Host.Errors);
    }
}
