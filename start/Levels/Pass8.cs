// Level 8's prefab wiring: the Mid-Autumn night of the family (scene 1), the funeral hall (scene 2)
// and the rooms of the three children (scene 3). Scene 1: the moon cakes pair up into cake 800 for the
// second daughter (exj), who gives the orange peel 806; the five lanterns read 3,1,2,0,4 and drop the
// key 804; the herbs 807-811 lie about the yard; the six herbs in the mortar, the pestle, then 804 on
// the mortar give the drawer key 805, which opens the drawer: the eldest daughter (dxj) brings the
// news, and the dark talk follows. Scene 3: the son's lock (2468), the daughter's lock (357) and the
// symbol rows. Scene 2: the lanterns answer in the order they turn (1,0,2) with the cloth 801, the tree
// shaken five times drops 802, the two flowers turned upright give 803; 801, 803 and 802 laid before
// the son, the daughter and the second daughter end the level in the credits.
using UnityEngine;

public static partial class GameWorld
{
	static partial void Wire8(PassEightService pass)
	{
		Transform root = pass.transform;
		Transform s1 = pass.scene[0].transform, s2 = pass.scene[1].transform, s3 = pass.scene[2].transform;
		pass.juqingStr = "中秋月圆，一家人却迟迟没有团聚……";
		pass.data.propIdBeginValue = 800;
		pass.data.propIdEndValue = 811;
		pass.mainScrollView = pass.mainPanel.gameObject.AddComponent<UIScrollView>();
		pass.clickEvent_changeView = Scene789.Event(root, "changeView", pass.changeView_now);
		Scene789.Eyes(pass.zCService);

		// scene 1: the father, the second daughter with her moon cake, the son, the eldest daughter
		pass.s1_Think_jfr = Scene789.Bubble(s1, "jfrThink", pass.Click_jfr);
		pass.s1_Think_exj = Scene789.Bubble(s1, "exjThink", null);
		pass.s1_think_dsy = Scene789.Bubble(s1, "dsyThink", null);
		pass.s1_think_dxj = Scene789.Bubble(s1, "dxjThink", pass.ClickDxjDuihua);
		Scene789.Button(s1, "exj", pass, "Click_s1_exj");
		Scene789.Button(s1, "dsy", pass, "Click_dsy");
		Scene789.Button(s1, "dsyRoom", pass, "Enter_Dsy");
		Scene789.Button(s1, "mooncakes", pass, "Enter_Yuebing");
		Scene789.Button(s1, "mortar", pass, "Click_taoshu");
		foreach (GameObject go in new[] { pass.s1_exj_yb, pass.use800, pass.prop806, pass.tu805, pass.dxj, pass.prop804 })
			go.transform.SetParent(s1, false);
		PropUseButtonService cake = Scene789.Use(pass.use800, pass.Use800_true, null, 800);
		PropUseButtonService drawer = Scene789.Use(Scene789.Child(s1, "drawer"), pass.Use805, null, 805);

		// the lanterns: five tiles that turn through six words, the moon that hints, the rope with the key
		foreach (Pass8DLItem stray in pass.items) Scene789.Drop(stray);
		pass.items = new Pass8DLItem[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject tile = Scene789.Child(s1, "lantern" + i);
			tile.AddComponent<UIButton>();
			Scene789.Child(tile.transform, "frame");
			Scene789.Child(tile.transform, "word").AddComponent<UISprite>();
			pass.items[i] = tile.AddComponent<Pass8DLItem>();
		}
		Scene789.Button(pass.lySprite.transform, null, pass, "Click_Moon");

		// the mortar: six herbs, the pestle, the key that opens its drawer
		pass8taoshu mortar = pass.taoshuService;
		Scene789.Window(mortar);
		Scene789.Objects(mortar.yao, "herb", 6);
		Scene789.Use(mortar.useYao, mortar.UseyYao_true, mortar.UseYao_false, 806, 807, 808, 809, 810, 811);
		Wire(mortar.chuBT.gameObject, mortar, "Click_chu");
		Scene789.Use(mortar.use804, mortar.Use804_true, null, 804);
		Scene789.Drop(mortar.prop805);
		mortar.prop805 = Scene789.Prop(mortar.mainObj.transform, 805);

		// the moon cakes: eight pairs (ids 10*pair + 0/1)
		pass8yuebing cakes = pass.yuebingService;
		Scene789.Window(cakes);
		Scene789.Drop(cakes.select);
		cakes.select = null;
		Scene789.Drop(cakes.jump);
		cakes.jump = Scene789.Part<JumpGameDely>(cakes.mainObj.transform, "skip");
		cakes.items = new GameObject[16];
		for (int i = 0; i < 16; i++)
		{
			cakes.items[i] = Scene789.Child(cakes.jiemi.transform, "cake" + i);
			cakes.items[i].AddComponent<UIButton>();
			cakes.items[i].AddComponent<Pass8YBitem>().id = i / 2 * 10 + i % 2;
		}
		Scene789.Window(pass.dsyService);

		// the dark talk after the news
		Pass8hei talk = pass.heiService;
		Scene789.Window(talk);
		Wire(talk.retuenBT, talk, "ButtonClick_Close");
		talk.thinkT = Scene789.Bubble(talk.mainObj.transform, "thinkT", talk.Click_duihua);
		talk.thinkB = Scene789.Bubble(talk.mainObj.transform, "thinkB", talk.Click_duihua);
		string[] fields = { "one", "two", "three" };
		talk.duihuaBT = new UIButton[3];
		talk.labels = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject answer = Scene789.Button(talk.mainObj.transform, "answer" + i, talk, "Click_BT", talk, fields[i]);
			talk.duihuaBT[i] = answer.GetComponent<UIButton>();
			talk.labels[i] = Scene789.Child(answer.transform, "label").AddComponent<UILabel>();
		}
		talk.duihuaArr = new[]
		{
			new Pass8duihua { str = "爹爹和二娘怎么会突然就……", think = talk.thinkT },
			new Pass8duihua { str = "大夫说，二老是中了毒。", think = talk.thinkB },
			new Pass8duihua { str = "是谁下的毒？#会不会是意外？#先办后事吧。", isBT = true, think = talk.thinkT },
			new Pass8duihua { str = "此事不可声张，先给二老办丧事。", think = talk.thinkB },
			new Pass8duihua { str = "我去备白布。#我去采白花。#我去守灵。", isBT = true, think = talk.thinkT },
			new Pass8duihua { str = "去吧，灵堂那边还缺好些东西。", think = talk.thinkB },
		};

