/*
 * Plays level 1 through taps and item uses, both end to end and stage by stage. The static helpers
 * Open, Gather, LightStove, MakeTea and MakeShield each cover one stage, and the play-through
 * calls them in that order because each stage uses the items and flags the one before it leaves.
 * The facts check which order the level accepts, which item ids are held after each stage, and
 * that a save reopened halfway restores the room and plays on.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 1 (PassOneService) — the stove, the tea, the shield and the letter, with its guide.
[Collection("engine")]
public class Level1_Tests
{
	/// <summary>
	/// Items are used on this inner stove object, not on the enter button that LightStove taps
	/// first to open the stove view.
	/// </summary>
	static GameObject Stove(PassOneService pass) { return pass.huoluBig_Obj.transform.Find("stove").gameObject; }

	// the text of the thought bubble over a character, or null
	static string Thought(Transform at)
	{
		TishiAnimation_Think think = at.GetComponentInChildren<TishiAnimation_Think>();
		// Returns null while the bubble is hidden, so a label left from an earlier bubble is never
		// read.
		return think != null && think.mainObj.activeSelf ? think.label.text : null;
	}

	// ---- the level's steps, as the player takes them ----
	static PassOneService Open()
	{
		var pass = TestGame.EnterLevel<PassOneService>(1);
		// The guide shows only after the intro, hence the long wait.
		Assert.True(Host.RunUntil(() => pass.XinshouYD.MainObj.activeSelf, 40), "the guide after the intro");
		Assert.False(pass.data.isFirtInPass);
		Tap(pass.XinshouYD.YinDaoPlane, "no");
		return pass;
	}

	static void Gather(PassOneService pass)
	{
		Tap(pass.dashaoyeHeadBtn.gameObject);
		Pick(Prop(pass, 100));
		Tap(pass.dashaoyeBigObj, "leave");
		// The play-through expects Held, unsorted, in this pickup order, with 107 from the teapot
		// picked last.
		foreach (int wood in new[] { 102, 104, 105, 106 }) Pick(Prop(pass, wood));
		Pick(pass.chahuService);
	}

	static void LightStove(PassOneService pass)
	{
		Tap(pass.enterHuoluViewBtn.gameObject);
		foreach (int wood in new[] { 102, 104, 105, 106 }) Use(wood, Stove(pass));
		// The flint goes last: the stove keeps refusing it until all four logs are in.
		Use(100, Stove(pass));
		Host.Run(3);
	}

	static void MakeTea(PassOneService pass)
	{
		// The teapot is used on the stove's enter button, and boiling takes time, so the flag is
		// polled rather than checked at once.
		Use(107, pass.enterHuoluViewBtn.gameObject);
		Assert.True(Host.RunUntil(() => pass.data.isGetHotTea, 5), "the water boils");
		Tap(pass.chahuService.button.gameObject);
		Assert.True(Host.RunUntil(() => pass.data.isFillCup, 5), "the cup is filled");
		// Picking the cup gives 108 and clears the tray for the vine in MakeShield.
		Pick(pass.cupService);
	}

	static void MakeShield(PassOneService pass)
	{
		Tap(pass.tengtiaoSmallObj);
		Pick(Prop(pass, 103));
		Tap(pass.tengtiaoBigObj, "leave");
		Use(103, pass.tuoPanObj);
		Pick(Prop(pass, 101));
	}

	[Fact]
	public void Level1_PlaysFromIntroToTheLetter_ThenLevel2()
	{
		var pass = TestGame.EnterLevel<PassOneService>(1);
		Assert.True(Host.RunUntil(() => pass.XinshouYD.MainObj.activeSelf, 40), "the guide after the intro");
		Pass1XinshouYD guide = pass.XinshouYD;
		Tap(guide.YinDaoPlane, "ok");
		Tap(guide.BtnObj, "right");
		// Tapping "right" moves the guide on to the second child of its background.
		Assert.True(guide.BgObj.transform.GetChild(1).gameObject.activeSelf);
		Tap(guide.BtnObj, "quit");
		Assert.False(guide.MainObj.activeSelf);

		Gather(pass);
		Assert.Equal(new[] { 100, 102, 104, 105, 106, 107 }, Held(sorted: false));
		LightStove(pass);
		Assert.True(pass.fireObj.activeSelf);
		Assert.False(pass.huoluBig_Obj.activeSelf);
		MakeTea(pass);
		MakeShield(pass);
		Assert.True(pass.dunpaiObjOnDesk.activeSelf);
		Use(101, pass.shou_erxiaojie[0]);
		Assert.True(pass.dunpaiObjOnHand.activeSelf);
		Use(108, pass.dashaoyeHeadBtn.gameObject);
		Assert.True(pass.data.isDrunk);
		// Every gathered item, plus the vine, the shield and the cup, has been used up by this
		// point.
		Assert.Empty(Held(sorted: false));

		// the daughter strikes, the son's sword breaks and the letter drops; reading it ends the level
		Tap(pass.shou_erxiaojie[0]);
		// Gives the strike time to play before the broken sword is checked.
		Host.Run(1);
		Assert.True(pass.duanjianDropObj.activeSelf);
		Tap(pass.emailObj);
		Assert.True(pass.emailBigObj.activeSelf);
		Tap(pass.emailBigObj, "leave");
		// A state of 2 marks level 1 as finished.
		Assert.Equal(2, DeskService.instance.mainData.passStateDic[1]);
		PassCommonService common = SceneService.instance.getPassCommonService();
		Assert.True(Host.RunUntil(() => common.resultObj.activeInHierarchy, 5), "the result panel");
		NoErrors();
		Tap(common.nextBT.gameObject);
		Assert.True(Host.RunUntil(() => TestGame.Level() is PassTwoService two && two.mainObj.activeInHierarchy, 5), "level 2 opens");
		Assert.Equal(2, DeskService.instance.mainData.curLeave);
	}

	[Fact]
	public void Level1_Stove_TakesAllFourLogsBeforeTheFlint()
	{
		PassOneService pass = Open();
		Gather(pass);
		Tap(pass.enterHuoluViewBtn.gameObject);
		Use(100, Stove(pass));
		// Neither the flint nor the teapot is taken before the logs.
		Use(107, Stove(pass));
		foreach (int wood in new[] { 102, 104, 105 }) Use(wood, Stove(pass));
		Use(100, Stove(pass));
		Assert.False(pass.data.isFired);
		// Three logs are counted, yet the flint is still refused and stays in hand.
		Assert.Equal(3, pass.data.added_MutouCount);
		Assert.Contains(100, Held(sorted: false));

		Use(106, Stove(pass));
		Use(100, Stove(pass));
		Assert.True(pass.data.isFired);
		Assert.True(pass.mucaiObjs.All(m => m.activeSelf));
		Assert.Equal(new[] { 107 }, Held(sorted: false));
		NoErrors();
	}

	[Fact]
	public void Level1_TeaShieldAndFight_WaitForTheirTurn()
	{
		PassOneService pass = Open();
		Gather(pass);
		// cold water does not pour; the tray is held down by the cup
		Tap(pass.cupService.button.gameObject);
		// The cup is tapped before the stove is lit, so the water is still cold.
		Assert.False(pass.data.isFillCup);
		Tap(pass.tengtiaoSmallObj);
		Pick(Prop(pass, 103));
		Tap(pass.tengtiaoBigObj, "leave");
		Use(103, pass.tuoPanObj);
		// The vine is refused while the cup still stands on the tray.
		Assert.False(pass.data.isMadeDunpai);
		Assert.Contains(103, Held(sorted: false));

		LightStove(pass);
		MakeTea(pass);
		Use(103, pass.tuoPanObj);
		Pick(Prop(pass, 101));
		// the son wants tea, the daughter a shield: other items are turned down
		Use(101, pass.dashaoyeHeadBtn.gameObject);
		Assert.False(pass.data.isDrunk);
		Assert.Contains(Thought(pass.tishiThinkTransform_Dashaoye), pass.dashaoyeThinkStr);
		Use(108, pass.shou_erxiaojie[0]);
		Assert.False(pass.data.isGetDunpai);
		Assert.Contains(Thought(pass.tishiThinkTransform_Erxiaojie), pass.erxiaojieThinkStr);

		// with the shield but before the son has drunk, she does not strike
		Use(101, pass.shou_erxiaojie[0]);
		// She has the shield, but the son has not drunk yet, so this tap drops no letter.
		Tap(pass.shou_erxiaojie[0]);
		Assert.False(pass.data.isGetEmail);
		Use(108, pass.dashaoyeHeadBtn.gameObject);
		Tap(pass.shou_erxiaojie[0]);
		Host.Run(1);
		Assert.True(pass.data.isGetEmail);
		Assert.True(pass.emailObj.activeSelf);
		NoErrors();
	}

	[Fact]
	public void Level1_LeftHalfWay_ReopensFromItsSave()
	{
		PassOneService pass = Open();
		Gather(pass);
		LightStove(pass);
		MakeTea(pass);
		// Leaves and reopens the level from its save; the fire, logs, flint and filled cup are
		// expected to come back as they were.
		pass = Reenter(pass, 5);
		Host.Run(1);
		Assert.False(pass.taoshuObj.activeSelf);
		Assert.True(pass.fireObj.activeSelf);
		Assert.True(pass.mucaiObjs.All(m => m.activeSelf));
		Assert.False(Prop(pass, 100).mainObj.activeSelf);
		// An alpha of 1 means the saved cup is shown full.
		Assert.True(pass.cupService.waterFill.alpha == 1);
		Assert.Equal(new[] { 108 }, Held(sorted: false));

		// and plays on from there
		MakeShield(pass);
		Use(101, pass.shou_erxiaojie[0]);
		Use(108, pass.dashaoyeHeadBtn.gameObject);
		Tap(pass.shou_erxiaojie[0]);
		Host.Run(1);
		Tap(pass.emailObj);
		Tap(pass.emailBigObj, "leave");
		Assert.Equal(2, DeskService.instance.mainData.passStateDic[1]);
		NoErrors();
	}
}
