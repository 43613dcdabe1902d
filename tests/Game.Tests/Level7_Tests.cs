using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Moves789;

// Job 15: level 7 (PassSevenService), played with the player's moves on its prefab (start/Levels/Pass7.cs).
[Collection("engine")]
public class Level7_Tests
{
	PassSevenService pass;

	void TapAt(string path, float seconds = 1) { Tap(pass.transform.Find(path).gameObject, seconds); }

	void Pick(int id) { PickUp(pass, id); }

	void Enter()
	{
		pass = TestGame.EnterLevel<PassSevenService>(7);
		PassCommonService intro = SceneService.instance.getPassCommonService();
		Assert.True(intro.mainObj.activeSelf);
		TestGame.Click(intro.juqingBT);
	}

	// the level as its save would bring it back: flags set, then rebuilt by the level's own init
	void Given(Action<PassSevenData> state)
	{
		state(pass.data);
		pass.init();
		Host.Run(1);
	}

	// ---- the puzzles, solved by their moves ----
	void GiveAtWindow(int id)
	{
		Tap(pass.winOpen);
		Use(id, pass.winService.useprop, 6);
	}

	void OpenCabinet()
	{
		Pick(700);
		Tap(pass.winClose);
		GiveAtWindow(700);
		Pick(704);
		Back(pass.winService);
		Use(704, pass.use704);
		Pick(707);
	}

	void TurnPillow(int i, int times)
	{
		for (int n = 0; n < times; n++) Tap(pass.bedService.zhengtou[i].gameObject, 0.1f);
	}

	void SayLine(Pass7DuihuaData line)
	{
		Assert.True(Host.RunUntil(() => line.think.mainObj.activeSelf && line.think.label.text == line.str, 10), line.str);
		if (line.id == -1) Tap(line.think.mainObj);
		else Tap(pass.itembt[line.id].gameObject);
	}

