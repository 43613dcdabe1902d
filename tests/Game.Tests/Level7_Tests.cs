/*
 * Plays level 7 through the engine host by tapping its scene objects and using items on its use
 * spots, and checks the level's data and visible objects. Enter opens the level and dismisses the
 * story intro. Given writes flags straight into the data and reruns the level's init, so a test
 * can start mid-level. The puzzle helpers chain the item trail: the window gives and takes items,
 * the cabinet, bed, drawers and frame each pass one on, and the talk is answered line by line.
 * Moves89 adds the pick-up and back moves shared with levels 8 and 9.
 */
using System;
using UnityEngine;
using Xunit;
using static Moves789;
using static TestGame;

// Level 7 (PassSevenService), played with the player's moves on its prefab (start/Levels/Pass7.cs).
[Collection("engine")]
public class Level7_Tests
{
	PassSevenService pass;

	/// <summary>
	/// The path is resolved under the level's own transform, for objects that have no service
	/// field.
	/// </summary>
	void TapAt(string path, float seconds = 1) { TapShown(pass.transform.Find(path).gameObject, seconds); }

	void Pick(int id) { PickUp(pass, id); }

	void Enter()
	{
		pass = TestGame.EnterLevel<PassSevenService>(7);
		PassCommonService intro = SceneService.instance.getPassCommonService();
		// The story intro panel must be showing on entry; its juqingBT button then dismisses it.
		Assert.True(intro.mainObj.activeSelf);
		TestGame.Click(intro.juqingBT);
	}

	// the level as its save would bring it back: flags set, then rebuilt by the level's own init
	void Given(Action<PassSevenData> state)
	{
		// Flags are set before init, so init rebuilds the scene as a reload would.
		state(pass.data);
		pass.init();
		Host.Run(1);
	}

	// ---- the puzzles, solved by their moves ----
	void GiveAtWindow(int id)
	{
		TapShown(pass.winOpen);
		// Six seconds give the window exchange time to finish.
		UseShown(id, pass.winService.useprop, 6);
	}

	void OpenCabinet()
	{
		// 700 at the window yields 704, and 704 at use704 yields 707.
		Pick(700);
		TapShown(pass.winClose);
		GiveAtWindow(700);
		Pick(704);
		Back(pass.winService);
		UseShown(704, pass.use704);
		Pick(707);
	}

	void TurnPillow(int i, int times)
	{
		// Each tap turns the pillow one step, with 0.1 seconds between taps.
		for (int n = 0; n < times; n++) TapShown(pass.bedService.zhengtou[i].gameObject, 0.1f);
	}

	void SayLine(Pass7DuihuaData line)
	{
		// Waits up to 10 seconds for the bubble to show this exact line.
		Assert.True(Host.RunUntil(() => line.think.mainObj.activeSelf && line.think.label.text == line.str, 10), line.str);
		// An id of -1 means the line is moved on by tapping the bubble; any other id is the answer
		// button at that index.
		if (line.id == -1) TapShown(line.think.mainObj);
		else TapShown(pass.itembt[line.id].gameObject);
	}

	[Fact]
	public void PlaysFromOpeningToEnd_ThenTheNextLevelOpens()
	{
		Enter();
		OpenCabinet();
		TapAt("bed");
		// Four turns on pillow 0 and two on pillow 1 are the positions the pillow test confirms as
		// solved.
		TurnPillow(0, 4);
		TurnPillow(1, 2);
		Host.Run(2);
		Back(pass.bedService);
		Pick(701);
		GiveAtWindow(701);
		Pick(706);
		Back(pass.winService);

		pass7chouti drawers = pass.choutiService;
		TapAt("drawers");
		TapShown(drawers.closeL);
		TapShown(drawers.openL.transform.Find("box").gameObject);
		UseShown(706, pass.heziService.useprop);
		UseShown(707, pass.heziService.useprop);
		Pick(702);
		Back(pass.heziService);
		TapShown(drawers.closeR);
		TapShown(drawers.openR.transform.Find("sewingBox").gameObject);
		Pick(708);
		Pick(709);
		Pick(710);
		Back(pass.sphService);
		Back(drawers);

		TapAt("frame");
		UseShown(708, pass.jiaziService.usefeng);
		UseShown(709, pass.jiaziService.usefeng);
		UseShown(710, pass.jiaziService.usefeng);
		UseShown(702, pass.jiaziService.useshoupa);
		Pick(703);
		Back(pass.jiaziService);

		GiveAtWindow(703);
		TapShown(pass.winService.guhe);
		// Every line of duihuaData, including the questions, is answered in order, and that sets
		// isNPCJieMi.
		foreach (Pass7DuihuaData line in pass.duihuaData) SayLine(line);
		Assert.True(pass.data.isNPCJieMi);
		Pick(711);
		// 16 seconds cover the long sequence after 711 is used.
		UseShown(711, pass.use711, 16);
		TapShown(pass.zynState[4].transform.Find("letter").gameObject);
		Back(pass.overxingService);
		Assert.True(Host.RunUntil(() => !pass.zhedaoDoor.activeSelf, 10));
		TapShown(pass.closeDoor);

		// Up to 30 seconds for the level to be marked finished (state 2).
		Assert.True(Host.RunUntil(() => DeskService.instance.mainData.passStateDic[7] == 2, 30));
		PassCommonService result = SceneService.instance.getPassCommonService();
		Assert.True(Host.RunUntil(() => result.resultObj.activeInHierarchy, 5));
		TestGame.Click(result.nextBT, 3);
		Assert.IsType<PassEightService>(TestGame.Level());
		Assert.Equal(8, DeskService.instance.mainData.curLeave);
		NoErrors();
	}

