using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 2 (PassTwoService) — the doll, the gem box, the two wheel locks, the sliding tiles, the
// zither, the card game and the reply for the pigeon.
[Collection("engine")]
public class Level2_Tests
{
	// a finger on a doll limb: the touch goes down on its tap area, then up
	static void TapLimb(DollModel limb)
	{
		Vector2 at = Camera.main.WorldToScreenPoint(limb.polygonCollider2D[0].transform.position);
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = at });
		Host.Step();
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = at });
		Host.Step(2);
	}

	static void Pose(DollService doll, string pose)
	{
		DollModel[] limbs = { doll.dollModel_Head, doll.dollModel_RightHand, doll.dollModel_LeftHand, doll.dollModel_RightLeg, doll.dollModel_LeftLeg };
		int[] to = pose.Split(',').Select(int.Parse).ToArray();
		for (int i = 0; i < 5; i++)
			for (int n = 0; limbs[i].curID != to[i]; n++)
			{
				Assert.True(n < 3, "limb " + i + " turns");
				TapLimb(limbs[i]);
			}
		Tap(doll.dollQuedingBtObj);
	}

	// a short drag turns a wheel one symbol on (up) or back (down)
	static void Turn(RollerLockService wheel, int to, int step = 1)
	{
		for (int n = 0; wheel.curId != to; n++)
		{
			Assert.True(n < 10, "wheel " + wheel.index + " turns");
			Host.Drag(wheel.suo_scrollView.gameObject, new Vector2(0, 30 * step));
			Host.Step();
		}
	}

	// the shortest run of tile taps that puts every tile on its own place (tile 8 is the gap)
	static List<int> SolveTiles(int[] start)
	{
		var from = new Dictionary<string, (string, int)> { [string.Join(",", start)] = (null, -1) };
		var queue = new Queue<int[]>(new[] { start });
		const string goal = "0,1,2,3,4,5,6,7,8";
		while (!from.ContainsKey(goal))
		{
			int[] s = queue.Dequeue();
			for (int t = 0; t < 8; t++)
			{
				int a = s[t], b = s[8];
				if (System.Math.Abs(a % 3 - b % 3) + System.Math.Abs(a / 3 - b / 3) != 1) continue;
				int[] n = (int[])s.Clone();
				n[t] = b; n[8] = a;
				if (from.TryAdd(string.Join(",", n), (string.Join(",", s), t))) queue.Enqueue(n);
			}
		}
		var taps = new List<int>();
		for (string k = goal; from[k].Item1 != null; k = from[k].Item1) taps.Insert(0, from[k].Item2);
		return taps;
	}

	// ---- the level's steps, as the player takes them ----
	static GameObject Room(PassTwoService pass, string name) { return pass.transform.Find(name).gameObject; }
	static void TapGirl(PassTwoService pass) { Tap(pass.girlStateObjs.First(o => o.activeSelf).transform.Find("girl").gameObject); }
	static PropUseButtonService CabinetLock(PassTwoService pass)
	{
		return (PropUseButtonService)typeof(PassTwoService).GetField("propUseCabinetKeyBtService", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pass);
	}

	// the drawer key from the lady opens the cabinet: the puppet for the desk
	static BigDeskService_passTwo ToDoll(PassTwoService pass)
	{
		TapGirl(pass);
		Pick(pass.getBigGirlViewService().propDrawKey1BtService);
		Tap(pass.getBigGirlViewService().returnObj);
		Use(205, CabinetLock(pass));
		Pick(Prop(pass, 214));
		Tap(Room(pass, "desk"));
		BigDeskService_passTwo desk = pass.getBigDeskService();
		Pick(desk.propHzKey3VtService);
		Use(214, desk.usePropBtService);
		return desk;
	}

	// the doll's two poses drop a box key and a string; the three keys open the box: the hairpin for the lady
	static void ToHairpin(PassTwoService pass)
	{
		DollService doll = ToDoll(pass).dollService;
		Pose(doll, "0,2,2,1,1");
		Tap(Room(pass, "desk"));
		Pose(doll, "2,1,1,0,0");
		Pick(Prop(pass, 203));
		Pick(Prop(pass, 210));
		Pick(Prop(pass, 202));
		Tap(Room(pass, "bedBox"));
		PearlHaipinBoxService box = pass.getPearlHaipinBoxService();
		for (int i = 0; i < 3; i++) Use(202 + i, box.propUseBtService[i]);
		Pick(box.propZcBtService);
		Tap(box.returnObj);
		TapGirl(pass);
		Use(201, pass.getBigGirlViewService().propUseZcBtService);
		Assert.True(pass.getPearlHairpinGameService().mainObj.activeInHierarchy, "the hairpin lock");
	}

	// the hairpin lock gives the letter; the zither's compartment hides it and frees the door
	static void ToDoor(PassTwoService pass)
	{
		PearlHairpinGameService hairpin = pass.getPearlHairpinGameService();
		for (int i = 0; i < 3; i++) Turn(hairpin.rollerLockServices[i], hairpin.endValues[i]);
		Host.Run(2);
		Pick(hairpin.propQsAndZcBtService);
		Tap(pass.getQingshuService().qingshuZhezhaoBtObj, 2);
		Tap(pass.getBigGirlViewService().returnObj);
		Tap(Room(pass, "zither"));
		Assert.False(pass.getQinFushiService().enterTanqinBtObj.activeSelf, "no play button with both strings broken");
		Tap(pass.getQinFushiService().enterSuipianBtObj);
		QinAngeService_Biggril compartment = pass.getQinAngeService();
		for (int i = 0; i < 4; i++) Turn(compartment.rollerLockServices[i], compartment.endValues[i]);
		Host.Run(2.5f);
		Use(200, compartment.propUseService_hideZcAndQs, 4);
		Tap(pass.getQinFushiService().returnObj);
		Assert.True(pass.data.isCanOpenDoor, "the door freed");
	}

	// the concubine comes in with the bookcase key; a free drawer and a locked one hold the tile pieces
	static SuipianPuzzleServie ToTiles(PassTwoService pass)
	{
		Tap(pass.doorService.windowCloseObj, 6);
		Tap(pass.zynObj);
		Pick(pass.getBigZynViewService().propKeyBtService);
		Tap(pass.getBigZynViewService().returnObj);
		Tap(Room(pass, "bookcaseUp"));
		BookcaseService_passTwo bookcase = pass.getBookcaseService();
		Tap(bookcase.drawerModels[1].drawer_CloseObj);
		Pick(bookcase.propBtServices[0]);
		Tap(bookcase.returnObj);
		Tap(Room(pass, "bookcaseDown"));
		Use(206, bookcase.propUseKeyBtService);
		Pick(bookcase.propBtServices[1]);
		Tap(bookcase.downPartObj.transform.Find("lockKeyObj").gameObject);
		return pass.getSuipianPuzzleService();
	}

	// the tiles in order open the last drawer: the second string; both mend the zither
	static TanQinService ToTune(PassTwoService pass)
	{
		SuipianPuzzleServie tiles = ToTiles(pass);
		Use(207, tiles.propUseService_suipian);
		Use(208, tiles.propUseService_suipian);
		foreach (int tile in SolveTiles(pass.data.suipianPosIDValues)) Tap(tiles.suipianObj[tile].button, 0.3f);
		Host.Run(4);
		BookcaseService_passTwo bookcase = pass.getBookcaseService();
		Pick(bookcase.propBtServices[2]);
		Tap(bookcase.returnObj);
		Tap(Room(pass, "zither"));
		Use(209, pass.getQinFushiService().propUseService);
		Assert.False(pass.getQinFushiService().enterTanqinBtObj.activeSelf);
		Use(210, pass.getQinFushiService().propUseService);
		Tap(pass.getQinFushiService().enterTanqinBtObj);
		return pass.getTanqinService();
	}

	static void Play(TanQinService tanqin, string notes)
	{
		foreach (char note in notes) Tap(tanqin.tanButtons[note - '1'], 0.5f);
	}

	[Fact]
	public void Level2_PlaysFromTheLockedRoomToThePigeon_ThenLevel3()
	{
		var pass = TestGame.EnterLevel<PassTwoService>(2);
		PassCommonService common = SceneService.instance.getPassCommonService();
		Assert.Equal(pass.juqingStr, common.juqingLabel.text);
		ToHairpin(pass);
		ToDoor(pass);
		Assert.True(pass.data.isHideZcAndQs);
		Play(ToTune(pass), "13468");
		Host.Run(3);
		Assert.True(pass.geziShowObj.activeSelf);

		// the lady's dream: her thought bubble leads into the card game, three cards win the ink
		TapGirl(pass);
		Tap(pass.tishiThink_biggirlHx.enterSixuObj);
		BiggirlKpGameService cards = pass.getKapaiGameService();
		// taps on the other cards while the played one still moves pick nothing
		AnimalPaiModel[] hand = cards.animalPaiModels;
		Tap(hand[0].button, 0.2f);
		Tap(hand[0].button, 0.1f);
		Tap(hand[2].button, 0.05f);
		Tap(hand[1].button, 4);
		for (int round = 1; round < 3; round++)
		{
			AnimalPaiModel card = cards.animalPaiModels.First(c => c.mainObj.activeSelf);
			Tap(card.button, 0.2f);
			Tap(card.button, 4);
		}
		Host.Run(2);
		Pick(cards.propMokBtService);

		// the reply written with the ink, read through, taken to the pigeon at the window
		Tap(Room(pass, "desk"));
		HuixinService reply = pass.getBigDeskService().huixinService;
		Use(213, reply.propMoUseBtService);
		Tap(reply.biBtObj, 11);
		Tap(reply.xinziObjs[0]);
		Tap(reply.xinziObjs[1]);
		Assert.Equal(7, pass.data.girlShowId);
		Pick(reply.propHxBtService);
		Tap(pass.getBigDeskService().returnObj);
		Tap(pass.chuanghuService.windowCloseObj);
		Tap(pass.chuanghuService.windowOpenObj);
		Use(211, pass.getWindowService().propUseHxBtService);
		Assert.True(Host.RunUntil(() => DeskService.instance.mainData.passStateDic[2] == 2, 15), "the pigeon flies off, the level ends");
		Assert.True(Host.RunUntil(() => common.resultObj.activeInHierarchy, 5), "the result panel");
		Assert.Empty(Held());
		NoErrors();
		Tap(common.nextBT);
		Assert.True(Host.RunUntil(() => TestGame.Level() is PassThreeService three && three.mainObj.activeInHierarchy, 5), "level 3 opens");
	}

	[Fact]
	public void Level2_DollAndGemBox_TakeTheirOwnPosesAndKeys()
	{
		var pass = TestGame.EnterLevel<PassTwoService>(2);
		DollService doll = ToDoll(pass).dollService;
		// a pose that is neither: the lady only stands, nothing drops
		Pose(doll, "1,0,0,0,0");
		Assert.Equal(1, pass.data.girlShowId);
		Assert.Empty(pass.data.finishPostureList);
		Assert.False(pass.needShowPropObj[0].activeSelf);
		Tap(Room(pass, "desk"));
		Pose(doll, "0,2,2,1,1");
		Assert.True(pass.needShowPropObj[0].activeSelf);
		Tap(Room(pass, "desk"));
		Pose(doll, "2,1,1,0,0");
		Assert.Equal(new[] { 3, 4 }, pass.data.finishPostureList);
		Assert.False(doll.dollModel_Head.isOpenRaybutton);
		foreach (int id in new[] { 203, 210, 202 }) Pick(Prop(pass, id));

		// the box stays shut until every slot holds its own key
		Tap(Room(pass, "bedBox"));
		PearlHaipinBoxService box = pass.getPearlHaipinBoxService();
		Tap(box.openHeziButtonObj);
		Use(203, box.propUseBtService[0]);
		Assert.False(pass.data.isShowHzKeys[0]);
		Assert.Contains(203, Held());
		Use(202, box.propUseBtService[0]);
		Use(203, box.propUseBtService[1]);
		Assert.False(box.heziOpenStateObj.activeSelf);
		Use(204, box.propUseBtService[2]);
		Assert.True(box.heziOpenStateObj.activeSelf);
		Assert.True(pass.gemKeyObjs_normal.All(k => k.activeSelf));
		NoErrors();
	}

	[Fact]
	public void Level2_WheelLocks_OpenOnlyOnTheirCode()
	{
		var pass = TestGame.EnterLevel<PassTwoService>(2);
		ToHairpin(pass);
		PearlHairpinGameService hairpin = pass.getPearlHairpinGameService();
		RollerLockService[] wheels = hairpin.rollerLockServices;
		// 3-1-5 stays shut; one symbol back on the last wheel opens it
		Turn(wheels[2], 5);
		Turn(wheels[0], 3);
		Turn(wheels[1], 1);
		Host.Run(2);
		Assert.False(hairpin.qinshuMoveObj.activeSelf);
		Turn(wheels[2], 4, -1);
		Host.Run(2);
		Assert.True(hairpin.qinshuMoveObj.activeSelf);
		Assert.Equal(new[] { 3, 1, 4 }, pass.data.pearlHairpinValues);
		NoErrors();
	}

	[Fact]
	public void Level2_SlidingTiles_MoveIntoTheGapOnly()
	{
		var pass = TestGame.EnterLevel<PassTwoService>(2);
		ToHairpin(pass);
		ToDoor(pass);
		SuipianPuzzleServie tiles = ToTiles(pass);
		// the two missing pieces are not on the board until they are put in
		Assert.False(tiles.suipianObj[6].button.gameObject.activeSelf);
		Use(207, tiles.propUseService_suipian);
		Use(208, tiles.propUseService_suipian);
		Assert.True(tiles.suipianObj[6].button.gameObject.activeSelf && tiles.suipianObj[7].button.gameObject.activeSelf);
		// a tile that does not touch the gap stays where it is
		int[] at = pass.data.suipianPosIDValues;
		int far = Enumerable.Range(0, 8).First(t => System.Math.Abs(at[t] % 3 - at[8] % 3) + System.Math.Abs(at[t] / 3 - at[8] / 3) > 1);
		int[] before = (int[])at.Clone();
		Tap(tiles.suipianObj[far].button, 0.3f);
		Assert.Equal(before, pass.data.suipianPosIDValues);

		foreach (int tile in SolveTiles(pass.data.suipianPosIDValues)) Tap(tiles.suipianObj[tile].button, 0.3f);
		Host.Run(4);
		Assert.True(pass.data.isGameOver_suipian);
		Assert.True(pass.getBookcaseService().drawerModels[0].isOpen);
		NoErrors();
	}

	[Fact]
	public void Level2_TuneAndCardGame_FollowTheirOrder()
	{
		var pass = TestGame.EnterLevel<PassTwoService>(2);
		ToHairpin(pass);
		ToDoor(pass);
		TanQinService tanqin = ToTune(pass);
		// a wrong run does not end the tune; the right five notes end it, whatever came before
		Play(tanqin, "13467");
		Assert.False(pass.data.isGameOver_tanqin);
		Play(tanqin, "13468");
		Host.Run(3);
		Assert.True(pass.data.isGameOver_tanqin);

		TapGirl(pass);
		Tap(pass.tishiThink_biggirlHx.enterSixuObj);
		BiggirlKpGameService cards = pass.getKapaiGameService();
		GameObject table = cards.mainObj.transform.Find("table").gameObject;
		List<int> played = pass.data.chupaiList;
		// the table takes a card only once one is chosen; one tap on a card only lifts it
		Tap(table);
		AnimalPaiModel card = cards.animalPaiModels.First(c => c.mainObj.activeSelf);
		Tap(card.button);
		Assert.Empty(played);
		// a second tap, or the table, plays it; the old nurse answers with the card below, above, below
		Tap(card.button, 4);
		for (int round = 1; round < 3; round++)
		{
			Tap(cards.animalPaiModels.First(c => c.mainObj.activeSelf).button, 0.2f);
			Tap(table, 4);
		}
		Assert.Equal(6, played.Count);
		Assert.Equal(new[] { (played[0] + 3) % 4, (played[2] + 1) % 4, (played[4] + 3) % 4 }, new[] { played[1], played[3], played[5] });
		Host.Run(2);
		Pick(cards.propMokBtService);
		Assert.Contains(213, Held());
		NoErrors();
	}

	[Fact]
	public void Level2_LeftHalfWay_ReopensFromItsSave()
	{
		var pass = TestGame.EnterLevel<PassTwoService>(2);
		ToHairpin(pass);
		Turn(pass.getPearlHairpinGameService().rollerLockServices[0], 3);
		Tap(pass.getPearlHairpinGameService().returnObj);
		Tap(pass.getBigGirlViewService().returnObj);
		Tap(pass.zhentouMoveAnimations[0].button);
		Tap(pass.guahuaChangeAnimation.button);
		pass = Reenter(pass, 5);
		Host.Run(1);
		Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
		Assert.False(CabinetLock(pass).gameObject.activeSelf);
		Assert.True(pass.girlStateObjs[4].activeSelf);
		Assert.True(pass.gemKeyObjs_normal.All(k => k.activeSelf));
		Assert.Equal(new Vector3(-60, 0, 0), pass.zhentouMoveAnimations[0].moveTransform.localPosition);
		Assert.Equal(1, pass.guahuaChangeAnimation.curShowId);
		Assert.Equal(new[] { 210 }, Held());

		// the lady's hairpin lock opens again on its saved wheels and plays on
		TapGirl(pass);
		Tap(pass.getBigGirlViewService().zhuchaiBtObj);
		PearlHairpinGameService hairpin = pass.getPearlHairpinGameService();
		Assert.Equal(3, hairpin.rollerLockServices[0].curId);
		ToDoor(pass);
		NoErrors();
	}
}
