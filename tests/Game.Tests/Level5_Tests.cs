/*
 * Plays level 5 through the engine host with simulated taps, drags and swipes on the level's own
 * prefab objects, and checks the level's data after each step. Every test enters the level fresh
 * through TestGame. Some tests reach a later puzzle by playing the earlier ones; others write
 * items or counters into the data and then reenter, so that the save brings the state back. The
 * private helpers turn each player move into input: pick, slide the frame, dial the lock, slide
 * blocks, take a herb, open the door. Lv56Moves holds the close, swipe and reenter moves shared
 * with the level 6 tests. The tests share the "engine" collection, so xUnit runs them one after
 * another.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Lv56Moves;
using static TestGame;

// Level 5 (the young master's room): start/Levels/Pass5.cs holds its prefab wiring and answers.
[Collection("engine")]
public class Level5_Tests
{
	/// <summary>
	/// Each test sets this on entering and again after every Reenter, so the helpers act on the
	/// level instance the reload produced.
	/// </summary>
	PassFiveService pass;
	/// <summary>
	/// Reads through pass on every access, so it follows pass when a test reassigns it.
	/// </summary>
	PassFiveData Data => pass.data;

	[Fact]
	public void PlaysFromOpeningToEnd()
	{
		pass = TestGame.EnterLevel<PassFiveService>(5);
		Assert.False(Data.isFirstInPass);
		// Takes the first five loose props before any puzzle; the sixth, at index 5, only becomes
		// reachable in the floor hole and is picked there.
		foreach (PropButtonService prop in pass.propButtonServices.Take(5)) Pick(prop);

		// the window: the knife frees the pole, the pole mends the ladder, the ladder moves along the wall
		TapShown(pass.chuanghuService.windowCloseObj);
		Assert.True(Data.isOpenWindow);
		// The first tap on the closed window opens it, and the tap on the open window enters the
		// window view, where item 502 is used.
		TapShown(pass.chuanghuService.windowOpenObj);
		UseShown(502, pass.windowService.propUseDaoBtService);
		// Using 502 in the window view frees 503, which shows up as picked in propHadPickupDic.
		Assert.True(Data.propHadPickupDic[503]);
		Close(pass.windowService);
		UseShown(503, pass.usePropZhuganBtService);
		Assert.True(Data.isXiufuTizi);
		// Two taps on the mended ladder take it to position 2, where its local x is 200.
		TapShown(pass.tizhiObjs[1]);
		TapShown(pass.tizhiObjs[1]);
		Assert.Equal(2, Data.tizhiPosId);
		Assert.Equal(new Vector3(200, 0, 0), pass.tizhiObjs[1].transform.localPosition);

		// the frame slid to its mark, then the bookcase lock, whose drawer holds the pick
		SlideFrame(123);
		// 123 units is the same total the lock test reaches in two swipes of 60 and 63, and it
		// lands on the frame's end value.
		Assert.Equal(0.614f, Data.hkPosBi);
		OpenBookcaseLock();
		// SetDials stops turning as soon as the lock reports open, so the final check sees both
		// the lock and the bookcase flags.
		SetDials(GameWorld.Pass5LockValues);
		Assert.True(Data.isGameOver_bookcaseLock && Data.isOpenBookcase);
		Pick(pass.bookcaseService.propLtBtService);
		Close(pass.bookcaseService);

		// the floor: three pots smashed, three strokes of the pick, the furnace pot found in the hole
		foreach (int pot in new[] { 500, 521, 522 }) UseShown(pot, pass.use_Dsy);
		UseShown(501, pass.use501);
		// Three strokes of the pick raise zadiCount from 3 to 6, which uncovers the hole with the
		// furnace pot.
		for (int i = 0; i < 3; i++) TapShown(pass.langtouObj);
		Assert.Equal(6, Data.zadiCount);
		Pick(pass.propButtonServices[5]);
		// Both 520 and 523 go to the same furnace spot; the floor test uses them in the opposite
		// order and reaches the same lit furnace.
		UseShown(520, pass.use520);
		UseShown(523, pass.use520);

		// the sliding blocks open the cabinet; a herb burnt, the four for the door taken
		TapShown(pass.hrdGaibanObj);
		SolveBlocks();
		Assert.True(Data.isGameOver_hrd);
		// The cabinet button is found by name under mainObj, not through a service field.
		TapShown(pass.mainObj.transform.Find("bt_yaogui").gameObject);
		// TakeHerb maps herb 505 to drawer and prop button 1.
		TakeHerb(505);
		Close(pass.yaoguiGameService);
		TapShown(pass.enterBT);
		UseShown(505, pass.ttmGameService.propUseBtService);
		// Four seconds let the burning finish before 505 is recorded in useSuccessYaoList.
		Host.Run(4);
		Assert.Equal(new[] { 505 }, Data.useSuccessYaoList);
		Close(pass.ttmGameService);
		TapShown(pass.mainObj.transform.Find("bt_yaogui").gameObject);
		foreach (int herb in GameWorld.Pass5DoorHerbs) TakeHerb(herb);
		Close(pass.yaoguiGameService);

		// the stone door under the floor: the four herbs on the tongues open it, and the level ends
		OpenDoor();
		// Herb i of Pass5DoorHerbs goes on tongue i, so the order of the array matters.
		for (int i = 0; i < 4; i++) UseShown(GameWorld.Pass5DoorHerbs[i], pass.shidongService.propUses[i]);
		Assert.True(Data.isGameOver);
		// passStateDic[5] reaching 2 is what this test accepts as the level being finished; the
		// host runs frames for up to 10 seconds waiting for it.
		Assert.True(Host.RunUntil(() => DeskService.instance.mainData.passStateDic[5] == 2, 10), "level 5 finished");
		PassCommonService result = SceneService.instance.getPassCommonService();
		Assert.True(Host.RunUntil(() => result.resultObj.activeInHierarchy, 5), "result panel");
		NoErrors();
		TestGame.Click(result.nextBT, 3);
		Assert.True(Host.RunUntil(() => TestGame.Level() is Pass6_NewService p6 && p6.mainObj.activeInHierarchy, 10), "level 6 opened");
	}

	[Fact]
	public void BookcaseLockOpensOnlyWithTheFrameAtItsMarkAndTheRightDials()
	{
		pass = TestGame.EnterLevel<PassFiveService>(5);
		OpenBookcaseLock();
		SetDials(GameWorld.Pass5LockValues);
		// The right dials alone don't open the lock while the frame is still at its start.
		Assert.False(Data.isGameOver_bookcaseLock);
		// Leaving through the lock's return button keeps the dial positions that are checked
		// later.
		TapShown(pass.bookcaseLockService.returnObj);
		Close(pass.bookcaseService);

		SlideFrame(60);
		// A 60-unit swipe brings the ratio to about 0.30.
		Assert.InRange(Data.hkPosBi, 0.29f, 0.31f);
		// The frame's x follows -300 + 200 × ratio; at 0.30 that gives -240.
		Assert.Equal(-300 + 200 * Data.hkPosBi, pass.huakuangObj.transform.localPosition.x, 2);
		SlideFrame(63);
		// The second swipe of 63 units brings the total to 123, which lands exactly on the end
		// value, and the frame snaps to the third mark transform.
		Assert.Equal(PassFiveDictoryTable.EndValue_hkPosBi, Data.hkPosBi);
		Assert.Equal(pass.hkTransforms[2].localPosition, pass.huakuangObj.transform.localPosition);

		// the dials were kept: the lock opens as it is shown again, and the drawer with it
		TapShown(pass.mainObj.transform.Find("bt_bookcase").gameObject);
		// Reopening the lock with the kept dials and the frame at its mark opens it without
		// turning a wheel; two seconds let the drawer appear.
		TapShown(pass.bookcaseService.lockBtObj);
		Host.Run(2);
		Assert.True(Data.isGameOver_bookcaseLock && Data.isOpenBookcase);
		Assert.False(pass.bookcaseService.lockBtObj.activeSelf);
		Assert.True(pass.bookcaseService.propLtBtService.gameObject.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void SlidingBlocksStopAtTheFirstBlockAndFreeTheMasterThroughCellThree()
	{
		pass = TestGame.EnterLevel<PassFiveService>(5);
		TapShown(pass.hrdGaibanObj);
		// The skip button stays hidden unless the "finish" player preference is set, as the
		// cabinet test does.
		Assert.False(pass.hrdGameService.Jump.gameObject.activeSelf, "no skip in a first run");
		// at is the data's own array, so reading it after each Slide shows the block's new cell.
		int[] at = Data.qiPosIds_hrd;
		Slide(9, 0, 0.3f);
		// A drag of only 0.3 of a cell leaves block 9 in cell 27.
		Assert.Equal(27, at[9]);
		Slide(9, 0, -1);
		// A full cell upward (-1) takes block 9 from cell 27 to 21.
		Assert.Equal(21, at[9]);
		Slide(1, -1, 0);
		Assert.Equal(2, at[1]);
		Slide(0, 1, 0);
		Assert.Equal(16, at[0]);
		Slide(9, 0, -1);
		Assert.Equal(9, at[9]);
		// Block 9 is stopped at cell 9 by the first block still in its way, and the puzzle stays
		// unsolved.
		Assert.False(Data.isGameOver_hrd);

		// Block 2 moves down to cell 19 and block 1 left to cell 0, clearing the way; block 9's
		// last slide then ends the puzzle, and three seconds let the end animation run.
		Slide(2, 0, 1);
		Assert.Equal(19, at[2]);
		Slide(1, -1, 0);
		Assert.Equal(0, at[1]);
		Slide(9, 0, -1);
		Host.Run(3);
		Assert.True(Data.isGameOver_hrd);
		Assert.False(pass.hrdGameService.mainObj.activeSelf);
		Assert.False(pass.hrdGaibanObj.activeSelf);
		// On success the cover panel is moved aside to x -320.
		Assert.Equal(new Vector3(-320, 0, 0), pass.gaibanMoveObj.transform.localPosition);
		NoErrors();
	}

	[Fact]
	public void FloorBreaksUnderThreePotsAndThePickAndTheFurnaceTakesFireAndPot()
	{
		pass = TestGame.EnterLevel<PassFiveService>(5);
		// Hold only writes to the data; the reentry makes the level rebuild the bag and the room
		// from the save.
		Hold(500, 501, 520, 521, 522);
		pass = Reenter<PassFiveService>(5);

		UseShown(520, pass.use_Dsy);
		// 520 at the pot spot gives only the boy's thought and doesn't count toward zadiCount.
		Assert.Equal(0, Data.zadiCount);
		Assert.Equal("还要砸更多东西才能平息我的怒火", pass.tishiAnimationThink_boy.label.text);
		UseShown(500, pass.use_Dsy);
		UseShown(521, pass.use_Dsy);
		// After two pots the hole's second child is shown, but the pot button dsy_bt is not yet.
		Assert.True(pass.didong.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(pass.dsy_bt.activeSelf);
		UseShown(522, pass.use_Dsy);
		Assert.Equal(3, Data.zadiCount);
		Assert.False(pass.use_Dsy.gameObject.activeSelf);
		// The third pot hides the use spot and shows dsy_bt.
		Assert.True(pass.dsy_bt.activeSelf);

		// The pick spot stays hidden until the pick 501 is used.
		Assert.False(pass.langtouObj.activeSelf);
		UseShown(501, pass.use501);
		for (int i = 0; i < 3; i++) TapShown(pass.langtouObj);
		Assert.Equal(6, Data.zadiCount);
		Assert.False(pass.langtouObj.activeSelf);
		// At zadiCount 6 the stone-door button under the hole's sixth child appears.
		Assert.True(pass.didong.transform.GetChild(5).Find("bt_shidong").gameObject.activeInHierarchy);

		Pick(pass.propButtonServices[5]);
		UseShown(523, pass.use520);
		// Pot 523 alone sets up the furnace without fire or the enter button; 520 then adds both.
		Assert.True(pass.lu.activeSelf && !pass.huo.activeSelf && !pass.enterBT.activeSelf);
		UseShown(520, pass.use520);
		Assert.True(pass.huo.activeSelf && pass.enterBT.activeSelf);
		NoErrors();
	}

	[Fact]
	public void CabinetHoldsFourHerbsAndTheStoneDoorOpensOnlyForTheRightFour()
	{
		pass = TestGame.EnterLevel<PassFiveService>(5);
		// a player who has finished a run skips the sliding blocks: the skip asks first
		PlayerPrefs.SetInt("finish", 1);
		TapShown(pass.hrdGaibanObj);
		TapShown(pass.hrdGameService.Jump.gameObject);
		SkipMiniGameSercive ask = SceneService.instance.getSkipMiniGameService();
		Assert.Equal("确定要跳过这个小游戏吗?", ask.contentLabel.text);
		Assert.False(Data.isGameOver_hrd);
		Tap(ask.sureBT, 3);
		Assert.True(Data.isGameOver_hrd && !pass.hrdGameService.mainObj.activeSelf);
		// Setting zadiCount to 6 before reentry brings the floor back already broken, without
		// smashing pots.
		Data.zadiCount = 6;
		pass = Reenter<PassFiveService>(5);

		YgGameService_Bigboy cabinet = pass.yaoguiGameService;
		TapShown(pass.mainObj.transform.Find("bt_yaogui").gameObject);
		TapShown(cabinet.drawerModels[0].drawer_CloseObj);
		TapShown(cabinet.drawerModels[1].drawer_CloseObj);
		// Drawer 0 doesn't open on a tap at this point, while drawer 1 does.
		Assert.False(Data.isOpen_ygArrs[0] || cabinet.drawerModels[0].drawer_OpenObj.activeSelf);
		Assert.True(Data.isOpen_ygArrs[1]);
		// These are the cabinet's four herbs, 504 to 507, in an order the door rejects.
		int[] wrong = { 504, 507, 506, 505 };
		foreach (int herb in wrong) TakeHerb(herb);
		// After four herbs are taken the cabinet shows its zhedang object.
		Assert.True(cabinet.zhedang.activeSelf);
		Close(cabinet);

		OpenDoor();
		BigStoneDoorService_Bigboy door = pass.shidongService;
		TapShown(door.propUses[0].gameObject);
		// Tapping a tongue with nothing in hand only gives a note.
		Assert.Equal("可以放点什么呢?", Note());
		for (int i = 0; i < 4; i++) UseShown(wrong[i], door.propUses[i]);
		// Herbs in the wrong order leave shetouID empty and every use spot in place.
		Assert.Empty(Data.shetouID);
		Assert.True(door.propUses.All(u => u.gameObject.activeSelf));
		Assert.False(Data.isGameOver);
		Close(door);

		TapShown(pass.mainObj.transform.Find("bt_yaogui").gameObject);
		// Reopening the cabinet after the door has rejected the herbs hides zhedang, so the herbs
		// can be taken again.
		Assert.False(cabinet.zhedang.activeSelf);
		foreach (int herb in GameWorld.Pass5DoorHerbs) TakeHerb(herb);
		Close(cabinet);
		OpenDoor();
		for (int i = 0; i < 4; i++) UseShown(GameWorld.Pass5DoorHerbs[i], door.propUses[i]);
		Assert.True(Data.isGameOver);
		Assert.True(Host.RunUntil(() => DeskService.instance.mainData.passStateDic[5] == 2, 10), "level 5 finished");
		NoErrors();
	}

	[Fact]
	public void LeftHalfWayAndReopenedRestoresFromItsSave()
	{
		pass = TestGame.EnterLevel<PassFiveService>(5);
		Pick(pass.propButtonServices[0]);
		TapShown(pass.chuanghuService.windowCloseObj);
		SlideFrame(123);
		OpenBookcaseLock();
		// Only the first wheel moves, to 2, so the lock stays shut and the save must keep that
		// single wheel.
		SetDials(new[] { 2, 0, 0, 0 });
		TapShown(pass.bookcaseLockService.returnObj);
		Close(pass.bookcaseService);
		TapShown(pass.hrdGaibanObj);
		Slide(2, 0, 1);
		Close(pass.hrdGameService);

		pass = Reenter<PassFiveService>(5);
		Assert.False(Data.isFirstInPass);
		Assert.Contains(InventoryManager.instance.inventoryItemList, i => i.Inventory.Id == 500);
		Assert.False(pass.propButtonServices[0].gameObject.activeSelf);
		Assert.True(pass.chuanghuService.windowOpenObj.activeSelf);
		// The frame comes back at its third mark because the save kept the slide done before
		// leaving.
		Assert.Equal(pass.hkTransforms[2].localPosition, pass.huakuangObj.transform.localPosition);
		OpenBookcaseLock();
		Assert.Equal(2, pass.bookcaseLockService.rollerLockServices[0].curId);
		Assert.False(Data.isGameOver_bookcaseLock);
		TapShown(pass.bookcaseLockService.returnObj);
		Close(pass.bookcaseService);
		TapShown(pass.hrdGaibanObj);
		// Block 2 returns in cell 19 with its matching local position (70, 210).
		Assert.Equal(19, pass.hrdGameService.hrdModels[2].curPosId);
		Assert.Equal(new Vector3(70, 210, 0), pass.hrdGameService.hrdModels[2].moveObj.transform.localPosition);
		NoErrors();
	}

	// ---- the player's moves ----

	/// <summary>Items in the bag, as a save holds them.</summary>
	void Hold(params int[] ids)
	{
		// Writes only to the data, not to the scene or the inventory; callers reenter afterwards.
		foreach (int id in ids)
		{
			Data.propList.Add(id);
			Data.propHadPickupDic[id] = true;
		}
	}

	void Pick(PropButtonService prop)
	{
		TapShown(prop.gameObject);
		// A pick counts only when propHadPickupDic marks the prop's id.
		Assert.True(Data.propHadPickupDic[prop.propId], "picked " + prop.propId);
	}

	/// <summary>
	/// Enters the picture view, swipes its ray button by dx world units and closes the view; calls
	/// add up, as 60 then 63 reach the same mark as 123.
	/// </summary>
	void SlideFrame(float dx)
	{
		TapShown(pass.enterHuaBtObj);
		Swipe(pass.guahuaService.rayBtModel.gameObject, new Vector3(dx, 0, 0));
		Close(pass.guahuaService);
	}

	void OpenBookcaseLock()
	{
		TapShown(pass.mainObj.transform.Find("bt_bookcase").gameObject);
		TapShown(pass.bookcaseService.lockBtObj);
		Assert.True(pass.bookcaseLockService.mainObj.activeInHierarchy);
	}

	/// <summary>Turns each wheel up a symbol at a time (a short upward drag) to the values.</summary>
	void SetDials(int[] values)
	{
		// Each wheel is dragged up 40 units per step until its curId equals the wanted value. The
		// loop ends early once the lock opens, so later wheels may be left untouched.
		RollerLockService[] rollers = pass.bookcaseLockService.rollerLockServices;
		for (int i = 0; i < rollers.Length; i++)
			while (rollers[i].curId != values[i] && !Data.isGameOver_bookcaseLock)
				Host.Drag(rollers[i].scrollViewPanel_suo.gameObject, new Vector2(0, 40));
		// Two seconds let the opening play out before callers check the flags.
		Host.Run(2);
	}

	void Slide(int block, float cellsX, float cellsY)
	{
		HrdModel model = pass.hrdGameService.hrdModels[block];
		// Distance is given in cells and scaled by the block's cell width, so Slide(9, 0, -1)
		// swipes one cell width upward.
		Swipe(model.moveObj, new Vector3(cellsX, cellsY, 0) * model.everyGeiWidth);
	}

	/// <summary>The blocks in column 3 make way, then the young master slides down and out.</summary>
	void SolveBlocks()
	{
		Slide(2, 0, 1);
		Slide(1, -1, 0);
		Slide(0, 1, 0);
		Slide(9, 0, -1);
		Host.Run(3);
	}

	void TakeHerb(int herb)
	{
		// Herb ids map to drawer and prop-button indexes from 504, so 505 gives index 1 and 507
		// gives index 3.
		int i = herb - 504;
		// The drawer is tapped only when it is closed; an open one is left as it is.
		if (!pass.yaoguiGameService.drawerModels[i].isOpen) TapShown(pass.yaoguiGameService.drawerModels[i].drawer_CloseObj);
		Pick(pass.yaoguiGameService.propBtServices[i]);
	}

	void OpenDoor()
	{
		// The door button sits under the sixth child of the hole, and it is visible only once the
		// floor is broken.
		TapShown(pass.didong.transform.GetChild(5).Find("bt_shidong").gameObject);
		Assert.True(pass.shidongService.mainObj.activeInHierarchy);
	}
}

/// <summary>The player's moves shared by the level 5 and 6 tests.</summary>
static class Lv56Moves
{
	public static void Close(ViewWindowService view)
	{
		TapShown(view.returnObj);
		// The view counts as closed when its mainObj is inactive.
		Assert.False(view.mainObj.activeSelf, view.name + " closed");
	}

	/// <summary>A touch pressed on go, moved by delta (world units) and lifted, a frame each.</summary>
	public static void Swipe(GameObject go, Vector3 delta)
	{
		Camera cam = Camera.main;
		// Converts the object's position and the end point to screen points, so the touch starts
		// on the object and moves by delta in world space.
		Vector2 a = cam.WorldToScreenPoint(go.transform.position), b = cam.WorldToScreenPoint(go.transform.position + delta);
		foreach ((TouchPhase phase, Vector2 at) in new[] { (TouchPhase.Began, a), (TouchPhase.Moved, b), (TouchPhase.Ended, b) })
		{
			// The touch is pressed, moved and lifted on three separate steps, one frame each, then
			// half a second runs for the response.
			Input.SetTouches(new Touch { position = at, phase = phase });
			Host.Step();
		}
		Host.Run(0.5f);
	}

	/// <summary>Leaves the level for the menu (it saves), then starts the game again on the same save and reopens the level.</summary>
	public static T Reenter<T>(int level) where T : PassManageService
	{
		// The save path is read before leaving, so the level reopens on the same save the menu
		// exit wrote.
		string save = Application.persistentDataPath;
		LeaveToMenu();
		return TestGame.EnterLevel<T>(level, save);
	}
}
