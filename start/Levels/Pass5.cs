// Level 5 (PassFiveService): what its prefab holds for the jobs of the level. The room: the bookcase with
// its roller lock (opened once the hanging frame is slid to its mark), the window where the knife frees
// the pole, the broken ladder the pole mends, the sliding-block board over the medicine cabinet, the
// herb burner on the tatami, the floor smashed with three pots and dug with the pick, the furnace, and
// the stone door whose four tongues take the four right herbs (the end of the level).
using UnityEngine;

public static partial class GameWorld
{
	/// <summary>Level 5 answers: the bookcase dials, the herbs for the four tongues, the sliding-block start.</summary>
	public static readonly int[] Pass5LockValues = { 3, 1, 4, 2 };
	public static readonly int[] Pass5DoorHerbs = { 507, 504, 506, 505 };
	public const string Pass5HrdStart = "14,3,1,10,18,31,23,20,34,27";

	static partial void Wire5(PassFiveService pass)
	{
		Transform room = pass.mainObj.transform;
		PassFiveData data = pass.data;
		data.propIdBeginValue = 500;
		data.propIdEndValue = 523;

		// the props lying in the room: pots (500, 521, 522), knife (502), fire (520); 523 lies in the dug hole
		pass.didong = Lv56.Children(pass.didong, 6);
		pass.danluyou = Kit.Child(pass.didong.transform.GetChild(5), "danluyou");
		pass.danluwu = Kit.Child(pass.didong.transform.GetChild(5), "danluwu");
		int[] roomProps = { 500, 502, 520, 521, 522, 523 };
		pass.propButtonServices = new PropButtonService[roomProps.Length];
		for (int i = 0; i < roomProps.Length; i++)
			pass.propButtonServices[i] = Kit.PropOnItself(i == 5 ? pass.danluyou.transform : room, roomProps[i]);

		// the window and the pole (503) cut free with the knife
		ChuanghuService window = pass.chuanghuService;
		Wire(window.windowCloseObj, window, "buttonClick_openWindow");
		Wire(window.windowOpenObj, window, "buttonClick_enterWindow");
		window.clickEvent.AddListener(pass.recodeWindowState);
		window.enterWindowEvent.AddListener(pass.buttonClick_enterWindowView);
		WindowService_Bigboy windowView = pass.windowService;
		Kit.Window(windowView, closed: true);
		windowView.propZhuganBtService = Kit.PropOnItself(windowView.mainObj.transform, 503);
		windowView.propUseDaoBtService = Kit.Use(windowView.mainObj.transform, windowView.finishEvent_successUseDao, null, 502);
		pass.zhuziObjs = new[] { Kit.Child(room, "zhuzi0"), Kit.Child(room, "zhuzi1") };

		// the broken ladder mended with the pole, then moved along the wall
		pass.tizhiObjs = new[] { Kit.Child(room, "tizi0"), Kit.Child(room, "tizi1") };
		pass.usePropZhuganBtService = Kit.Use(pass.tizhiObjs[0].transform, pass.finishEvent_successUseZhugan, null, 503);
		ClickMoveAnimation ladder = pass.tizhiMoveAnimation;
		ladder.moveTransform = pass.tizhiObjs[1].transform;
		ladder.button = Wire(pass.tizhiObjs[1], ladder, "buttonClick_click");
		ladder.path = new[] { new Vector3(-200, 0, 0), new Vector3(0, 0, 0), new Vector3(200, 0, 0) };
		ladder.isUseMoveAnimation = true;
		ladder.overEvent.AddListener(pass.finishEvent_moveTizi);

		// the hanging frame, slid along its rail to the mark (ratio 0.614)
		BighuaService_Bigboy hua = pass.guahuaService;
		Kit.Window(hua, closed: true);
		hua.kuangTrans_left.localPosition = new Vector3(-100, 0, 0);
		hua.kuangTrans_right.localPosition = new Vector3(100, 0, 0);
		hua.rayBtModel.nameStr = "mujia";
		hua.rayBtModel.gameObject.name = "mujia";
		hua.rayBtModel.polygonCollider2D = Lv56.Collider(hua.rayBtModel.gameObject, -30, -30, 30, 30, hua.rayBtModel.polygonCollider2D);
		pass.hkTransforms = new[] { Kit.Child(room, "hk0").transform, Kit.Child(room, "hk1").transform, Kit.Child(room, "hk2").transform };
		pass.hkTransforms[0].localPosition = new Vector3(-300, 0, 0);
		pass.hkTransforms[1].localPosition = new Vector3(-100, 0, 0);
		pass.hkTransforms[2].localPosition = new Vector3(-177, 0, 0);
		Wire(pass.enterHuaBtObj, pass, "buttonClick_enterGuahua");

		// the bookcase, its roller lock and the drawer holding the pick (501)
		BookcaseService_Bigboy bookcase = pass.bookcaseService;
		Kit.Window(bookcase, closed: true);
		Wire(Kit.Child(room, "bt_bookcase"), pass, "buttonClick_enterBookcase");
		Wire(bookcase.lockBtObj, bookcase, "buttonClick_lockKey");
		bookcase.drawerModel = Kit.Part<DrawerModel>(bookcase.mainObj.transform, "drawer");
		bookcase.drawerModel.overEvent.AddListener(bookcase.finishEvent_openDrawer);
		bookcase.propLtBtService = Kit.PropOnItself(bookcase.drawerModel.drawer_OpenObj.transform, 501);
		BookcaseLockService_Bigboy bookLock = pass.bookcaseLockService;
		Kit.Window(bookLock, closed: true);
		Kit.Drop(bookLock.jump);
		bookLock.jump = Kit.Skip(bookLock.mainObj.transform, bookLock, "Click_Jump");
		bookLock.endValues = (int[])Pass5LockValues.Clone();
		bookLock.rollerLockServices = new RollerLockService[4];
		for (int i = 0; i < 4; i++)
			bookLock.rollerLockServices[i] = Kit.Roller(bookLock.showObj.transform, i, bookLock);

		// the sliding blocks over the cabinet: block 9 (the young master) leaves at the bottom through cell 3
		HrdGameService_BigBoy hrd = pass.hrdGameService;
		Kit.Window(hrd, closed: true);
		hrd.Jump = Kit.Skip(hrd.mainObj.transform, hrd, "Click_Jump");
		hrd._init_str = Pass5HrdStart;
		bool[] vertical = { false, false, true, false, true, false, true, true, false, true };
		int[] size = { 2, 3, 2, 2, 2, 2, 2, 2, 2, 2 };
		Kit.Drop(hrd.hrdModels);
		hrd.hrdModels = new HrdModel[10];
		for (int i = 0; i < 10; i++)
		{
			HrdModel block = hrd.hrdModels[i] = Kit.Part<HrdModel>(hrd.mainObj.transform, "block" + i);
			block.index = i;
			block.isVertical = vertical[i];
			block.size = size[i];
			block.nameStr = "hrd" + i;
			block.moveObj.name = block.nameStr;
			float w = block.everyGeiWidth, h = w / 2;
			block.polygonCollider2D = block.isVertical ? Lv56.Collider(block.moveObj, -h, -h, h, block.size * w - h, block.polygonCollider2D)
				: Lv56.Collider(block.moveObj, -h, -h, block.size * w - h, h, block.polygonCollider2D);
		}
		Kit.Drop(pass.ZCServices);
		pass.ZCServices = pass._zc = Kit.NewEyes(room);
		Wire(pass.hrdGaibanObj, pass, "buttonClick_enterHrdGameView");
		Wire(Kit.Child(room, "bt_yaogui"), pass, "buttonClick_enterYgGameView");

		// the medicine cabinet: sixteen drawers, a herb (504-519) in each
		YgGameService_Bigboy cabinet = pass.yaoguiGameService;
		Kit.Window(cabinet, closed: true);
		cabinet.drawerModels = new DrawerModel[16];
		cabinet.propBtServices = new PropButtonService[16];
		for (int i = 0; i < 16; i++)
		{
			DrawerModel drawer = cabinet.drawerModels[i] = Kit.Drawer(cabinet.mainObj.transform, i);
			drawer.overEvent.AddListener(Kit.Call(drawer.gameObject, cabinet, "finishEvent_openDrawer", i));
			PropButtonService herb = cabinet.propBtServices[i] = Kit.PropOnItself(drawer.drawer_OpenObj.transform, 504 + i);
			herb.overEvent.AddListener(Kit.Call(herb.gameObject, cabinet, "check_prop_event", i));
		}
		Wire(cabinet.zhedang, cabinet, "Click_zhedang");

		// the smashed floor: three pots thrown down, then the pick digs three times more
		pass.use_Dsy = Kit.Use(room, pass.Dsy_useTrue, pass.Dsy_useFalse, 500, 521, 522);
		Wire(pass.dsy_bt, pass, "Dsy_ClickBT");
		pass.dimianstate = Lv56.Children(pass.dimianstate, 3);
		pass.use501 = Kit.Use(room, pass.use501_true, null, 501);
		pass.langtouBt = Wire(pass.langtouObj, pass, "buttonClick_langtou");
		pass.langtouTwR = pass.langtouObj.AddComponent<TweenRotation>();
		pass.langtouTwR.to = new Vector3(0, 0, 60);
		pass.langtouTwR.duration = 0.3f;
		pass.langtouTwR.enabled = false;
		EventDelegate.Add(pass.langtouTwR.onFinished, new EventDelegate(pass, "finish_langtouTWR"));
		Wire(Kit.Child(pass.didong.transform.GetChild(5), "bt_shidong"), pass, "Click_shidong");

		// the furnace: fire (520) and the furnace pot from the hole (523), then the herb burner
		pass.use520 = Kit.Use(room, pass.use520_true, null, 520, 523);
		pass.lu = Lv56.Children(pass.lu, 2);
		Wire(pass.enterBT, pass, "buttonClick_enterTatami");
		TatamiGameService_Bigboy burner = pass.ttmGameService;
		Kit.Window(burner, closed: true);
		burner.yanwuSprites = new UISprite[8];
		for (int i = 0; i < 8; i++) burner.yanwuSprites[i] = Kit.Child(burner.mainObj.transform, "yanwu" + i).AddComponent<UISprite>();
		burner.propUseBtService = Kit.Use(burner.mainObj.transform, burner.finishEvent_successUseYao, null, Lv56.Range(504, 519));

		// the stone door: a herb on each tongue; the four right ones open it
		BigStoneDoorService_Bigboy door = pass.shidongService;
		Kit.Window(door, closed: true);
		door.jump = Kit.Skip(door.mainObj.transform, door, "Click_Jump");
		door.valus = (int[])Pass5DoorHerbs.Clone();
		door.shetou = new UISprite[4];
		door.propUses = new PropUseButtonService[4];
		for (int i = 0; i < 4; i++)
		{
			door.shetou[i] = Kit.Child(door.mainObj.transform, "shetou" + i).AddComponent<UISprite>();
			Kit.Child(door.shetou[i].transform, "lizi").AddComponent<ParticleSystem>();
			door.propUses[i] = Kit.Use(door.shetou[i].transform, null, door.FialdClick, Lv56.Range(504, 519));
			door.propUses[i].successEvent.AddListener(Kit.Call(door.propUses[i].gameObject, door, "useprop_true", i));
		}

		// the two star hints
		pass.xingservice1 = Kit.Part<pass5xing>(room, "xing1");
		pass.xingservice2 = Kit.Part<pass5xing>(room, "xing2");
		Kit.Window(pass.xingservice1, closed: true);
		Kit.Window(pass.xingservice2, closed: true);
	}
}

/// <summary>Prefab parts for levels 5 and 6.</summary>
static partial class Lv56
{
	/// <summary>At least n children under go.</summary>
	public static GameObject Children(GameObject go, int n)
	{
		for (int i = go.transform.childCount; i < n; i++) GameWorld.Kit.Child(go.transform, go.name + i);
		return go;
	}

	public static int[] Range(int from, int to)
	{
		int[] r = new int[to - from + 1];
		for (int i = 0; i < r.Length; i++) r[i] = from + i;
		return r;
	}

	/// <summary>A rectangle collider on go, in place of the blank one the prefab builder made.</summary>
	public static PolygonCollider2D Collider(GameObject go, float x0, float y0, float x1, float y1, Collider2D blank)
	{
		GameWorld.Kit.Drop(blank);
		PolygonCollider2D col = go.AddComponent<PolygonCollider2D>();
		col.points = new[] { new Vector2(x0, y0), new Vector2(x1, y0), new Vector2(x1, y1), new Vector2(x0, y1) };
		return col;
	}
}