	[Fact]
	public void Pillows_TurnOnlyOnceTheCabinetIsOpen_AndLieRightAtFourAndTwo()
	{
		Enter();
		TapAt("bed");
		TurnPillow(0, 2);
		// Before the cabinet is open the pillow taps change nothing, so ztIndex stays 0, 0.
		Assert.Equal(new[] { 0, 0 }, pass.data.ztIndex);
		Back(pass.bedService);

		OpenCabinet();
		TapAt("bed");
		TurnPillow(0, 3);
		TurnPillow(1, 2);
		// Three turns show sprite zhentou_3; the fourth, with pillow 1 already at 2, sets isBed.
		Assert.Equal("zhentou_3", pass.bedService.zhengtou[0].normalSprite);
		Assert.False(pass.data.isBed);
		TurnPillow(0, 1);
		Assert.True(pass.data.isBed);
		TurnPillow(1, 1);
		Assert.Equal(new[] { 4, 2 }, pass.data.ztIndex);
		Host.Run(2);
		Back(pass.bedService);
		Assert.True(pass.shoupaozi.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void Items_FitOnlyTheirPlace_WindowTakesHandkerchiefs_BoxBothJades_FrameAllThreadsThenCloth()
	{
		Enter();
		// Puts these items in the bag through Given instead of playing for them.
		Given(d => d.propList.AddRange(new[] { 700, 704, 706, 707, 708, 709, 710, 702 }));
		TapShown(pass.winClose);
		TapShown(pass.winOpen);
		UseShown(704, pass.winService.useprop);
		// 704 at the window is refused and stays in the bag, and use700 is still unset.
		Assert.True(Holds(704));
		Assert.False(pass.data.use700);
		UseShown(700, pass.winService.useprop, 6);
		Assert.True(pass.winService.prop704705.activeInHierarchy);
		Back(pass.winService);

		TapAt("drawers");
		TapShown(pass.choutiService.closeL);
		TapShown(pass.choutiService.openL.transform.Find("box").gameObject);
		Pass7Hezi box = pass.heziService;
		UseShown(708, box.useprop);
		// A thread used on the box gives only the note; 706 places one jade, and 707 opens the
		// box.
		Assert.Equal("被锁住了", Note());
		UseShown(706, box.useprop);
		Assert.True(box.yuL.activeSelf);
		Assert.False(box.open.activeSelf);
		UseShown(707, box.useprop);
		Assert.True(box.open.activeInHierarchy);
		Back(box);
		Back(pass.choutiService);

		TapAt("frame");
		pass7Jiazi frame = pass.jiaziService;
		UseShown(708, frame.usefeng);
		UseShown(709, frame.usefeng);
		Assert.True(frame.feng.enabled);
		// Two threads set the frame's feng but don't yet show the cloth spot, which needs all
		// three.
		Assert.False(frame.useshoupa.gameObject.activeSelf);
		UseShown(710, frame.usefeng);
		UseShown(702, frame.useshoupa);
		Assert.True(Prop(pass, 703).gameObject.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void Talk_AWrongAnswerKeepsTheQuestion_TheRightOneMovesOn()
	{
		Enter();
		Given(d => d.use703 = true);
		TapShown(pass.winClose);
		TapShown(pass.winOpen);
		TapShown(pass.winService.guhe);
		Pass7DuihuaData[] lines = pass.duihuaData;
		// The first line with an answer id is the question.
		int question = Array.FindIndex(lines, l => l.id != -1);
		for (int i = 0; i < question; i++) SayLine(lines[i]);

		Assert.True(Host.RunUntil(() => pass.duihuaObj.activeSelf, 10));
		// (id + 1) % 3 picks a different one of the three answer buttons; for id 2 it taps button
		// 0.
		TapShown(pass.itembt[(lines[question].id + 1) % 3].gameObject, 3);
		Assert.True(pass.duihuaObj.activeSelf);
		// A wrong answer keeps the dialogue open and the question shown.
		Assert.Equal(lines[question].str, lines[question].think.label.text);
		SayLine(lines[question]);
		Assert.True(Host.RunUntil(() => lines[question + 1].think.label.text == lines[question + 1].str, 10));
		Assert.False(pass.duihuaObj.activeSelf);
		NoErrors();
	}

	[Fact]
	public void LeftHalfWay_ReopensAsSaved()
	{
		Enter();
		OpenCabinet();
		TapAt("bed");
		TurnPillow(0, 2);
		Back(pass.bedService);
		// After reentry no intro is shown, and the saved bag, items and pillow state come back.
		pass = Reenter(pass);
		Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
		Assert.True(Holds(707));
		Assert.False(Holds(704));
		Assert.True(pass.hua704.activeSelf);
		Assert.False(pass.use704.activeSelf);
		// Pillow 0 turned twice shows zhentou_2.
		Assert.Equal("zhentou_2", pass.zt1.spriteName);
		TapShown(pass.winOpen);
		Assert.True(pass.winService.prop704705.activeInHierarchy);
		NoErrors();
	}
}

// The player's moves in levels 7-9 besides TestGame's: a prop taken where it lies, a view left by its back button.
public static class Moves789
{
	public static void PickUp(PassManageService pass, int id)
	{
		TapShown(Prop(pass, id).gameObject);
		// A pick passes when the id is in the bag, or when the prop is not meant for the bag
		// (isAddToPropColumn false).
		Assert.True(Holds(id) || !Prop(pass, id).isAddToPropColumn, "picked " + id);
	}

	/// <summary>
	/// The back button is the "back" child of the view's returnObj.
	/// </summary>
	public static void Back(ViewWindowService w) { TapShown(w.returnObj.transform.Find("back").gameObject); }
}