	[Fact]
	public void PlaysFromOpeningToEnd_ThenTheNextLevelOpens()
	{
		Enter();
		OpenCabinet();
		TapAt("bed");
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
		Tap(drawers.closeL);
		Tap(drawers.openL.transform.Find("box").gameObject);
		Use(706, pass.heziService.useprop);
		Use(707, pass.heziService.useprop);
		Pick(702);
		Back(pass.heziService);
		Tap(drawers.closeR);
		Tap(drawers.openR.transform.Find("sewingBox").gameObject);
		Pick(708);
		Pick(709);
		Pick(710);
		Back(pass.sphService);
		Back(drawers);

		TapAt("frame");
		Use(708, pass.jiaziService.usefeng);
		Use(709, pass.jiaziService.usefeng);
		Use(710, pass.jiaziService.usefeng);
		Use(702, pass.jiaziService.useshoupa);
		Pick(703);
		Back(pass.jiaziService);

		GiveAtWindow(703);
		Tap(pass.winService.guhe);
		foreach (Pass7DuihuaData line in pass.duihuaData) SayLine(line);
		Assert.True(pass.data.isNPCJieMi);
		Pick(711);
		Use(711, pass.use711, 16);
		Tap(pass.zynState[4].transform.Find("letter").gameObject);
		Back(pass.overxingService);
		Assert.True(Host.RunUntil(() => !pass.zhedaoDoor.activeSelf, 10));
		Tap(pass.closeDoor);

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
		Assert.Equal(new[] { 0, 0 }, pass.data.ztIndex);
		Back(pass.bedService);

		OpenCabinet();
		TapAt("bed");
		TurnPillow(0, 3);
		TurnPillow(1, 2);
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
		Given(d => d.propList.AddRange(new[] { 700, 704, 706, 707, 708, 709, 710, 702 }));
		Tap(pass.winClose);
		Tap(pass.winOpen);
		Use(704, pass.winService.useprop);
		Assert.True(Holds(704));
		Assert.False(pass.data.use700);
		Use(700, pass.winService.useprop, 6);
		Assert.True(pass.winService.prop704705.activeInHierarchy);
		Back(pass.winService);

		TapAt("drawers");
		Tap(pass.choutiService.closeL);
		Tap(pass.choutiService.openL.transform.Find("box").gameObject);
		Pass7Hezi box = pass.heziService;
		Use(708, box.useprop);
		Assert.Equal("被锁住了", GuidanceNotesService.instance.contentLabel.text);
		Use(706, box.useprop);
		Assert.True(box.yuL.activeSelf);
		Assert.False(box.open.activeSelf);
		Use(707, box.useprop);
		Assert.True(box.open.activeInHierarchy);
		Back(box);
		Back(pass.choutiService);

		TapAt("frame");
		pass7Jiazi frame = pass.jiaziService;
		Use(708, frame.usefeng);
		Use(709, frame.usefeng);
		Assert.True(frame.feng.enabled);
		Assert.False(frame.useshoupa.gameObject.activeSelf);
		Use(710, frame.usefeng);
		Use(702, frame.useshoupa);
		Assert.True(pass.propButtonServices.First(p => p.propId == 703).gameObject.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void Talk_AWrongAnswerKeepsTheQuestion_TheRightOneMovesOn()
	{
		Enter();
		Given(d => d.use703 = true);
		Tap(pass.winClose);
		Tap(pass.winOpen);
		Tap(pass.winService.guhe);
		Pass7DuihuaData[] lines = pass.duihuaData;
		int question = Array.FindIndex(lines, l => l.id != -1);
		for (int i = 0; i < question; i++) SayLine(lines[i]);

		Assert.True(Host.RunUntil(() => pass.duihuaObj.activeSelf, 10));
		Tap(pass.itembt[(lines[question].id + 1) % 3].gameObject, 3);
		Assert.True(pass.duihuaObj.activeSelf);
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
		pass = Reenter(pass);
		Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
		Assert.True(Holds(707));
		Assert.False(Holds(704));
		Assert.True(pass.hua704.activeSelf);
		Assert.False(pass.use704.activeSelf);
		Assert.Equal("zhentou_2", pass.zt1.spriteName);
		Tap(pass.winOpen);
		Assert.True(pass.winService.prop704705.activeInHierarchy);
		NoErrors();
	}
}

// The player's moves in levels 7-9: taps on what is on screen, items chosen in the inventory bar.
public static class Moves789
{
	public static void Tap(GameObject go, float seconds = 1)
	{
		Assert.True(go.activeInHierarchy, go.name + " is not on screen");
		Host.Click(go);
		Host.Run(seconds);
	}

	public static void PickUp(PassManageService pass, int id)
	{
		Tap(pass.propButtonServices.First(p => p.propId == id).gameObject);
		Assert.True(Holds(id) || !pass.propButtonServices.First(p => p.propId == id).isAddToPropColumn, "picked " + id);
	}

	// chooses the item in the inventory bar, then taps where it is used
	public static void Use(int id, Component target, float seconds = 1) { Use(id, target.gameObject, seconds); }
	public static void Use(int id, GameObject target, float seconds = 1)
	{
		InventoryItemUI slot = InventoyUIManager.instance.itemUIs.First(s => s.item != null && s.item.Inventory.Id == id);
		Host.Click(slot.gameObject);
		Assert.Equal(id, InventoryManager.instance.curChooseItem.Inventory.Id);
		Tap(target, seconds);
	}

	public static bool Holds(int id) { return InventoryManager.instance.inventoryItemList.Any(i => i.Inventory.Id == id); }

	public static void Back(ViewWindowService w) { Tap(w.returnObj.transform.Find("back").gameObject); }

	public static void NoErrors() { Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors)); }

	// back to the menu and into the level again, as the player does after leaving it half-way
	public static T Reenter<T>(T pass) where T : PassManageService
	{
		DeskService.instance.setPassToMainView();
		Assert.True(Host.RunUntil(TestGame.MenuShown, 10));
		DeskService.instance.setNextView(ChangeViewType.MainToPass);
		Assert.True(Host.RunUntil(() => TestGame.Level() is T p && p != pass && p.mainObj.activeInHierarchy, 10));
		return (T)TestGame.Level();
	}
}
