/*
 * Plays level 8 through the engine host across three scenes held in pass.scene, tapping named
 * objects in each and checking the level's data. Enter starts past the story through
 * EnterPastStory. Given sets data flags and reruns init, so a test can start at a later stage. The
 * helpers solve the puzzles by input: the cake pairs, the lanterns cycled to their words, the
 * wheels of the locks, and the talk. Most checks pair a data flag with a visible result such as a
 * moved prop or a thought label.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Moves789;
using static TestGame;

// Level 8 (PassEightService), played with the player's moves on its prefab (start/Levels/Pass8.cs).
[Collection("engine")]
public class Level8_Tests
{
	PassEightService pass;

	/// <summary>
	/// Scenes are indexed 0, 1 and 2; objects inside them are found by name.
	/// </summary>
	Transform Scene(int i) { return pass.scene[i].transform; }
	void TapIn(int scene, string name, float seconds = 1) { TapShown(Scene(scene).Find(name).gameObject, seconds); }
	void Pick(int id) { PickUp(pass, id); }

	void Enter()
	{
		pass = EnterPastStory<PassEightService>(8);
	}

	void Given(Action<PassEightData> state)
	{
		state(pass.data);
		pass.init();
		Host.Run(1);
	}

	// ---- the puzzles, solved by their moves ----
	void PairCakes()
	{
		TapIn(0, "mooncakes");
		// Tapping all 16 cakes in index order pairs neighbours, 0 with 1, 2 with 3 and so on, as
		// the cake test shows for 2 and 3.
		for (int i = 0; i < 16; i++) TapShown(pass.yuebingService.items[i], 0.1f);
		Host.Run(2);
	}

	void SetLanterns(params int[] words)
	{
		for (int i = 0; i < 5; i++)
			for (int n = pass.items[i].id; n != words[i]; n = (n + 1) % 6) TapShown(pass.items[i].gameObject, 0.1f);
		Host.Run(1);
	}

	void Dial(RollerLockService[] wheels, int[] code)
	{
		// Turn comes from TestGame; three seconds afterwards let the lock open.
		for (int i = 0; i < wheels.Length; i++) Turn(wheels[i], code[i]);
		Host.Run(3);
	}

	void Talk()
	{
		Pass8hei talk = pass.heiService;
		foreach (Pass8duihua step in talk.duihuaArr)
		{
			// A step marked isBT needs the first answer button tapped before its line shows.
			if (step.isBT)
			{
				Assert.True(Host.RunUntil(() => talk.duihuaBT[0].gameObject.activeSelf, 10));
				TapShown(talk.duihuaBT[0].gameObject, 2);
			}
			Assert.True(Host.RunUntil(() => step.think.mainObj.activeSelf, 10), step.str);
			TapShown(step.think.mainObj);
		}
		// When the talk ends its return button is tapped to leave it.
		Assert.True(Host.RunUntil(() => talk.retuenBT.activeInHierarchy, 5));
		TapShown(talk.retuenBT);
	}

	void ToScene(int i)
	{
		// Scene 2 is reached from scene 1 through "toRooms"; any other target through "toHall" in
		// scene 2.
		TapIn(i == 2 ? 1 : 2, i == 2 ? "toRooms" : "toHall");
		Assert.True(pass.scene[i].activeSelf);
	}

	[Fact]
	public void PlaysFromOpeningToEnd_ThenLevel9Opens()
	{
		Enter();
		PairCakes();
		Pick(800);
		Back(pass.yuebingService);
		UseShown(800, pass.use800);
		Pick(806);
		SetLanterns(3, 1, 2, 0, 4);
		Pick(804);
		for (int id = 807; id <= 811; id++) Pick(id);

		pass8taoshu mortar = pass.taoshuService;
		TapIn(0, "mortar");
		// Items 806 to 811 are the six herbs the mortar needs before the pestle works.
		for (int id = 806; id <= 811; id++) UseShown(id, mortar.useYao);
		TapShown(mortar.chuBT.gameObject, 3);
		UseShown(804, mortar.use804);
		Assert.True(Holds(805));
		Back(mortar);
		// 805 is used on the drawer transform in scene 0, and three seconds lead into the talk.
		UseShown(805, Scene(0).Find("drawer"), 3);
		TapShown(pass.s1_think_dxj.mainObj, 2);
		Talk();
		Assert.True(pass.scene[1].activeSelf);

		ToScene(2);
		TapIn(2, "dsyLock");
		Dial(pass.dsyLockService.rollerLockServices, pass.dsyLockService.endValues);
		TapIn(2, "dxjLock");
		Dial(pass.dxjLockService.rollerLockServices, pass.dxjLockService.endValues);
		TapIn(2, "exjLock");
		Pass8exjItem[] left = pass.exjService.itemL;
		// Each left row item is tapped at the slot startArrR gives for its row.
		for (int i = 0; i < left.Length; i++) TapShown(left[i].di[pass.exjService.startArrR[i]].gameObject, 0.2f);
		Host.Run(3);
		Assert.True(pass.data.isDsyLock && pass.data.isDxjLock && pass.data.isExjLock);

		ToScene(1);
		// The hall lanterns answer only when tapped in the checkdl order.
		foreach (int i in pass.checkdl) TapShown(pass.dlBT[i].gameObject, 0.2f);
		Host.Run(3);
		Pick(801);
		TapIn(1, "tree");
		// Five taps on the tree and then 2 and 7 taps on the two flowers produce items 802 and
		// 803.
		for (int i = 0; i < 5; i++) TapShown(pass.baishuService.shu.gameObject, 0.6f);
		Host.Run(2);
		Back(pass.baishuService);
		Pick(802);
		TapShown(pass.huaDoing);
		for (int i = 0; i < 2; i++) TapShown(pass.baihuaService.hua[0].gameObject, 0.6f);
		for (int i = 0; i < 7; i++) TapShown(pass.baihuaService.hua[1].gameObject, 0.6f);
		Host.Run(2);
		Pick(803);
		Back(pass.baihuaService);

		UseShown(801, pass.useDsy);
		UseShown(803, pass.useDxj);
		UseShown(802, pass.useExj);
		Assert.True(Host.RunUntil(() => pass.ending.QNBtn.gameObject.activeInHierarchy, 10));
		TapShown(pass.ending.QNBtn.gameObject, 0.1f);
		// Closing the ending marks level 8 finished and sets oneWeekOver before level 9 opens.
		Assert.Equal(2, DeskService.instance.mainData.passStateDic[8]);
		Assert.True(DeskService.instance.mainData.oneWeekOver);
		Assert.True(Host.RunUntil(() => TestGame.Level() is Pass9Service p && p.mainObj.activeInHierarchy, 10));
		NoErrors();
	}

	[Fact]
	public void SceneOne_CakesVanishInPairs_LanternsHoldTheKeyUntilTheyRead31204()
	{
		Enter();
		pass8yuebing cakes = pass.yuebingService;
		TapIn(0, "mooncakes");
		TapShown(cakes.items[0], 0.1f);
		TapShown(cakes.items[2], 0.1f);
		// A mismatched pair clears the selection and leaves both cakes in place.
		Assert.Null(cakes.select);
		Assert.True(cakes.items[0].activeSelf && cakes.items[2].activeSelf);
		TapShown(cakes.items[2], 0.1f);
		TapShown(cakes.items[3], 0.1f);
		Assert.False(cakes.items[2].activeSelf || cakes.items[3].activeSelf);
		// Cakes 2 and 3 vanish together, and YBOver[1] records that pair.
		Assert.True(pass.data.YBOver[1]);
		Assert.False(cakes.prop800.activeSelf);
		Back(cakes);

		SetLanterns(3, 1, 2, 4, 0);
		Assert.False(pass.data.isDL);
		// A wrong lantern order leaves the key prop at y 339.
		Assert.Equal(339, pass.prop804.transform.localPosition.y);
		SetLanterns(3, 1, 2, 0, 4);
		Assert.True(pass.data.isDL);
		Host.Run(2);
		// The right order drops the key prop to about y 153 once the two seconds have run.
		Assert.Equal(153, pass.prop804.transform.localPosition.y, 1);
		TapShown(pass.items[0].gameObject);
		// Once solved, the lanterns ignore taps, so lantern 0 stays at 3.
		Assert.Equal(3, pass.items[0].id);
		NoErrors();
	}

	[Fact]
	public void Mortar_TakesOnlyHerbs_ThePestleWaitsForAllSix()
	{
		Enter();
		// Herbs 1 to 5 are marked used, so only 806 is missing from the mortar.
		Given(d => { d.propList.AddRange(new[] { 800, 806 }); for (int i = 1; i < 6; i++) d.useYao[i] = true; });
		pass8taoshu mortar = pass.taoshuService;
		TapIn(0, "mortar");
		TapShown(mortar.chuBT.gameObject);
		// A pestle tap before all six herbs are in leaves clickChu unset.
		Assert.False(pass.data.clickChu);
		UseShown(800, mortar.useYao);
		// 800 is not a herb: it gives a note and stays in the bag.
		Assert.Equal("得拿个东西来装", Note());
		Assert.True(Holds(800));
		UseShown(806, mortar.useYao);
		Assert.True(mortar.chuBT.enabled);
		TapShown(mortar.chuBT.gameObject, 3);
		Assert.True(pass.data.clickChu);
		Assert.True(mortar.use804.activeSelf);
		NoErrors();
	}

	[Fact]
	public void Locks_OpenToTheirCodeInOrderOrReversed_EachWithItsThought_AWrongCodeStaysShut()
	{
		Enter();
		// isDuihua set lets the talk be skipped so scene 2 can be reached.
		Given(d => d.isDuihua = true);
		ToScene(2);
		Pass8_lock son = pass.dsyLockService;
		TapIn(2, "dsyLock");
		// 2, 4, 6, 7 leaves the lock shut; turning the last wheel to 1 (2, 4, 6, 1) opens it.
		Dial(son.rollerLockServices, new[] { 2, 4, 6, 7 });
		Assert.False(pass.data.isDsyLock);
		Turn(son.rollerLockServices[3], 1);
		Host.Run(3);
		Assert.True(pass.data.isDsyLock);
		Assert.False(son.mainObj.activeSelf);
		Assert.Equal("为何爹爹会。。。？难道是因为傀儡？这可不能让人知道！", pass.S3_think_dsy.label.text);

		Pass8DxjLock daughter = pass.dxjLockService;
		TapIn(2, "dxjLock");
		// The reversed end values open the second lock too, as the title's "reversed" case.
		Dial(daughter.rollerLockServices, daughter.endValues.Reverse().ToArray());
		Assert.True(pass.data.isDxjLock);
		Assert.Equal("不久后我将与赵公子成亲，娘，您可以安息了。", pass.S3_think_dxj.label.text);

		Pass8exjjiemi rows = pass.exjService;
		TapIn(2, "exjLock");
		// Two of the three right-row taps leave the lock shut; the third, given three seconds,
		// opens it.
		for (int i = 0; i < 2; i++) TapShown(rows.itemR[i].di[rows.startArrL[i]].gameObject, 0.2f);
		Assert.False(pass.data.isExjLock);
		TapShown(rows.itemR[2].di[rows.startArrL[2]].gameObject, 3);
		Assert.True(pass.data.isExjLock);
		Assert.Equal("娘亲让我以后听哥哥的话。", pass.S3_think_exj.label.text);
		NoErrors();
	}

	[Fact]
	public void HallLanterns_AnswerOnlyOnceTheLocksAreOpen_InTheOrderTheyTurn()
	{
		Enter();
		Given(d => d.isDuihua = true);
		// With the locks still shut, even the checkdl order leaves isDLS2 unset.
		foreach (int i in pass.checkdl) TapShown(pass.dlBT[i].gameObject, 0.2f);
		Assert.False(pass.data.isDLS2);

		Given(d => d.isDsyLock = d.isDxjLock = d.isExjLock = true);
		// With the locks open, taps in the order 0, 1, 2 still fail, and only the checkdl order
		// sets isDLS2.
		for (int i = 0; i < 3; i++) TapShown(pass.dlBT[i].gameObject, 0.2f);
		Assert.False(pass.data.isDLS2);
		foreach (int i in pass.checkdl) TapShown(pass.dlBT[i].gameObject, 0.2f);
		Assert.True(pass.data.isDLS2);
		Host.Run(3);
		Pick(801);
		NoErrors();
	}

	[Fact]
	public void LeftHalfWay_ReopensAsSaved()
	{
		Enter();
		PairCakes();
		Pick(800);
		Back(pass.yuebingService);
		UseShown(800, pass.use800);
		Pick(806);
		SetLanterns(3, 1, 2, 0, 4);
		pass = Reenter(pass);

		Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
		Assert.True(Holds(806));
		Assert.True(pass.data.isYB && pass.data.use800 && pass.data.isDL);
		Assert.True(pass.s1_exj_yb.activeSelf);
		Assert.False(pass.use800.activeSelf);
		// The lantern ids come back in the solved order, with their buttons disabled.
		Assert.Equal(new[] { 3, 1, 2, 0, 4 }, pass.items.Select(t => t.id));
		Assert.False(pass.items[0].button.enabled);
		Assert.Equal(139, pass.prop804.transform.localPosition.y);
		TapIn(0, "mooncakes");
		// The solved cake view no longer opens from the scene.
		Assert.False(pass.yuebingService.mainObj.activeSelf);
		Pick(804);
		NoErrors();
	}
}
