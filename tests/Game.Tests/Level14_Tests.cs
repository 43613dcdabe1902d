/*
 * Drives level 14 through helpers that chain in play order and read the shared pass field, so each
 * test enters the level first. BreakSword reaches the flowers through BreakSwordSpell,
 * SolveFlowers reads its answer from the flower game's own arrow list, and Climb steers the foot
 * by comparing its column with the heart's. The full run then trades items between places and ends
 * at the painting, while the other tests check the flower order, a sideways step that does not
 * climb, the unlit stick and a reload from a save folder.
 */
using UnityEngine;
using Xunit;
using static TestGame;

// Level 14 (PassJD1_Service_New): the shield breaks the sword, the spell opens the flower arrows (JM1),
// the clothes fly into the tree and the foot climbs after them (JM2), the sickle cuts the pole, the lit
// stick burns the web for the rope, the barber takes pole and rope, and the painting ends the level.
[Collection("engine")]
public class Level14_Tests
{
    PassJD1_Service_New pass;

    // the shield, then the spell button that opens the flowers
    void BreakSword()
    {
        Tap(pass._JD1_exjService._list_dunpais[0], 2);
        BreakSwordSpell();
    }

    void BreakSwordSpell()
    {
        GameObject spell = pass._Shifa.transform.GetChild(0).gameObject;
        // Waits for the button to be enabled, not only shown, before tapping it.
        Assert.True(Host.RunUntil(() => spell.activeInHierarchy && spell.GetComponent<UIButton>().isEnabled, 5), "the spell button");
        Tap(spell, 2);
        Assert.True(Host.RunUntil(() => pass._JD1_fengService.mainObj.activeInHierarchy, 5), "the flowers open");
    }

    void SolveFlowers()
    {
        GameControl_JD1_Fneg game = pass._JD1_fengService._game;
        // Taps the buttons whose indexes _curstrngs lists, in that order; the flower test shows
        // that a tap out of order undoes the progress.
        foreach (int arrow in game._curstrngs)
            Tap(game._Btns[arrow].gameObject, 0.5f);
        Assert.True(Host.RunUntil(() => pass.data._is_JM1_Over && !pass._JD1_fengService.mainObj.activeSelf, 5), "flowers solved");
        Host.Run(6);
    }

    // the foot steps under the heart, row by row, up to it
    void Climb()
    {
        GameControl_JD1_Jm2 game = pass._JD1_jm2Service._game;
        GameObject left = pass._JD1_jm2Service.mainObj.transform.Find("left").gameObject;
        GameObject right = pass._JD1_jm2Service.mainObj.transform.Find("right").gameObject;
        // At most thirty taps, so a foot that stops climbing fails the assert below instead of
        // looping forever; the loop ends once _foot_hang reaches 0. For example a foot in column 1
        // with the heart in column 3 gets a tap on right.
        for (int steps = 0; steps < 30 && game._foot_hang > 0; steps++)
            Tap(game._foot_lie < game._xin_lie ? right : left, 0.6f);
        Assert.True(pass.data._is_JM2_Over, "the foot reaching the heart's row under it ends the game");
        Host.Run(5);
    }

