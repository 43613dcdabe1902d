/*
 * Plays level 9 through its own UI in the test engine. Enter loads the level and clicks past its
 * intro panel. Given rewrites the level's data and calls init again, so a test can start partway
 * through. The puzzle helpers tap the level's child objects in a chosen order. The tests chain
 * props, puzzles and an ending choice, then check the saved pass state, the emotion, the story
 * text and the view that follows. The pass field is reassigned by Enter and by Reenter, so the
 * helpers act on whichever level instance it currently holds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Moves789;
using static TestGame;

// Level 9 (Pass9Service), played with the player's moves on its prefab (start/Levels/Pass9.cs).
[Collection("engine")]
public class Level9_Tests
{
	/// <summary>
	/// The level under test. The `pass == null` checks rely on Unity's overloaded equality, which
	/// makes a destroyed object compare equal to null once the level closes.
	/// </summary>
	Pass9Service pass;

	/// <summary>
	/// Transform.Find returns null for an unknown name, so a missing child fails here with a
	/// NullReferenceException rather than a tap on the wrong object.
	/// </summary>
	void TapAt(string name, float seconds = 1) { TapShown(pass.transform.Find(name).gameObject, seconds); }
	void Pick(int id) { PickUp(pass, id); }

	void Enter()
	{
		pass = TestGame.EnterLevel<Pass9Service>(9);
		PassCommonService intro = SceneService.instance.getPassCommonService();
		Assert.True(pass.starwindow.activeSelf);
		Assert.True(Host.RunUntil(() => intro.mainObj.activeSelf, 10));
		TestGame.Click(intro.juqingBT);
	}

	/// <summary>
	/// The data is changed before init runs, so init starts from the changed state. One second of
	/// engine time then passes before the test goes on.
	/// </summary>
	void Given(Action<Pass9Data> state)
	{
		state(pass.data);
		pass.init();
		Host.Run(1);
	}

	// ---- the puzzles, solved by their moves ----
	void TapPetals(params int[] ids)
	{
		// Each id taps the first petal that is both active and carries that Pass9taoshuItem id.
		// First throws if no such petal is showing. With (0, 1, 0, 2), a petal with id 0 must
		// therefore still be active at the third tap.
		GameObject[] petals = pass.shizhuoService.bt;
		foreach (int id in ids) TapShown(petals.First(p => p.activeSelf && p.GetComponent<Pass9taoshuItem>().id == id), 0.2f);
	}

	void LightBagua(params int[] signs)
	{
		// The tap goes to the parent of each bagua image, not to the image itself.
		foreach (int i in signs) TapShown(pass.baguaService.tu[i].transform.parent.gameObject, 0.2f);
	}

	void TapCells(Func<int, bool> which)
	{
		// Walks all 64 cells in index order. The tests read index i as row i / 8 and column i % 8
		// of an 8x8 board.
		for (int i = 0; i < 64; i++)
			if (which(i)) TapShown(pass.jiemiService.items[i].gameObject, 0.02f);
	}

	void ToFormation()
	{
		Assert.True(Host.RunUntil(() => pass.zhenfaBT.activeInHierarchy, 10));
		TapShown(pass.zhenfaBT);
	}

	[Fact]
	public void PlaysFromOpeningToAnEnding_ThenLevelSelectOpens()
	{
		Enter();
		// The props chain into each other. 903 used on the bushes yields 904, 907 from the branch
		// used on the stove yields 900, and the grass yields 901 after five taps. The petals yield
		// 902, the insects yield 905, and 905 used on use905 yields 906. Five of these are later
		// placed in the formation.
		Pick(903);
		TapAt("bushes");
		UseShown(903, pass.guanmuService.use903);
		Pick(904);
		Back(pass.guanmuService);
		TapAt("branch");
		Pick(907);
		Back(pass.taoshuzhiService);
		TapAt("stove");
		UseShown(907, pass.huoluService.use907);
		Pick(900);
		Back(pass.huoluService);
		TapAt("grass");
		for (int i = 0; i < 5; i++) TapShown(pass.caocongService.button.gameObject);
		Pick(901);
		Back(pass.caocongService);
		TapAt("stoneTable");
		TapPetals(0, 1, 0, 2);
		Pick(902);
		Back(pass.shizhuoService);
		TapShown(pass.zhiwuWindow.gameObject);
		UIButton[] insects = pass.guanmu2Service.bt;
		foreach (int i in new[] { 0, 2, 1, 2 }) TapShown(insects[i].gameObject, 0.2f);
		Pick(905);
		Back(pass.guanmu2Service);
		UseShown(905, pass.use905, 2);
		Assert.True(Holds(906));

		TapShown(pass.bagua);
		// Exactly signs 0, 3 and 6 must be lit. The garden test shows that 0, 3 and 5, or 0, 3, 5
		// and 6, leave isbagua false.
		LightBagua(0, 3, 6);
		Host.Run(2);
		ToFormation();
		Pass9zhenfa formation = pass.zhenfaService;
		int[] placed = { 900, 901, 902, 904, 906 };
		// Item placed[i] goes to place i: 900→0, 901→1, 902→2, 904→3, 906→4.
		for (int i = 0; i < 5; i++) UseShown(placed[i], formation.useArr[i]);
		TapShown(formation.zhenfaBT);
		// Taps exactly the cells listed in jiemiService.arr, the pattern the grid expects.
		TapCells(i => pass.jiemiService.arr.Contains(i));
		Assert.True(pass.data.iszhenfa);
		Assert.True(Host.RunUntil(() => !pass.jiemiService.mainObj.activeSelf && !pass.starwindow.activeSelf, 15));
		// The story is read before the choice. The "lady" button shows story 0 and leaves emotion
		// 0.
		string story = formation.YiZhouMuJieJu[0];
		TapShown(formation.qingxuBT.transform.Find("lady").gameObject, 3);

		MainData main = DeskService.instance.mainData;
		Assert.Equal(2, main.passStateDic[9]);
		Assert.Equal(0, main.emotionID);
		Assert.Equal(story, SceneService.instance.getPassCommonService().juqingLabel.text);
		Assert.Equal(ViewType.ChosePassView, DeskService.instance.desk.curViewType);
		Assert.True(SceneService.instance.getChosePassService().gameObject.activeInHierarchy);
		Assert.True(pass == null, "level 9 closed");
		NoErrors();
	}

	[Fact]
	public void OtherEndings_EachTellsItsStory_AndChoosesItsEmotion()
	{
		// Each tuple is (button, story index, emotion). "daughter" shows story 1 and sets emotion
		// 2, while "wife" shows story 2 and sets emotion 1, so story and emotion do not follow the
		// same order.
		var endings = new[] { ("daughter", 1, 2), ("wife", 2, 1) };
		foreach ((string button, int story, int emotion) in endings)
		{
			Enter();
			// Marks bagua and formation solved and all five places filled, so ToFormation leads
			// straight to the ending buttons.
			Given(d => { d.isbagua = d.iszhenfa = true; d.useArr = new[] { true, true, true, true, true }; });
			ToFormation();
			string text = pass.zhenfaService.YiZhouMuJieJu[story];
			TapShown(pass.zhenfaService.qingxuBT.transform.Find(button).gameObject, 3);
			Assert.Equal(text, SceneService.instance.getPassCommonService().juqingLabel.text);
			Assert.Equal(emotion, DeskService.instance.mainData.emotionID);
			Assert.Equal(ViewType.ChosePassView, DeskService.instance.desk.curViewType);
		}
		NoErrors();
	}

	[Fact]
	public void GardenPuzzles_StoneTableInOrder_InsectsAt021_BaguaAtExactly036()
	{
		Enter();
		TapAt("stoneTable");
		// A wrong order leaves istaohua false and every petal showing again, so the next try
		// starts from scratch.
		TapPetals(1, 0, 0, 2);
		Assert.False(pass.data.istaohua);
		Assert.All(pass.shizhuoService.bt, p => Assert.True(p.activeSelf));
		TapPetals(0, 1, 0, 2);
		Assert.True(pass.data.istaohua);
		Back(pass.shizhuoService);

		TapShown(pass.zhiwuWindow.gameObject);
		UIButton[] insects = pass.guanmu2Service.bt;
		foreach (int i in new[] { 0, 1 }) TapShown(insects[i].gameObject, 0.2f);
		Assert.False(pass.data.isshuye);
		Assert.Equal("chong1", pass.guanmu2Service.chong[0].spriteName);
		// Together with the two taps before, the sequence is 0,1,0,1,0,2,1,2. Its last four taps
		// match the winning 0,2,1,2 of the full playthrough.
		foreach (int i in new[] { 0, 1, 0, 2, 1, 2 }) TapShown(insects[i].gameObject, 0.2f);
		Assert.True(pass.data.isshuye);
		Assert.False(insects[0].enabled);
		Back(pass.guanmu2Service);

		TapShown(pass.bagua);
		// After 0, 3, 5 and then 6, four signs are lit. The test expects a second tap on 5 to turn
		// it off, leaving exactly 0, 3 and 6.
		LightBagua(0, 3, 5);
		Assert.False(pass.data.isbagua);
		LightBagua(6);
		Assert.False(pass.data.isbagua);
		LightBagua(5);
		Assert.True(pass.data.isbagua);
		NoErrors();
	}

	[Fact]
	public void Formation_PlacesTakeOnlyTheirItem_ThePatternIsItsBorder()
	{
		Enter();
		// Place 0 is left empty and its item 900 is held, along with 901, so the place can be
		// tried with the wrong item first.
		Given(d => { d.isbagua = true; d.propList.AddRange(new[] { 900, 901 }); d.useArr = new[] { false, true, true, true, true }; });
		ToFormation();
		Pass9zhenfa formation = pass.zhenfaService;
		Assert.False(formation.qingxuBT.activeSelf);
		// The wrong item stays in the inventory and the formation button stays hidden.
		UseShown(901, formation.useArr[0]);
		Assert.True(Holds(901));
		Assert.False(formation.zhenfaBT.activeSelf);
		UseShown(900, formation.useArr[0]);
		Assert.True(formation.tuArr[0].activeSelf);

		TapShown(formation.zhenfaBT);
		// This lights the top row (i < 8), the bottom row (i >= 56), the left column (i % 8 == 0)
		// and the right column except 15, plus inner cell 9 (row 1, column 1). That is the border
		// with one cell moved, so iszhenfa stays false.
		TapCells(i => i < 8 || i >= 56 || i % 8 == 0 || (i % 8 == 7 && i != 15) || i == 9);
		Assert.False(pass.data.iszhenfa);
		// Tapping 9 again clears it and 15 fills the gap, leaving exactly the 28 border cells (8 +
		// 8 + 6 + 6).
		TapCells(i => i == 9 || i == 15);
		Assert.True(pass.data.iszhenfa);
		Assert.True(Host.RunUntil(() => formation.qingxuBT.activeInHierarchy && !pass.starwindow.activeSelf, 15));
		NoErrors();
	}

	[Fact]
	public void LeftHalfWay_ReopensAsSaved()
	{
		Enter();
		Pick(903);
		TapAt("bushes");
		UseShown(903, pass.guanmuService.use903);
		Back(pass.guanmuService);
		TapAt("grass");
		for (int i = 0; i < 3; i++) TapShown(pass.caocongService.button.gameObject);
		Back(pass.caocongService);
		TapAt("stoneTable");
		TapPetals(0, 1, 0, 2);
		Back(pass.shizhuoService);
		// Leaves with 904 and 902 not yet picked and the grass tapped only three times, so the
		// checks below show that unfinished state was kept.
		pass = Reenter(pass);

		Host.Run(1);
		Assert.False(pass.starwindow.activeSelf);
		Assert.True(pass.use_903.activeSelf);
		TapAt("bushes");
		Assert.True(pass.guanmuService.tu.activeSelf);
		Pick(904);
		Back(pass.guanmuService);
		TapAt("grass");
		// The expected x is -25 + 18 * 3 = 29: three saved taps, each moving the button 18 units
		// from -25.
		Assert.Equal(-25 + 18 * 3, pass.caocongService.button.transform.localPosition.x);
		Back(pass.caocongService);
		TapAt("stoneTable");
		Pick(902);
		NoErrors();
	}
}
