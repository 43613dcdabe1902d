// Level 5 (PassFiveService): what its prefab holds for the jobs of the level. The room: the bookcase with
// its roller lock (opened once the hanging frame is slid to its mark), the window where the knife frees
// the pole, the broken ladder the pole mends, the sliding-block board over the medicine cabinet, the
// herb burner on the tatami, the floor smashed with three pots and dug with the pick, the furnace, and
// the stone door whose four tongues take the four right herbs (the end of the level).
using System;
using UnityEngine;
using UnityEngine.Events;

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
		pass.danluyou = Lv56.Child(pass.didong.transform.GetChild(5), "danluyou");
		pass.danluwu = Lv56.Child(pass.didong.transform.GetChild(5), "danluwu");
		int[] roomProps = { 500, 502, 520, 521, 522, 523 };
		pass.propButtonServices = new PropButtonService[roomProps.Length];
		for (int i = 0; i < roomProps.Length; i++)
			pass.propButtonServices[i] = Lv56.Prop(i == 5 ? pass.danluyou.transform : room, roomProps[i]);

		// the window and the pole (503) cut free with the knife
		ChuanghuService window = pass.chuanghuService;
		Wire(window.windowCloseObj, window, "buttonClick_openWindow");
		Wire(window.windowOpenObj, window, "buttonClick_enterWindow");
		window.clickEvent.AddListener(pass.recodeWindowState);
		window.enterWindowEvent.AddListener(pass.buttonClick_enterWindowView);
		WindowService_Bigboy windowView = pass.windowService;
		Lv56.View(windowView);
		windowView.propZhuganBtService = Lv56.Prop(windowView.mainObj.transform, 503);
		windowView.propUseDaoBtService = Lv56.Use(windowView.mainObj.transform, windowView.finishEvent_successUseDao, null, 502);
		pass.zhuziObjs = new[] { Lv56.Child(room, "zhuzi0"), Lv56.Child(room, "zhuzi1") };

		// the broken ladder mended with the pole, then moved along the wall
		pass.tizhiObjs = new[] { Lv56.Child(room, "tizi0"), Lv56.Child(room, "tizi1") };
		pass.usePropZhuganBtService = Lv56.Use(pass.tizhiObjs[0].transform, pass.finishEvent_successUseZhugan, null, 503);
		ClickMoveAnimation ladder = pass.tizhiMoveAnimation;
		ladder.moveTransform = pass.tizhiObjs[1].transform;
		ladder.button = Wire(pass.tizhiObjs[1], ladder, "buttonClick_click");
		ladder.path = new[] { new Vector3(-200, 0, 0), new Vector3(0, 0, 0), new Vector3(200, 0, 0) };
		ladder.isUseMoveAnimation = true;
		ladder.overEvent.AddListener(pass.finishEvent_moveTizi);

		// the hanging frame, slid along its rail to the mark (ratio 0.614)
		BighuaService_Bigboy hua = pass.guahuaService;
		Lv56.View(hua);
		hua.kuangTrans_left.localPosition = new Vector3(-100, 0, 0);
		hua.kuangTrans_right.localPosition = new Vector3(100, 0, 0);
		hua.rayBtModel.nameStr = "mujia";
		hua.rayBtModel.gameObject.name = "mujia";
		hua.rayBtModel.polygonCollider2D = Lv56.Collider(hua.rayBtModel.gameObject, -30, -30, 30, 30, hua.rayBtModel.polygonCollider2D);
		pass.hkTransforms = new[] { Lv56.Child(room, "hk0").transform, Lv56.Child(room, "hk1").transform, Lv56.Child(room, "hk2").transform };
		pass.hkTransforms[0].localPosition = new Vector3(-300, 0, 0);
		pass.hkTransforms[1].localPosition = new Vector3(-100, 0, 0);
		pass.hkTransforms[2].localPosition = new Vector3(-177, 0, 0);
		Wire(pass.enterHuaBtObj, pass, "buttonClick_enterGuahua");

		// the bookcase, its roller lock and the drawer holding the pick (501)
		BookcaseService_Bigboy bookcase = pass.bookcaseService;
		Lv56.View(bookcase);
		Wire(Lv56.Child(room, "bt_bookcase"), pass, "buttonClick_enterBookcase");
		Wire(bookcase.lockBtObj, bookcase, "buttonClick_lockKey");
		bookcase.drawerModel = Lv56.Drawer(bookcase.mainObj.transform, "drawer");
		bookcase.drawerModel.overEvent.AddListener(bookcase.finishEvent_openDrawer);
		bookcase.propLtBtService = Lv56.Prop(bookcase.drawerModel.drawer_OpenObj.transform, 501);
		BookcaseLockService_Bigboy bookLock = pass.bookcaseLockService;
		Lv56.View(bookLock);
		bookLock.jump = Lv56.Fresh<JumpGameDely>(bookLock.mainObj.transform, "jump");
		bookLock.endValues = (int[])Pass5LockValues.Clone();
		bookLock.rollerLockServices = new RollerLockService[4];
		for (int i = 0; i < 4; i++)
			bookLock.rollerLockServices[i] = Lv56.Roller(bookLock.showObj.transform, i, bookLock, "changeValue");

		// the sliding blocks over the cabinet: block 9 (the young master) leaves at the bottom through cell 3
		HrdGameService_BigBoy hrd = pass.hrdGameService;
		Lv56.View(hrd);
		hrd.Jump = Lv56.Fresh<JumpGameDely>(hrd.mainObj.transform, "jump");
		hrd._init_str = Pass5HrdStart;
		bool[] vertical = { false, false, true, false, true, false, true, true, false, true };
		int[] size = { 2, 3, 2, 2, 2, 2, 2, 2, 2, 2 };
		foreach (HrdModel blank in hrd.hrdModels) UnityEngine.Object.DestroyImmediate(blank.gameObject);
		hrd.hrdModels = new HrdModel[10];
		for (int i = 0; i < 10; i++)
		{
			HrdModel block = hrd.hrdModels[i] = Lv56.Fresh<HrdModel>(hrd.mainObj.transform, "block" + i);
			block.index = i;
			block.isVertical = vertical[i];
			block.size = size[i];
			block.nameStr = "hrd" + i;
			block.moveObj.name = block.nameStr;
			float w = block.everyGeiWidth, h = w / 2;
			block.polygonCollider2D = block.isVertical ? Lv56.Collider(block.moveObj, -h, -h, h, block.size * w - h, block.polygonCollider2D)
				: Lv56.Collider(block.moveObj, -h, -h, block.size * w - h, h, block.polygonCollider2D);
		}
		UnityEngine.Object.DestroyImmediate(pass.ZCServices.gameObject);
		pass.ZCServices = pass._zc = Lv56.Eyes(room);
		Wire(pass.hrdGaibanObj, pass, "buttonClick_enterHrdGameView");
		Wire(Lv56.Child(room, "bt_yaogui"), pass, "buttonClick_enterYgGameView");

		// the medicine cabinet: sixteen drawers, a herb (504-519) in each
		YgGameService_Bigboy cabinet = pass.yaoguiGameService;
		Lv56.View(cabinet);
		cabinet.drawerModels = new DrawerModel[16];
		cabinet.propBtServices = new PropButtonService[16];
		for (int i = 0; i < 16; i++)
		{
			DrawerModel drawer = cabinet.drawerModels[i] = Lv56.Drawer(cabinet.mainObj.transform, "drawer" + i);
			drawer.index = i;
			Wire(drawer.drawer_CloseObj, drawer, "buttonClick_open");
			Wire(drawer.drawer_OpenObj, drawer, "buttonClick_close");
			drawer.overEvent.AddListener(Lv56.Call(drawer.gameObject, cabinet, "finishEvent_openDrawer", i));
			PropButtonService herb = cabinet.propBtServices[i] = Lv56.Prop(drawer.drawer_OpenObj.transform, 504 + i);
			herb.overEvent.AddListener(Lv56.Call(herb.gameObject, cabinet, "check_prop_event", i));
		}
		Wire(cabinet.zhedang, cabinet, "Click_zhedang");

		// the smashed floor: three pots thrown down, then the pick digs three times more
		pass.use_Dsy = Lv56.Use(room, pass.Dsy_useTrue, pass.Dsy_useFalse, 500, 521, 522);
		Wire(pass.dsy_bt, pass, "Dsy_ClickBT");
		pass.dimianstate = Lv56.Children(pass.dimianstate, 3);
		pass.use501 = Lv56.Use(room, pass.use501_true, null, 501);
		pass.langtouBt = Wire(pass.langtouObj, pass, "buttonClick_langtou");
		pass.langtouTwR = pass.langtouObj.AddComponent<TweenRotation>();
		pass.langtouTwR.to = new Vector3(0, 0, 60);
		pass.langtouTwR.duration = 0.3f;
		pass.langtouTwR.enabled = false;
		EventDelegate.Add(pass.langtouTwR.onFinished, new EventDelegate(pass, "finish_langtouTWR"));
		Wire(Lv56.Child(pass.didong.transform.GetChild(5), "bt_shidong"), pass, "Click_shidong");

		// the furnace: fire (520) and the furnace pot from the hole (523), then the herb burner
		pass.use520 = Lv56.Use(room, pass.use520_true, null, 520, 523);
		pass.lu = Lv56.Children(pass.lu, 2);
		Wire(pass.enterBT, pass, "buttonClick_enterTatami");
		TatamiGameService_Bigboy burner = pass.ttmGameService;
		Lv56.View(burner);
		burner.yanwuSprites = new UISprite[8];
		for (int i = 0; i < 8; i++) burner.yanwuSprites[i] = Lv56.Child(burner.mainObj.transform, "yanwu" + i).AddComponent<UISprite>();
		burner.propUseBtService = Lv56.Use(burner.mainObj.transform, burner.finishEvent_successUseYao, null, Lv56.Range(504, 519));

		// the stone door: a herb on each tongue; the four right ones open it
		BigStoneDoorService_Bigboy door = pass.shidongService;
		Lv56.View(door);
		door.jump = Lv56.Fresh<JumpGameDely>(door.mainObj.transform, "jump");
		door.valus = (int[])Pass5DoorHerbs.Clone();
		door.shetou = new UISprite[4];
		door.propUses = new PropUseButtonService[4];
		for (int i = 0; i < 4; i++)
		{
			door.shetou[i] = Lv56.Child(door.mainObj.transform, "shetou" + i).AddComponent<UISprite>();
			Lv56.Child(door.shetou[i].transform, "lizi").AddComponent<ParticleSystem>();
			door.propUses[i] = Lv56.Use(door.shetou[i].transform, null, door.FialdClick, Lv56.Range(504, 519));
			door.propUses[i].successEvent.AddListener(Lv56.Call(door.propUses[i].gameObject, door, "useprop_true", i));
		}

		// the two star hints
		pass.xingservice1 = Lv56.Fresh<pass5xing>(room, "xing1");
		pass.xingservice2 = Lv56.Fresh<pass5xing>(room, "xing2");
		Lv56.View(pass.xingservice1);
		Lv56.View(pass.xingservice2);
	}
}