    [Fact]
    public void Plays_from_the_shield_to_the_painting()
    {
        pass = TestGame.EnterLevel<PassJD1_Service_New>(14);
        BreakSword();
        SolveFlowers();
        // Tapping _yishu after the flowers opens the climbing game.
        Tap(pass._JD1_dsyService._yishu);
        Climb();

        Pick(pass, 1400);
        Pick(pass, 1402);
        Place(pass, "hubian");
        // The sickle 1400 used at hubian gives the pole 1401.
        UseKeepingChoice(1400, pass._JD1_hb2Service.propUseButton);
        Host.Run(2);
        Assert.True(Holds(1401), "the pole");
        Tap(pass._JD1_hb2Service.returnObj);
        Place(pass, "huolu");
        // The stick 1402 used at huolu becomes the lit stick 1403.
        UseKeepingChoice(1402, pass._JD1_hlService._propuse);
        Host.Run(3);
        Assert.True(Holds(1403), "the lit stick");
        Tap(pass._JD1_hlService.returnObj);
        Place(pass, "zhizhu");
        ChooseUnlessCurrent(1403);
        // The lit stick hides _ZZ, after which the rope 1404 can be picked.
        Tap(pass._JD1_jsService._ZZ, 4);
        Assert.False(pass._JD1_jsService._ZZ.activeSelf);
        Pick(pass, 1404);
        Tap(pass._JD1_jsService.returnObj);

        // the barber takes the pole first, then the rope
        Place(pass, "jfr");
        GameObject barber = pass._JD1_hb1Service.mainObj.transform.Find("jfr").gameObject;
        ChooseUnlessCurrent(1404);
        Tap(barber);
        // The rope first is refused: the level goes on and 1404 stays held.
        Assert.False(pass.data._isGameOver);
        Assert.True(Holds(1404));
        ChooseUnlessCurrent(1401);
        Tap(barber);
        // _zhugan showing means the pole was taken, so the rope is taken next and ends the level.
        Assert.True(pass._JD1_hb1Service._zhugan.activeSelf);
        ChooseUnlessCurrent(1404);
        Tap(barber);
        Assert.True(pass.data._isGameOver);
        GameObject painting = pass._JD1_hb3Service._hua.transform.GetChild(0).GetChild(0).gameObject;
        Assert.True(Host.RunUntil(() => painting.activeInHierarchy && painting.GetComponent<UIButton>().isEnabled, 10), "the painting");

        Assert.Empty(Host.Errors);

        Tap(painting, 4);
        // The level is marked 2 at the tap, before level select is reached.
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[14]);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 5), "level select");
    }

    [Fact]
    public void The_flowers_clear_only_in_the_order_of_their_arrows()
    {
        pass = TestGame.EnterLevel<PassJD1_Service_New>(14);
        BreakSword();
        GameControl_JD1_Fneg game = pass._JD1_fengService._game;
        // Button 1 first clears nothing; button 0 clears the first flower; button 0 again, now out
        // of order, brings every flower back.
        Tap(game._Btns[1].gameObject, 0.5f);
        Assert.All(game._list_smallFlowers, f => Assert.True(f.activeSelf));
        Tap(game._Btns[0].gameObject, 0.5f);
        Assert.False(game._list_smallFlowers[0].activeSelf);
        Tap(game._Btns[0].gameObject, 0.5f);
        Assert.All(game._list_smallFlowers, f => Assert.True(f.activeSelf));

        // left unsolved, the spell button comes back to reopen it
        Tap(pass._JD1_fengService.returnObj);
        Assert.False(pass.data._is_JM1_Over);
        BreakSwordSpell();
        SolveFlowers();
        // Once solved, _yishu shows the sprite yishu_kongzhong, _ChatStates is 2 and the spell
        // button is disabled.
        Assert.Equal("yishu_kongzhong", pass._JD1_dsyService._yishu.GetComponent<UISprite>().spriteName);
        Assert.Equal(2, pass.data._ChatStates);
        Assert.False(pass._Shifa.transform.GetChild(0).GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void The_foot_climbs_a_row_only_under_the_heart_and_the_barber_waits_for_it()
    {
        pass = TestGame.EnterLevel<PassJD1_Service_New>(14);
        BreakSword();
        SolveFlowers();
        Place(pass, "jfr");
        // The barber's place stays closed before the climb.
        Assert.False(pass._JD1_hb1Service.mainObj.activeSelf);
        Tap(pass._JD1_dsyService._yishu);

        GameControl_JD1_Jm2 game = pass._JD1_jm2Service._game;
        // Chooses the side Climb would not tap, so the foot moves off the heart's column without
        // climbing and _foot_hang stays 3.
        string away = game._foot_lie < game._xin_lie ? "left" : "right";
        Tap(pass._JD1_jm2Service.mainObj.transform.Find(away).gameObject, 0.6f);
        Assert.Equal(3, game._foot_hang);
        Assert.NotEqual(game._xin_lie, game._foot_lie);
        Climb();
        Assert.Equal(0, game._foot_hang);
        // Reaching the top sets _ChatStates to 3 and lets the barber's place open.
        Assert.Equal(3, pass.data._ChatStates);
        Place(pass, "jfr");
        Assert.True(pass._JD1_hb1Service.mainObj.activeSelf);
    }

    [Fact]
    public void The_web_burns_only_with_the_stick_lit_at_the_fire()
    {
        pass = TestGame.EnterLevel<PassJD1_Service_New>(14);
        Pick(pass, 1402);
        Place(pass, "zhizhu");
        ChooseUnlessCurrent(1402);
        Tap(pass._JD1_jsService._ZZ, 4);
        // The unlit stick leaves _ZZ in place and stays held.
        Assert.True(pass._JD1_jsService._ZZ.activeSelf);
        Assert.True(Holds(1402));
        Tap(pass._JD1_jsService.returnObj);

        Place(pass, "huolu");
        UseKeepingChoice(1402, pass._JD1_hlService._propuse);
        Host.Run(3);
        Tap(pass._JD1_hlService.returnObj);
        Place(pass, "zhizhu");
        ChooseUnlessCurrent(1403);
        Tap(pass._JD1_jsService._ZZ, 4);
        Assert.False(pass._JD1_jsService._ZZ.activeSelf);
        // The lit stick is used up on the web.
        Assert.False(Holds(1403));
        Tap(pass._JD1_jsService.returnObj);

        // the fire lit one stick: reopened, it gives none again
        Place(pass, "huolu");
        Assert.False(Holds(1403));
    }

    [Fact]
    public void A_level_left_half_way_reopens_as_it_was_saved()
    {
        string save = TestGame.NewSaveFolder();
        pass = TestGame.EnterLevel<PassJD1_Service_New>(14, save);
        BreakSword();
        SolveFlowers();
        Pick(pass, 1400);
        Place(pass, "hubian");
        UseKeepingChoice(1400, pass._JD1_hb2Service.propUseButton);
        Host.Run(2);
        Tap(pass._JD1_hb2Service.returnObj);
        LeaveToMenu(5);

        pass = TestGame.EnterLevel<PassJD1_Service_New>(14, save);
        Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
        // The reload keeps the flowers solved, the spell button hidden and the sprite changed, and
        // gives back the pole without the sickle; hubian then shows neither its prop nor its use
        // button.
        Assert.True(pass.data._is_JM1_Over);
        Assert.False(pass._Shifa.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("yishu_kongzhong", pass._JD1_dsyService._yishu.GetComponent<UISprite>().spriteName);
        Assert.True(Holds(1401));
        Assert.False(Holds(1400));
        Place(pass, "hubian");
        Assert.False(pass._JD1_hb2Service._ZhuziProp.mainObj.activeSelf);
        Assert.False(pass._JD1_hb2Service.propUseButton.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
