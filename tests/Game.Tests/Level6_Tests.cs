/*
 * Plays level 6 through the engine host by tapping, using items and dragging, then checks the
 * level's data and scene objects after each move. Each test enters level 6 with EnterLevel and
 * keeps the service in `pass`, and `Data` reads its data through it. The helpers at the bottom
 * carry out the player's moves. `Hold` followed by `Reenter` writes items into the save and
 * reloads the level from it, so a test can start at a later puzzle. One test plays the whole level
 * through to level 7; each of the others checks one puzzle's rules, or the state restored from a
 * save.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Lv56Moves;
using static TestGame;

// Level 6 (the haunted study and the back mountain): start/Levels/Pass6.cs holds its prefab wiring and answers.
[Collection("engine")]
public class Level6_Tests
{
	/// <summary>
	/// Each test and each Reenter call reassigns this, and every helper reads it, so it must be set
	/// before the first helper runs.
	/// </summary>
	Pass6_NewService pass;
	/// <summary>
	/// Read through `pass` on every access, so after Reenter it returns the reloaded level's data,
	/// not the old one.
	/// </summary>
	Pass6_NewData Data => pass.data;

	[Fact]
	public void PlaysFromOpeningToEnd()
	{
		pass = TestGame.EnterLevel<Pass6_NewService>(6);
		Assert.False(Data._isFirstInPass);
		// Takes the first five loose props in the room before any puzzle starts.
		foreach (PropButtonService prop in pass.propButtonServices.Take(5)) Pick(prop);

		// water caught in a bowl; earth and water light the altar; the runes set open the back mountain
		CatchWater();
		TapShown(Find("bt_shujia"));
		TapShown(Find("bt_book1", pass._ShujiaService));
		TapShown(Find("bt_tongjing", pass._ShujiaService));
		TongjingService altar = pass._TongjingService;
		// 600 goes on slot 1 and 603 on slot 0; the rune test shows that the runes only count once
		// both are in.
		UseShown(600, altar.propUseButtonServices[1]);
		UseShown(603, altar.propUseButtonServices[0]);
		// Taps each rune until it matches GameWorld.Pass6Runes; with the altar lit, this solves
		// it.
		SetRunes(GameWorld.Pass6Runes);
		Assert.True(Data._is_tongjingjiemiOver);
		Assert.True(Host.RunUntil(() => altar._houshan.activeSelf, 8), "back mountain");
		Close(altar);
		Close(pass._ShujiaService);
		// Checked after both views are closed.
		Assert.Equal(2, Data._chatstate);

		// the fire tool lights the candles in turn; the mirror is turned to the frame; the ants leave the hole
		Pick(pass.propButtonServices[5]);
		// Item 608 is used on each candle in list order; the count of 3 confirms that every use
		// moved the cover.
		foreach (PropUseButtonService candle in pass._LazhuService.propUseButtonServices) UseShown(608, candle);
		Assert.Equal(3, Data._zhezhaomovedCount);
		// Works here because at least two candles are lit; the candle test shows the mirror stays
		// fixed before that.
		TurnMirror();
		Assert.True(Data._is_jingziMoveOver);
		Assert.True(Host.RunUntil(() => Data._is_mayi_out, 12), "the ants come out");
		// 605 is used on the spider spot, and then the prop it reveals is picked.
		UseShown(605, pass._ZhizhuService.propUseButton);
		Pick(pass._ZhizhuService.propButton);

		// the two ring boxes in the cabinet
		TapShown(Find("bt_guizi"));
		TapShown(Find("bt_jinhe1", pass._GuiziService));
		Jinhe1Service box1 = pass._Jinhe1Service;
		// Tapping the closed lid brings up the rings.
		TapShown(box1._close);
		TurnRings1(GameWorld.Pass6Box1Rings);
		Assert.True(Data._is_jinhe1Over);
		// Takes every prop the opened box holds.
		foreach (PropButtonService prop in box1.propButtons) Pick(prop);
		Close(box1);
		TapShown(Find("bt_jinhe2", pass._GuiziService));
		Jinhe2Service box2 = pass._Jinhe2Service;
		TapShown(box2._close);
		TurnRings2(GameWorld.Pass6Box2Outer, GameWorld.Pass6Box2Inner);
		Assert.True(Data._is_jinhe2over);
		Pick(box2.propButton);
		Close(box2);
		Close(pass._GuiziService);

		// the blood altar: bowl, stone, hammer, and the bowl of blood
		TapShown(Find("bt_jixue"));
		JiXueTaiService bloodAltar = pass._JixueTaiService;
		// 602 and then 609 go into the single use slot, before the hammer is tapped.
		UseShown(602, bloodAltar._teshuuse);
		UseShown(609, bloodAltar._teshuuse);
		TapShown(bloodAltar._chuizi, 2);
		Assert.True(Data._jixueshiState[2]);
		// PickNested, because the blood bowl's button sits inside its picture.
		PickNested(bloodAltar.propButtons[0]);
		Close(bloodAltar);

		// the back mountain: three talismans, the blood, the bell; the level ends
		OpenAltar();
		Assert.True(Host.RunUntil(() => altar._houshan.activeSelf, 8), "back mountain");
		GameControl_Pass6tjhoushan mountain = altar._gamecontrol2;
		// Each place takes its own talisman id from GameWorld.Pass6Talismans, in index order.
		for (int i = 0; i < 3; i++) UseShown(GameWorld.Pass6Talismans[i], mountain._list_fuzhou[i].propUseButton);
		UseShown(610, altar._fanxiangpropuse[0]);
		Assert.True(Host.RunUntil(() => Data._is_XJS_moveover, 10), "the little zombie");
		// 611 is only used after the little zombie has finished moving; this use ends the level.
		UseShown(611, altar._fanxiangpropuse[1]);
		Assert.True(Data._isGameOver);
		// passStateDic[6] reaching 2 marks level 6 as done in the main data; this may take up to
		// 30 host units.
		Assert.True(Host.RunUntil(() => DeskService.instance.mainData.passStateDic[6] == 2, 30), "level 6 finished");
		PassCommonService result = SceneService.instance.getPassCommonService();
		Assert.True(Host.RunUntil(() => result.resultObj.activeInHierarchy, 5), "result panel");
		NoErrors();
		// Next on the result panel must open level 7 and show its main object.
		TestGame.Click(result.nextBT, 3);
		Assert.True(Host.RunUntil(() => TestGame.Level() is PassSevenService p7 && p7.mainObj.activeInHierarchy, 10), "level 7 opened");
	}

	[Fact]
	public void RunesTurnOnlyOnTheLitAltarAndOpenTheBackMountainWhenRight()
	{
		pass = TestGame.EnterLevel<Pass6_NewService>(6);
		Pick(pass.propButtonServices[0]);
		Pick(pass.propButtonServices[1]);
		CatchWater();
		OpenAltar();
		TongjingService altar = pass._TongjingService;
		// Rune 0 is tapped before the altar is lit; its index stays 0, so taps are ignored.
		Fuwne rune = altar._gamecontol._list_fuwens[0];
		TapShown(rune.gameObject);
		Assert.Equal(0, rune.GetCurIndex);

		UseShown(600, altar.propUseButtonServices[1]);
		// Item 600 shows the earth but not the effect; the effect only appears once 603 adds the
		// water.
		Assert.True(altar._nitus.activeSelf && !altar._texiaos[0].activeSelf);
		UseShown(603, altar.propUseButtonServices[0]);
		Assert.True(altar._shuis.activeSelf && altar._texiaos[0].activeSelf);
		// A wrong combination leaves the puzzle unsolved and the fire tool hidden.
		SetRunes(new[] { 2, 5, 1, 5 });
		Assert.False(Data._is_tongjingjiemiOver);
		Assert.False(pass._firetool.activeSelf);
		SetRunes(GameWorld.Pass6Runes);
		Assert.True(Data._is_tongjingjiemiOver);
		Assert.True(pass._firetool.activeSelf);
		// Once solved, the back mountain view takes the place of the rune view.
		Assert.True(Host.RunUntil(() => altar._houshan.activeSelf && !altar._tongjingjiemi.activeSelf, 8), "back mountain");
		NoErrors();
	}

	[Fact]
	public void RingBoxesOpenOnlyWithEveryRingRight()
	{
		pass = TestGame.EnterLevel<Pass6_NewService>(6);
		TapShown(Find("bt_guizi"));
		TapShown(Find("bt_jinhe1", pass._GuiziService));
		Jinhe1Service box1 = pass._Jinhe1Service;
		TapShown(box1._close);
		// Wrong ring values are stored in _huandata as tapped, but they do not open the box.
		TurnRings1(new[] { 3, 6, 1 });
		Assert.False(Data._is_jinhe1Over);
		Assert.Equal(new[] { 3, 6, 1 }, Data._huandata.Values);
		TurnRings1(GameWorld.Pass6Box1Rings);
		Assert.True(Data._is_jinhe1Over);
		Assert.True(box1._open.activeSelf);
		Close(box1);

		TapShown(Find("bt_jinhe2", pass._GuiziService));
		Jinhe2Service box2 = pass._Jinhe2Service;
		TapShown(box2._close);
		// With the outer rings right, only the inner ring at index 0 differs, and _is_huan2over
		// shows only that ring as not done.
		TurnRings2(GameWorld.Pass6Box2Outer, new[] { 2, 0, 2, 3 });
		Assert.False(Data._is_jinhe2over);
		Assert.Equal(new[] { false, true, true, true }, Data._is_huan2over);
		TurnRings2(GameWorld.Pass6Box2Outer, GameWorld.Pass6Box2Inner);
		Assert.True(Data._is_jinhe2over);
		// Solving the box reveals its prop button.
		Assert.True(box2.propButton.gameObject.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void CandlesLightInTurnAndTheMirrorTurnsOnlyAfterTwo()
	{
		pass = TestGame.EnterLevel<Pass6_NewService>(6);
		// The fire tool is put in the bag through the save, and then the level is reloaded.
		Hold(608);
		pass = Reenter<Pass6_NewService>(6);
		PropUseButtonService[] candles = pass._LazhuService.propUseButtonServices;
		// Turning the mirror before any candle is lit does nothing, and the light stays at 0°.
		TurnMirror();
		Assert.False(Data._is_jingziMoveOver);
		Assert.Equal(0f, pass._LightService.transform.eulerAngles.z);

		UseShown(608, candles[0]);
		Assert.Equal(1, Data._zhezhaomovedCount);
		Assert.True(pass._LazhuService._lazhus[0]._fire.gameObject.activeSelf);
		// The fire tool stays in the bag after use, so one item serves every candle.
		Assert.Contains(InventoryManager.instance.inventoryItemList, i => i.Inventory.Id == 608);
		TurnMirror();
		// One lit candle is still not enough for the mirror.
		Assert.False(Data._is_jingziMoveOver);
		UseShown(608, candles[1]);
		TurnMirror();
		Assert.True(Data._is_jingziMoveOver);
		// After two candles, the drag sets the light to 350.2° and the reflection to x -98, both
		// checked to one decimal place.
		Assert.Equal(350.2f, pass._LightService.transform.eulerAngles.z, 1);
		Assert.Equal(-98f, pass._LightService._fanshe.transform.localPosition.x, 1);
		NoErrors();
	}

	[Fact]
	public void BloodAltarNeedsBowlAndStoneBeforeTheHammer()
	{
		pass = TestGame.EnterLevel<Pass6_NewService>(6);
		// Puts items 600, 601 and 609 in the bag through the save, and then reloads.
		Hold(600, 601, 609);
		pass = Reenter<Pass6_NewService>(6);
		TapShown(Find("bt_jixue"));
		JiXueTaiService altar = pass._JixueTaiService;
		UseShown(609, altar._teshuuse);
		Assert.True(altar._jixuetai_jixueshi.activeSelf);
		UseShown(600, altar._teshuuse);
		// Item 600 is refused with this note, and the hammer tap after it does nothing.
		Assert.Equal("得拿个东西接住", Note());
		TapShown(altar._chuizi, 2);
		UseShown(601, altar._teshuuse);
		TapShown(altar._chuizi, 2);
		// Even with 601 and 609 placed, the hammer does nothing in the same visit.
		Assert.False(Data._jixueshiState[2]);

		Close(altar);
		TapShown(Find("bt_jixue"));
		// After the view is reopened, the empty bowl and the stone show up, and the hammer now
		// yields the blood.
		Assert.True(altar._wan_null.activeSelf && altar._jixuetai_jixueshi.activeSelf);
		TapShown(altar._chuizi, 2);
		Assert.True(Data._jixueshiState[2]);
		PickNested(altar.propButtons[0]);
		NoErrors();
	}

	[Fact]
	public void BackMountainTakesEachTalismanInItsPlaceThenTheBloodThenTheBell()
	{
		pass = TestGame.EnterLevel<Pass6_NewService>(6);
		// Marks the altar as lit and solved directly in the data, so Reenter loads it as done and
		// shows the fire tool.
		Data._is_useitem600 = Data._is_useitem603 = Data._is_tongjingjiemiOver = true;
		Hold(604, 606, 607, 610, 611);
		pass = Reenter<Pass6_NewService>(6);
		Assert.True(pass._firetool.activeSelf);
		OpenAltar();
		TongjingService altar = pass._TongjingService;
		Assert.True(Host.RunUntil(() => altar._houshan.activeSelf, 8), "back mountain");
		Fuzhoustuck[] places = altar._gamecontrol2._list_fuzhou.ToArray();

		UseShown(606, places[0].propUseButton);
		// 606 is refused in place 0; only 604 fits there.
		Assert.False(Data._fuzhoustate[0]);
		UseShown(604, places[0].propUseButton);
		UseShown(606, places[1].propUseButton);
		Assert.True(places[0]._fuzhou_full.activeSelf && Data._fuzhoustate[1]);
		// The first incense slot stays hidden until all three places are filled.
		Assert.False(altar._fanxiangpropuse[0].gameObject.activeSelf);
		UseShown(607, places[2].propUseButton);
		Assert.True(altar._fanxiangpropuse[0].gameObject.activeSelf);
		// The second slot, used for the bell in the full run, only appears after 610 has been used
		// on the first.
		Assert.False(altar._fanxiangpropuse[1].gameObject.activeSelf);
		UseShown(610, altar._fanxiangpropuse[0]);
		Assert.True(altar._fanxiangpropuse[1].gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void LeftHalfWayAndReopenedRestoresFromItsSave()
	{
		pass = TestGame.EnterLevel<Pass6_NewService>(6);
		// Takes three props, lights the altar and sets only two runes, then closes everything to
		// leave the level half done.
		for (int i = 0; i < 3; i++) Pick(pass.propButtonServices[i]);
		CatchWater();
		OpenAltar();
		TongjingService altar = pass._TongjingService;
		UseShown(600, altar.propUseButtonServices[1]);
		UseShown(603, altar.propUseButtonServices[0]);
		SetRunes(new[] { 2, 5, 0, 0 });
		Close(altar);
		Close(pass._ShujiaService);

		pass = Reenter<Pass6_NewService>(6);
		altar = pass._TongjingService;
		Assert.False(Data._isFirstInPass);
		// Items 600, 601 and 603 were used up, so only 602 is left in the bag.
		Assert.Equal(new[] { 602 }, InventoryManager.instance.inventoryItemList.Select(i => i.Inventory.Id));
		Assert.False(pass.propButtonServices[2].gameObject.activeSelf);
		// Both the picked prop and the used water spot stay hidden after the reload.
		Assert.False(pass._WaterService.propUseButton.gameObject.activeSelf);
		OpenAltar();
		Assert.True(altar._nitus.activeSelf && altar._shuis.activeSelf);
		// closed at once, the bagua stands still: the reopened altar started its spin only once
		Close(altar);
		// Records the angle once the view is closed; it must stay the same over one host unit.
		float angle = altar._bagua.transform.localEulerAngles.z;
		Host.Run(1);
		Assert.Equal(angle, altar._bagua.transform.localEulerAngles.z);
		TapShown(Find("bt_tongjing", pass._ShujiaService));
		// the lit altar's bagua turns on, loop after loop (4 s each)
		angle = altar._bagua.transform.localEulerAngles.z;
		// Fourteen host units is longer than several 4 s loops, and the angle must change in every
		// one of them.
		for (int i = 0; i < 14; i++)
		{
			Host.Run(1);
			Assert.NotEqual(angle, altar._bagua.transform.localEulerAngles.z);
			angle = altar._bagua.transform.localEulerAngles.z;
		}
		// The half-set runes come back as 2, 5, 0, 0, and finishing them solves the altar.
		Assert.Equal(new[] { 2, 5, 0, 0 }, altar._gamecontol._list_fuwens.Select(r => r.GetCurIndex));
		SetRunes(GameWorld.Pass6Runes);
		Assert.True(Data._is_tongjingjiemiOver);
		NoErrors();
	}

	// ---- the player's moves ----

	/// <summary>Items in the bag, as a save holds them.</summary>
	void Hold(params int[] ids)
	{
		foreach (int id in ids)
		{
			// Only changes the data in memory; it shows in the scene after Reenter rebuilds the
			// level from it.
			Data._propList.Add(id);
			Data._propHandPicDic[id] = true;
		}
	}

	void OpenAltar()
	{
		TapShown(Find("bt_shujia"));
		TapShown(Find("bt_tongjing", pass._ShujiaService));
	}

	GameObject Find(string name, ViewWindowService view = null)
	{
		// Searches the direct children of the level's main object or of the given view; a missing
		// name throws instead of returning null.
		return (view == null ? pass.mainObj : view.mainObj).transform.Find(name).gameObject;
	}

	void Pick(PropButtonService prop)
	{
		TapShown(prop.gameObject);
		// Fails with the prop id when the tap did not mark the item as picked.
		Assert.True(Data._propHandPicDic[prop.propId], "picked " + prop.propId);
	}

	/// <summary>A prop whose button sits inside its picture (the bowls of water and blood).</summary>
	void PickNested(PropButtonService prop)
	{
		// The collider must be enabled before the tap, so this also checks that the prop can be
		// taken at all.
		Assert.True(prop.button.GetComponent<BoxCollider>().enabled, prop.propId + " can be taken");
		TapShown(prop.button.gameObject);
		Assert.True(Data._propHandPicDic[prop.propId], "picked " + prop.propId);
	}

	void CatchWater()
	{
		// Uses 601 on the water spot and waits 6 host units for the water to fill before taking
		// prop 6.
		UseShown(601, pass._WaterService.propUseButton);
		Host.Run(6);
		PickNested(pass.propButtonServices[6]);
	}

	/// <summary>Taps each rune until it shows its value.</summary>
	void SetRunes(int[] values)
	{
		var runes = pass._TongjingService._gamecontol._list_fuwens;
		// `values` needs one entry per rune; a value a rune can never show would keep this loop
		// going forever.
		for (int i = 0; i < runes.Count; i++)
			while (runes[i].GetCurIndex != values[i]) TapShown(runes[i].gameObject, 0.2f);
		// Runs 3 more host units after the last tap before the caller checks the result.
		Host.Run(3);
	}

	/// <summary>Holds the mirror and drags to its left until the beam settles on the frame.</summary>
	void TurnMirror()
	{
		GameObject mirror = pass._LightService._bg.gameObject;
		// Presses at the screen centre (960, 540), moves 260 pixels to the left, and waits up to 5
		// units for the mirror to settle before releasing.
		Input.SetMouse(new Vector2(960, 540));
		mirror.SendMessage("OnPress", true);
		Input.SetMouse(new Vector2(700, 540));
		Host.RunUntil(() => Data._is_jingziMoveOver, 5);
		mirror.SendMessage("OnPress", false);
		Host.Run(2);
	}

	void TurnRings1(int[] values)
	{
		var rings = pass._Jinhe1Service._gamecontrol._list_huan;
		// The loop stops tapping as soon as the box is solved, and each tap runs 0.4 host units.
		for (int i = 0; i < rings.Count; i++)
			while (rings[i]._index != values[i] && !Data._is_jinhe1Over) TapShown(rings[i].gameObject, 0.4f);
		Host.Run(2);
	}

	void TurnRings2(int[] outer, int[] inner)
	{
		var rings = pass._Jinhe2Service._ganmecontrol._list_huan2s;
		// For each ring, the outer part is turned through _huandi first and then the inner part
		// through _huanzhong; tapping stops once the box is solved.
		for (int i = 0; i < rings.Count; i++)
		{
			while (rings[i].Gethuanoutjiaodu != outer[i] && !Data._is_jinhe2over) TapShown(rings[i]._huandi, 0.4f);
			while (rings[i].Gethuaninjiaodu != inner[i] && !Data._is_jinhe2over) TapShown(rings[i]._huanzhong, 0.4f);
		}
		Host.Run(3);
	}
}