		// scene 2: the hall; scene 3: the rooms with the three locks
		Scene789.Button(s2, "toRooms", pass, "Enter_S3");
		Scene789.Button(s3, "toHall", pass, "Enter_S2");
		pass.S2_think_dsy = Scene789.Bubble(s2, "dsyThink", null);
		pass.S2_think_dxj = Scene789.Bubble(s2, "dxjThink", null);
		pass.S2_think_exj = Scene789.Bubble(s2, "exjThink", null);
		pass.S3_think_dsy = Scene789.Bubble(s3, "dsyThink", null);
		pass.S3_think_dxj = Scene789.Bubble(s3, "dxjThink", null);
		pass.S3_think_exj = Scene789.Bubble(s3, "exjThink", null);
		foreach (GameObject go in new[] { pass.useDsy, pass.useDxj, pass.useExj, pass.prop_802, pass.exjhua, pass.dxjhua, pass.dsy0, pass.dsy1, pass.huaDoing, pass.huaOver, pass.prop801 })
			go.transform.SetParent(s2, false);
		PropUseButtonService dsyGift = Scene789.Use(pass.useDsy, pass.Use_dsy, null, 801);
		PropUseButtonService dxjGift = Scene789.Use(pass.useDxj, pass.Use_dxj, null, 803);
		PropUseButtonService exjGift = Scene789.Use(pass.useExj, pass.Use_exj, null, 802);
		pass.useButtons = new[] { cake, dsyGift, dxjGift, drawer, exjGift };
		pass.checkdl = new[] { 1, 0, 2 };
		pass.dlBT = new UIButton[3];
		for (int i = 0; i < 3; i++)
			pass.dlBT[i] = Scene789.Button(s2, "hallLantern" + i, pass, "Click_DL" + i).GetComponent<UIButton>();
		pass.uvPlay = Scene789.Part<WYUvPlay>(s2, "lanternGlow");
		pass.uvPlay.lie = 4;
		pass.uvPlay.hang = 2;
		pass.uvPlay.runModel = new WYUvModel { endFrame = 7, speed = 0.05f };
		Scene789.Button(s2, "tree", pass, "Enter_baishu");
		Wire(pass.huaDoing, pass, "Enter_baihua");

