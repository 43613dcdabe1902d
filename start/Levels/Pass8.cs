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
		pass.clickEvent_changeView = Kit.OverEvent(root, "changeView", pass.changeView_now);
		Scene789.Eyes(pass.zCService);

		// scene 1: the father, the second daughter with her moon cake, the son, the eldest daughter
		pass.s1_Think_jfr = Scene789.Bubble(s1, "jfrThink", pass.Click_jfr);
		pass.s1_Think_exj = Scene789.Bubble(s1, "exjThink", null);
		pass.s1_think_dsy = Scene789.Bubble(s1, "dsyThink", null);
		pass.s1_think_dxj = Scene789.Bubble(s1, "dxjThink", pass.ClickDxjDuihua);
		Kit.Button(s1, "exj", pass, "Click_s1_exj");
		Kit.Button(s1, "dsy", pass, "Click_dsy");
		Kit.Button(s1, "dsyRoom", pass, "Enter_Dsy");
		Kit.Button(s1, "mooncakes", pass, "Enter_Yuebing");
		Kit.Button(s1, "mortar", pass, "Click_taoshu");
		foreach (GameObject go in new[] { pass.s1_exj_yb, pass.use800, pass.prop806, pass.tu805, pass.dxj, pass.prop804 })
			go.transform.SetParent(s1, false);
		PropUseButtonService cake = Kit.Use(pass.use800, pass.Use800_true, null, 800);
		PropUseButtonService drawer = Kit.Use(Kit.Child(s1, "drawer"), pass.Use805, null, 805);

		// the lanterns: five tiles that turn through six words, the moon that hints, the rope with the key
		foreach (Pass8DLItem stray in pass.items) Kit.Drop(stray);
		pass.items = new Pass8DLItem[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject tile = Kit.Child(s1, "lantern" + i);
			tile.AddComponent<UIButton>();
			Kit.Child(tile.transform, "frame");
			Kit.Child(tile.transform, "word").AddComponent<UISprite>();
			pass.items[i] = tile.AddComponent<Pass8DLItem>();
		}
		Kit.Button(pass.lySprite.transform, null, pass, "Click_Moon");

		// the mortar: six herbs, the pestle, the key that opens its drawer
		pass8taoshu mortar = pass.taoshuService;
		Kit.Window(mortar, backButton: "back");
		Kit.Objects(mortar.yao, "herb", 6);
		Kit.Use(mortar.useYao, mortar.UseyYao_true, mortar.UseYao_false, 806, 807, 808, 809, 810, 811);
		Wire(mortar.chuBT.gameObject, mortar, "Click_chu");
		Kit.Use(mortar.use804, mortar.Use804_true, null, 804);
		Kit.Drop(mortar.prop805);
		mortar.prop805 = Kit.PropOnItself(mortar.mainObj.transform, 805);

		// the moon cakes: eight pairs (ids 10*pair + 0/1)
		pass8yuebing cakes = pass.yuebingService;
		Kit.Window(cakes, backButton: "back");
		Kit.Drop(cakes.select);
		cakes.select = null;
		Kit.Drop(cakes.jump);
		cakes.jump = Kit.Skip(cakes.mainObj.transform, cakes, "Click_Jump");
		cakes.items = new GameObject[16];
		for (int i = 0; i < 16; i++)
		{
			cakes.items[i] = Kit.Child(cakes.jiemi.transform, "cake" + i);
			cakes.items[i].AddComponent<UIButton>();
			cakes.items[i].AddComponent<Pass8YBitem>().id = i / 2 * 10 + i % 2;
		}
		Kit.Window(pass.dsyService, backButton: "back");

		// the dark talk after the news
		Pass8hei talk = pass.heiService;
		Kit.Window(talk, backButton: "back");
		Wire(talk.retuenBT, talk, "ButtonClick_Close");
		talk.thinkT = Scene789.Bubble(talk.mainObj.transform, "thinkT", talk.Click_duihua);
		talk.thinkB = Scene789.Bubble(talk.mainObj.transform, "thinkB", talk.Click_duihua);
		string[] fields = { "one", "two", "three" };
		talk.duihuaBT = new UIButton[3];
		talk.labels = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject answer = Kit.Button(talk.mainObj.transform, "answer" + i, talk, "Click_BT", talk, fields[i]);
			talk.duihuaBT[i] = answer.GetComponent<UIButton>();
			talk.labels[i] = Kit.Child(answer.transform, "label").AddComponent<UILabel>();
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
		Kit.Button(s2, "toRooms", pass, "Enter_S3");
		Kit.Button(s3, "toHall", pass, "Enter_S2");
		pass.S2_think_dsy = Scene789.Bubble(s2, "dsyThink", null);
		pass.S2_think_dxj = Scene789.Bubble(s2, "dxjThink", null);
		pass.S2_think_exj = Scene789.Bubble(s2, "exjThink", null);
		pass.S3_think_dsy = Scene789.Bubble(s3, "dsyThink", null);
		pass.S3_think_dxj = Scene789.Bubble(s3, "dxjThink", null);
		pass.S3_think_exj = Scene789.Bubble(s3, "exjThink", null);
		foreach (GameObject go in new[] { pass.useDsy, pass.useDxj, pass.useExj, pass.prop_802, pass.exjhua, pass.dxjhua, pass.dsy0, pass.dsy1, pass.huaDoing, pass.huaOver, pass.prop801 })
			go.transform.SetParent(s2, false);
		PropUseButtonService dsyGift = Kit.Use(pass.useDsy, pass.Use_dsy, null, 801);
		PropUseButtonService dxjGift = Kit.Use(pass.useDxj, pass.Use_dxj, null, 803);
		PropUseButtonService exjGift = Kit.Use(pass.useExj, pass.Use_exj, null, 802);
		pass.useButtons = new[] { cake, dsyGift, dxjGift, drawer, exjGift };
		pass.checkdl = new[] { 1, 0, 2 };
		pass.dlBT = new UIButton[3];
		for (int i = 0; i < 3; i++)
			pass.dlBT[i] = Kit.Button(s2, "hallLantern" + i, pass, "Click_DL" + i).GetComponent<UIButton>();
		pass.uvPlay = Kit.Part<WYUvPlay>(s2, "lanternGlow");
		Kit.Sheet(pass.uvPlay, 4, 2, 0.05f, events: false, awake: true);
		Kit.Button(s2, "tree", pass, "Enter_baishu");
		Wire(pass.huaDoing, pass, "Enter_baihua");

		Pass8baishu tree = pass.baishuService;
		Kit.Window(tree, backButton: "back");
		Kit.Button(tree.shu, null, tree, "Click_shu");
		pass8baihua flowers = pass.baihuaService;
		Kit.Window(flowers, backButton: "back");
		Kit.Drop(flowers.jump);
		flowers.jump = Kit.Skip(flowers.mainObj.transform, flowers, "Click_Jump");
		Kit.Button(flowers.hua[0], null, flowers, "Click_hua0");
		Kit.Button(flowers.hua[1], null, flowers, "Click_hua1");

		Kit.Button(s3, "dsyLock", pass, "Enter_dsylock");
		Kit.Button(s3, "dxjLock", pass, "Enter_dxjLock");
		Kit.Button(s3, "exjLock", pass, "Enter_exj");
		Pass8_lock dsyLock = pass.dsyLockService;
		Kit.Window(dsyLock, backButton: "back");
		dsyLock.endValues = new[] { 2, 4, 6, 8 };
		dsyLock.rollerLockServices = new RollerLockService[4];
		for (int i = 0; i < 4; i++) dsyLock.rollerLockServices[i] = Kit.Roller(dsyLock.mainObj.transform, i, dsyLock);
		Pass8DxjLock dxjLock = pass.dxjLockService;
		Kit.Window(dxjLock, backButton: "back");
		dxjLock.endValues = new[] { 3, 5, 7 };
		dxjLock.rollerLockServices = new RollerLockService[3];
		for (int i = 0; i < 3; i++) dxjLock.rollerLockServices[i] = Kit.Roller(dxjLock.mainObj.transform, i, dxjLock);
		Pass8exjjiemi rows = pass.exjService;
		Kit.Window(rows, backButton: "back");
		rows.startArrL = new[] { 0, 1, 2 };
		rows.startArrR = new[] { 2, 0, 3 };
		foreach (Transform side in new[] { rows.L, rows.R })
		{
			side.SetParent(rows.mainObj.transform, false);
			for (int i = 0; i < 3; i++)
			{
				Pass8exjItem row = Kit.Child(side, side.name + i).AddComponent<Pass8exjItem>();
				Transform slots = Kit.Child(row.transform, "slots").transform;
				for (int k = 0; k < 4; k++) row.di[k] = Kit.Child(slots, "slot" + k).AddComponent<UIButton>();
				row.tu = Kit.Child(row.transform, "marker").transform;
			}
		}

		// the credits the level ends in
		pass.ending.QNBtn.transform.SetParent(pass.ending.mainObj.transform, false);
		Kit.Credits(pass.ending);

		pass.propButtonServices = new[]
		{
			Kit.PropOnItself(cakes.prop800.transform, 800),
			Kit.PropOnItself(pass.prop801.transform, 801),
			Kit.PropOnItself(pass.prop_802.transform, 802),
			Kit.PropOnItself(flowers.prop, 803),
			Kit.PropOnItself(pass.prop804.transform, 804),
			mortar.prop805,
			Kit.PropOnItself(pass.prop806.transform, 806),
			Kit.PropOnItself(s1, 807),
			Kit.PropOnItself(s1, 808),
			Kit.PropOnItself(s1, 809),
			Kit.PropOnItself(s1, 810),
			Kit.PropOnItself(s1, 811),
		};
	}

}