/// <summary>A scene's persistent call with an int argument: the listener of a UnityEvent that calls method(arg) on target.</summary>
public class Lv56Call : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;
	public int arg;

	public void Call()
	{
		target.GetType().GetMethod(method).Invoke(target, new object[] { arg });
	}
}

/// <summary>Prefab parts for levels 5 and 6.</summary>
static partial class Lv56
{
	public static GameObject Child(Transform parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>At least n children under go.</summary>
	public static GameObject Children(GameObject go, int n)
	{
		for (int i = go.transform.childCount; i < n; i++) Child(go.transform, go.name + i);
		return go;
	}

	/// <summary>A new object of its own with T, its blank fields filled (a single field would else share the prefab's one).</summary>
	public static T Fresh<T>(Transform parent, string name) where T : Component
	{
		T c = Child(parent, name).AddComponent<T>();
		Host.Fill(c);
		return c;
	}

	public static UnityAction Call(GameObject at, MonoBehaviour target, string method, int arg)
	{
		Lv56Call call = at.AddComponent<Lv56Call>();
		call.target = target;
		call.method = method;
		call.arg = arg;
		return call.Call;
	}

	public static int[] Range(int from, int to)
	{
		int[] r = new int[to - from + 1];
		for (int i = 0; i < r.Length; i++) r[i] = from + i;
		return r;
	}

	/// <summary>A prop lying at parent: its own button, hidden with its object once picked up.</summary>
	public static PropButtonService Prop(Transform parent, int id)
	{
		PropButtonService prop = Child(parent, "prop_" + id).AddComponent<PropButtonService>();
		prop.propId = id;
		prop.mainObj = prop.gameObject;
		prop.button = prop.gameObject.AddComponent<UIButton>();
		return prop;
	}

	/// <summary>A place the chosen item is used on; it hides itself once all of ids are used.</summary>
	public static PropUseButtonService Use(Transform parent, UnityAction success, UnityAction failure, params int[] ids)
	{
		PropUseButtonService use = Child(parent, "use_" + ids[0]).AddComponent<PropUseButtonService>();
		use.mainObj = use.gameObject;
		use.needPropList.AddRange(ids);
		if (success != null) use.successEvent.AddListener(success);
		if (failure != null) use.failureEvent.AddListener(failure);
		return use;
	}

	public static DrawerModel Drawer(Transform parent, string name)
	{
		DrawerModel drawer = Child(parent, name).AddComponent<DrawerModel>();
		drawer.drawer_OpenObj = Child(drawer.transform, "open");
		drawer.drawer_CloseObj = Child(drawer.transform, "close");
		return drawer;
	}

	/// <summary>A rectangle collider on go, in place of the blank one the prefab builder made.</summary>
	public static PolygonCollider2D Collider(GameObject go, float x0, float y0, float x1, float y1, Collider2D blank)
	{
		if (blank != null) UnityEngine.Object.DestroyImmediate(blank.gameObject);
		PolygonCollider2D col = go.AddComponent<PolygonCollider2D>();
		col.points = new[] { new Vector2(x0, y0), new Vector2(x1, y0), new Vector2(x1, y1), new Vector2(x0, y1) };
		return col;
	}

	/// <summary>A window view: opened and closed through the loading fade, its return button closing it.</summary>
	public static void View(ViewWindowService view)
	{
		view.overEvent_open = Fresh<OverEventService>(view.transform, "overEvent_open");
		view.overEvent_close = Fresh<OverEventService>(view.transform, "overEvent_close");
		view.mainObj.SetActive(false);
		view.overEvent_open.overEvent.AddListener(view.ChangeView_open);
		view.overEvent_close.overEvent.AddListener(view.ChangeView_close);
		GameWorld.Wire(view.returnObj, view, "ButtonClick_Close");
	}

	/// <summary>One wheel of a roller lock: a vertical scroll view of ten symbols that calls target.method(index) when it stops.</summary>
	public static RollerLockService Roller(Transform parent, int index, MonoBehaviour target, string method)
	{
		RollerLockService roller = Child(parent, "roller" + index).AddComponent<RollerLockService>();
		roller.index = index;
		roller.scrollViewPanel_suo = Child(roller.transform, "panel").AddComponent<UIPanel>();
		roller.suo_scrollView = roller.scrollViewPanel_suo.gameObject.AddComponent<UIScrollView>();
		roller.suo_scrollView.movement = UIScrollView.Movement.Vertical;
		roller.suo_WrapContent = Child(roller.scrollViewPanel_suo.transform, "wrap").AddComponent<UIWrapContent>();
		Children(roller.suo_WrapContent.gameObject, roller.itemCount);
		roller.overEvent.AddListener(Call(roller.gameObject, target, method, index));
		return roller;
	}

	/// <summary>The eye-closing change of view (ZCService): two frame animations, each firing its end event.</summary>
	public static ZCService Eyes(Transform parent)
	{
		ZCService zc = Child(parent, "zc").AddComponent<ZCService>();
		zc._playend = Eye(zc.transform, "playend");
		zc._playstart = Eye(zc.transform, "playstart");
		zc._baiguang = Child(zc.transform, "baiguang");
		zc.tweenAlpha = zc._baiguang.AddComponent<TweenAlpha>();
		zc.tweenAlpha.enabled = false;
		return zc;
	}

	static WYUvPlay Eye(Transform parent, string name)
	{
		GameObject go = Child(parent, name);
		WYUvPlay play = go.AddComponent<WYUvPlay>();
		play.rawImage = go.AddComponent<UITexture>();
		play.lie = 4;
		play.hang = 1;
		play.isAwake = false;
		play.runModel = new WYUvModel { endFrame = 3, speed = 0.05f, isExpand = true, isEvent = true };
		go.SetActive(false);
		return play;
	}
}