		Pass8baishu tree = pass.baishuService;
		Scene789.Window(tree);
		Scene789.Button(tree.shu, null, tree, "Click_shu");
		pass8baihua flowers = pass.baihuaService;
		Scene789.Window(flowers);
		Scene789.Drop(flowers.jump);
		flowers.jump = Scene789.Part<JumpGameDely>(flowers.mainObj.transform, "skip");
		Scene789.Button(flowers.hua[0], null, flowers, "Click_hua0");
		Scene789.Button(flowers.hua[1], null, flowers, "Click_hua1");

		Scene789.Button(s3, "dsyLock", pass, "Enter_dsylock");
		Scene789.Button(s3, "dxjLock", pass, "Enter_dxjLock");
		Scene789.Button(s3, "exjLock", pass, "Enter_exj");
		Pass8_lock dsyLock = pass.dsyLockService;
		Scene789.Window(dsyLock);
		dsyLock.endValues = new[] { 2, 4, 6, 8 };
		dsyLock.rollerLockServices = new RollerLockService[4];
		for (int i = 0; i < 4; i++) dsyLock.rollerLockServices[i] = Scene789.Roller(dsyLock.mainObj.transform, i, dsyLock);
		Pass8DxjLock dxjLock = pass.dxjLockService;
		Scene789.Window(dxjLock);
		dxjLock.endValues = new[] { 3, 5, 7 };
		dxjLock.rollerLockServices = new RollerLockService[3];
		for (int i = 0; i < 3; i++) dxjLock.rollerLockServices[i] = Scene789.Roller(dxjLock.mainObj.transform, i, dxjLock);
		Pass8exjjiemi rows = pass.exjService;
		Scene789.Window(rows);
		rows.startArrL = new[] { 0, 1, 2 };
		rows.startArrR = new[] { 2, 0, 3 };
		foreach (Transform side in new[] { rows.L, rows.R })
		{
			side.SetParent(rows.mainObj.transform, false);
			for (int i = 0; i < 3; i++)
			{
				Pass8exjItem row = Scene789.Child(side, side.name + i).AddComponent<Pass8exjItem>();
				Transform slots = Scene789.Child(row.transform, "slots").transform;
				for (int k = 0; k < 4; k++) row.di[k] = Scene789.Child(slots, "slot" + k).AddComponent<UIButton>();
				row.tu = Scene789.Child(row.transform, "marker").transform;
			}
		}

		// the credits the level ends in
		EndingWindow ending = pass.ending;
		ending.QNBtn.transform.SetParent(ending.mainObj.transform, false);
		Scene789.Child(ending.QNBtn.transform, "label").AddComponent<UILabel>();
		for (int i = 0; i < 4; i++)
		{
			GameObject page = Scene789.Child(ending.iGrid.transform, "page" + i);
			page.AddComponent<UIGrid>();
			page.AddComponent<UIDragScrollView>();
		}

		pass.propButtonServices = new[]
		{
			Scene789.Prop(cakes.prop800.transform, 800),
			Scene789.Prop(pass.prop801.transform, 801),
			Scene789.Prop(pass.prop_802.transform, 802),
			Scene789.Prop(flowers.prop, 803),
			Scene789.Prop(pass.prop804.transform, 804),
			mortar.prop805,
			Scene789.Prop(pass.prop806.transform, 806),
			Scene789.Prop(s1, 807),
			Scene789.Prop(s1, 808),
			Scene789.Prop(s1, 809),
			Scene789.Prop(s1, 810),
			Scene789.Prop(s1, 811),
		};
	}

}
