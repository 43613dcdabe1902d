// Level 6 (Pass6_NewService): what its prefab holds for the jobs of the level. The room: the dripping
// water a bowl catches, the three candles lit in turn with the fire tool, the mirror turned until its
// beam hits the frame, the ants' hole the crowbar opens, the bookcase with its book and the bronze mirror
// altar (earth and water light it; its runes, set right, open the back mountain), the cabinet with the
// two ring boxes, the blood altar (bowl, stone, hammer), the fragments; on the back mountain three
// talismans, the blood and the bell end the level.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameWorld
{
	/// <summary>Level 6 answers: the altar runes, the first box's rings, the second box's outer and inner rings.</summary>
	public static readonly int[] Pass6Runes = { 2, 5, 1, 6 };
	public static readonly int[] Pass6Box1Rings = { 3, 6, 2 };
	public static readonly int[] Pass6Box2Outer = { 5, 4, 0, 3 };
	public static readonly int[] Pass6Box2Inner = { 1, 0, 2, 3 };
	/// <summary>The talisman that fits each of the three places on the back mountain.</summary>
	public static readonly int[] Pass6Talismans = { 604, 606, 607 };

	static partial void Wire6(Pass6_NewService pass)
	{
		Transform room = pass.mainObj.transform;
		Pass6_NewData data = pass.data;
		data._propBeginValue = 600;
		data._propEndValue = 611;
		Kit.SetField(pass, "gameOverPos", new Vector3(-300, 0, 0));
		Kit.Drop(pass._zc);
		pass._zc = Kit.NewEyes(room);

		// props lying about: earth (600), two bowls (601, 602), the crowbar (605), the bell (611); the fire
		// tool (608) shows once the altar's runes are set; the talisman 604 lies in the ants' hole
		pass._firetool.SetActive(false);
		var props = new List<PropButtonService>();
		foreach (int id in new[] { 600, 601, 602, 605, 611 }) props.Add(Kit.PropOnItself(room, id));
		props.Add(Kit.PropOnItself(pass._firetool.transform, 608));
		Wire(Kit.Child(room, "bt_shujia"), pass, "Btn_Enter_Shujia");
		Wire(Kit.Child(room, "bt_guizi"), pass, "Btn_Enter_Guizi");
		Wire(Kit.Child(room, "bt_jixue"), pass, "Btn_Enter_Jixue");

		// the water: a bowl catches it, and the bowl of water (603) can be taken once full
		WaterService water = pass._WaterService;
		water.propUseButton = Kit.Use(water.transform, water.Btn_UseItem_601602_End, null, 601, 602);
		PropButtonService bowl = Lv56.NestedProp(water.transform, 603);
		water._prop603 = bowl.gameObject;
		props.Add(bowl);

		// the ants' hole: closed by the crowbar's lever once the ants are out, the talisman 604 inside
		ZhizhuService hole = pass._ZhizhuService;
		hole.propUseButton = Kit.Use(hole._dongclose.transform, hole.Btn_UseItem_605_End, null, 605);
		hole.propButton = Kit.PropOnItself(hole._dongopen.transform, 604);
		hole._tieqiao.AddComponent<UISprite>();
		hole._endY = -100;
		props.Add(hole.propButton);
		pass.propButtonServices = props.ToArray();

		// the candles, lit in turn; the fire tool comes back after the first two
		LazhuService candles = pass._LazhuService;
		candles._lazhus = new List<Lazhu>();
		UnityEngine.Events.UnityAction[] light = { candles.Btn_FireFistlazhu, candles.Btn_TwoFistlazhu, candles.Btn_ThereFistlazhu };
		candles.propUseButtonServices = new PropUseButtonService[3];
		for (int i = 0; i < 3; i++)
		{
			Lazhu candle = Kit.Child(candles.transform, "lazhu" + i).AddComponent<Lazhu>();
			candle._ID = i;
			candle._fire = Kit.Child(candle.transform, "fire").AddComponent<UISprite>();
			candles._lazhus.Add(candle);
			candles.propUseButtonServices[i] = Kit.Use(candle.transform, light[i], null, 608);
		}
		candles.propButton = Kit.PropOnItself(candles.transform, 608);
		candles.propButton.gameObject.SetActive(false);
		candles._RectWight = new List<float> { 0.25f, 0.5f, 0.75f, 1f };
		candles._boxSize = new List<Vector3> { new Vector3(-150, 0, 0), new Vector3(-50, 0, 0), new Vector3(50, 0, 0), new Vector3(150, 0, 0) };

		// the mirror: held and turned until its beam hits the frame (between -110 and -90)
		LightService mirror = pass._LightService;
		mirror._roateoffice = 2;
		mirror._addoffice = 10;
		mirror._minJiaodu = 0;
		mirror._maxJiaodu = 330;
		mirror._endPosMin = -110;
		mirror._endPosMax = -90;
		mirror._fanshe.AddComponent<UISprite>();
		mirror._endPosHK = new Vector3(0, -80, 0);
		UIEventTrigger hold = mirror._bg.gameObject.AddComponent<UIEventTrigger>();
		EventDelegate.Add(hold.onPress, new EventDelegate(mirror, "OnPress"));
		EventDelegate.Add(hold.onRelease, new EventDelegate(mirror, "OnRelese"));

		// the bookcase with its book and the way to the altar
		ShuJiaService shelf = Kit.Part<ShuJiaService>(room, "shujia");
		pass._ShujiaService = shelf;
		Kit.Window(shelf, closed: true);
		shelf._jinjizhenfa = Lv56.Book(shelf.mainObj.transform, "book1");
		Wire(Kit.Child(shelf.mainObj.transform, "bt_book1"), shelf, "Btn_Enter_Book1");
		Wire(Kit.Child(shelf.mainObj.transform, "bt_tongjing"), shelf, "Btn_Enter_TongJing");

		// the bronze mirror altar: earth (600) and water (603) light it; four runes; then the back mountain
		TongjingService altar = pass._TongjingService;
		Kit.Window(altar, closed: true);
		altar._tongjingjiemi.transform.SetParent(altar.mainObj.transform, false);
		altar._houshan.transform.SetParent(altar.mainObj.transform, false);
		altar.propUseButtonServices = new[]
		{
			Kit.Use(altar._tongjingjiemi.transform, altar.Btn_Useitem_603_end, altar.Btn_Useitem_603_fail, 603),
			Kit.Use(altar._tongjingjiemi.transform, altar.Btn_Useitem_600_end, altar.Btn_Useitem_600_fail, 600),
		};
		altar._texiaos = new List<GameObject>();
		for (int i = 0; i < 4; i++) altar._texiaos.Add(Kit.Child(altar._tongjingjiemi.transform, "texiao" + i));
		altar._texiaos[1].AddComponent<ParticleSystem>();
		altar._texiaos[2].AddComponent<MeshRenderer>();
		altar._texiaos[3].AddComponent<MeshRenderer>();
		altar._jump = Kit.Skip(altar.mainObj.transform, altar, "A_JumpGame");
		Kit.Drop(altar._gamecontol, altar._gamecontrol2);
		GameControl_Pass6tongjing runes = altar._gamecontol = altar._tongjingjiemi.AddComponent<GameControl_Pass6tongjing>();
		runes._curString = new List<int>(Pass6Runes);
		runes._FlaseString = new List<int> { 0, 0, 0, 0 };
		runes._list_fuwens = new List<Fuwne>();
		for (int i = 0; i < 4; i++)
		{
			Fuwne rune = Kit.Child(altar._tongjingjiemi.transform, "fuwen" + i).AddComponent<Fuwne>();
			rune.gameObject.AddComponent<UIButton>();
			Kit.Child(rune.transform, "sprite").AddComponent<UISprite>();
			rune._removeList = new List<string>();
			rune._game = runes;
			runes._list_fuwens.Add(rune);
		}

		GameControl_Pass6tjhoushan mountain = altar._gamecontrol2 = altar._houshan.AddComponent<GameControl_Pass6tjhoushan>();
		mountain._scbz = Kit.Child(altar._houshan.transform, "scbz");
		mountain._xiaojiangshi = Kit.Child(altar._houshan.transform, "xiaojiangshi");
		mountain._xiaojiangshi.AddComponent<UISprite>();
		mountain._xuewan = Kit.Child(altar._houshan.transform, "xuewan").AddComponent<UISprite>();
		mountain._blood = Kit.Child(mountain._xuewan.transform, "blood").AddComponent<UISprite>();
		altar._fuzhouEff = Kit.Child(altar._houshan.transform, "fuzhouEff").AddComponent<Pass6_bloodEffect>();
		altar._fuzhouEff._Paper = Kit.Child(altar._fuzhouEff.transform, "paper").AddComponent<WYUvPlay>();
		altar._fuzhouEff._Fire = Kit.Child(altar._fuzhouEff.transform, "fire").AddComponent<WYUvPlay>();
		mountain._fuzhouEffs = new List<Pass6_bloodEffect> { altar._fuzhouEff };
		mountain._startPosXJS = new Vector3(100, -50, 0);
		OverAni bell = Kit.Child(altar._houshan.transform, "tongling").AddComponent<OverAni>();
		bell._zhongzhuanOBJ = Kit.Child(altar._houshan.transform, "zhongzhuan");
		mountain._tonglingani = bell;
		mountain._list_fuzhou = new List<Fuzhoustuck>();
		for (int i = 0; i < 3; i++)
		{
			Fuzhoustuck place = Kit.Part<Fuzhoustuck>(altar._houshan.transform, "fuzhou" + i);
			place.id = i;
			place.propUseButton = Kit.Use(place.transform, null, null, Pass6Talismans[i]);
			mountain._list_fuzhou.Add(place);
		}
		altar._fanxiangpropuse = new[]
		{
			Kit.Use(altar._houshan.transform, mountain.Btn_Useitem_610_End, mountain.Btn_Useitem_610_Fial, 610),
			Kit.Use(altar._houshan.transform, mountain.Btn_UseItem_611_End, mountain.Btn_Useitem_611_Fail, 611),
		};

		// the cabinet: the rolled painting, a fragment, the two boxes
		GuiziService cabinet = pass._GuiziService;
		Kit.Window(cabinet, closed: true);
		Wire(Kit.Child(cabinet.mainObj.transform, "bt_huajuan"), cabinet, "OpenHuajuan");
		Wire(Kit.Child(cabinet.mainObj.transform, "bt_jinhe1"), cabinet, "OpenJinhe1");
		Wire(Kit.Child(cabinet.mainObj.transform, "bt_jinhe2"), cabinet, "OpneJinhe2");

		// the fragments: each opens its large picture; the third lies in the cabinet
		SuipianService fragments = pass._SuipianService;
		Kit.Window(fragments, closed: true);
		fragments._gamecontrol._list_suipian_big = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			fragments._gamecontrol._list_suipian_big.Add(Kit.Child(fragments.mainObj.transform, "big" + i));
			Suipian piece = Kit.Child(i == 2 ? cabinet.mainObj.transform : room, "suipian" + i).AddComponent<Suipian>();
			piece.gameObject.AddComponent<UIButton>();
			piece._ID = i;
			piece._gamecontrol = fragments._gamecontrol;
		}

		// the first box: three rings; inside, the blood stone (609), a talisman (607) and a book
		Jinhe1Service box1 = pass._Jinhe1Service;
		Kit.Window(box1, closed: true);
		box1._bookservice = Lv56.Book(box1.mainObj.transform, "maoshan");
		box1.propButtons = new[] { Kit.PropOnItself(box1._open.transform, 609), Kit.PropOnItself(box1._open.transform, 607) };
		Wire(box1._close, box1, "Btn_Enter_minigame");
		Wire(Kit.Child(box1._open.transform, "bt_book"), box1, "Btn_Open_MaoshanBook");
		Wire(Kit.Child(box1._minigamebody.transform, "bt_close"), box1, "Btn_Close_minigame");
		Kit.Drop(box1._gamecontrol);
		box1._minigamebody.SetActive(false);
		GameControl_Pass6jinhe1 rings1 = box1._gamecontrol = box1._minigamebody.AddComponent<GameControl_Pass6jinhe1>();
		box1._jump = Kit.Skip(box1.mainObj.transform, rings1, "JumpGame");
		rings1._list_falseString = new List<int> { 1, 1, 1 };
		rings1._list_Curstring = new List<float>();
		rings1._list_huan = new List<Pass6huan>();
		for (int i = 0; i < 3; i++)
		{
			Pass6huan ring = Kit.Child(box1._minigamebody.transform, "huan" + i).AddComponent<Pass6huan>();
			ring.button = ring.gameObject.AddComponent<UIButton>();
			ring._huan = Kit.Child(ring.transform, "huan");
			rings1._list_huan.Add(ring);
			rings1._list_Curstring.Add(Pass6Box1Rings[i]);
		}

		// the second box: four rings of two parts; inside, a talisman (606)
		Jinhe2Service box2 = pass._Jinhe2Service;
		Kit.Window(box2, closed: true);
		box2._close.transform.SetParent(Kit.Child(box2.mainObj.transform, "box").transform, false);
		box2._open.transform.SetParent(box2._close.transform.parent, false);
		box2._btn_enterminigame = Wire(box2._close, box2, "Btn_Enter_minigame");
		box2.propButton = Kit.PropOnItself(box2._open.transform, 606);
		Kit.Drop(box2._ganmecontrol);
		GameControl_pass6jinhe2 rings2 = box2._ganmecontrol = box2._minigame.AddComponent<GameControl_pass6jinhe2>();
		box2._jump = Kit.Skip(box2.mainObj.transform, rings2, "JumpGame");
		rings2._fumo = Kit.Child(box2.mainObj.transform, "fumo");
		rings2._bagua = Kit.Child(box2.mainObj.transform, "bagua");
		rings2._bagua.AddComponent<MeshRenderer>();
		rings2._startoutstring = new List<int> { 0, 0, 0, 0 };
		rings2._startinstring = new List<int> { 0, 0, 0, 0 };
		rings2._curoutstring = new List<int>(Pass6Box2Outer);
		rings2._curinstring = new List<int>(Pass6Box2Inner);
		rings2._list_huan2s = new List<Jinhe2huan>();
		for (int i = 0; i < 4; i++)
		{
			Jinhe2huan ring = Kit.Child(box2._minigame.transform, "huan" + i).AddComponent<Jinhe2huan>();
			ring._huandi = Kit.Child(ring.transform, "out");
			ring._huandi.AddComponent<UIButton>();
			ring._huanzhong = Kit.Child(ring.transform, "in");
			ring._huanzhong.AddComponent<UIButton>();
			ring._endpoint = Kit.Child(ring.transform, "endpoint");
			ring._huandioffice = 60;
			ring._huanzhongoffice = 90;
			rings2._list_huan2s.Add(ring);
		}
		box2._minigame.SetActive(false);

		// the blood altar: a bowl (601 or 602) and the stone (609), the hammer, the bowl of blood (610)
		JiXueTaiService bloodAltar = pass._JixueTaiService;
		Kit.Window(bloodAltar, closed: true);
		TeshuUseBtn place2 = bloodAltar._teshuuse = Kit.Child(bloodAltar.mainObj.transform, "use_jixue").AddComponent<TeshuUseBtn>();
		place2.mainObj = place2.gameObject;
		place2._newListgroup = new List<ListgropInfo> { new ListgropInfo { Groplist = new List<int> { 601, 602 } }, new ListgropInfo { Groplist = new List<int> { 609 } } };
		place2.successEvent.AddListener(bloodAltar.Btn_useitem_601602609_End);
		place2.failureEvent.AddListener(bloodAltar.Btn_useitem_601602609_Fail);
		bloodAltar.propButtons = new[] { Lv56.NestedProp(bloodAltar.mainObj.transform, 610) };
		bloodAltar._blood.AddComponent<UISprite>();
		bloodAltar._chuiziBoxSize = new Vector3(80, 120, 1);
		Wire(bloodAltar._chuizi, bloodAltar, "Btn_Click_Chuizi");

		// the talks of the level
		pass._Pass6_chatService._chat1 = new List<ChatModule_pass11_1>();
		TishiAnimation_Think think = Kit.Part<TishiAnimation_Think>(room, "think");
		string[] lines = { "这屋子阴森森的。", "书上说的阵法……", "铜镜后面竟是后山。", "这盒子里有茅山术的书。" };
		foreach (string line in lines) pass._Pass6_chatService._chat1.Add(new ChatModule_pass11_1 { _Think = think, _chatcontent = line });

		Lv56.Quiet(pass.gameObject);
	}
}

static partial class Lv56
{
	/// <summary>A prop whose picture and collider sit two levels down (main/bt/sprite), as the water bowl and the bowl of blood are.</summary>
	public static PropButtonService NestedProp(Transform parent, int id)
	{
		PropButtonService prop = GameWorld.Kit.Child(parent, "prop_" + id).AddComponent<PropButtonService>();
		prop.propId = id;
		prop.mainObj = GameWorld.Kit.Child(prop.transform, "main");
		GameObject bt = GameWorld.Kit.Child(prop.mainObj.transform, "bt");
		bt.AddComponent<BoxCollider>();
		prop.button = bt.AddComponent<UIButton>();
		GameWorld.Kit.Child(bt.transform, "sprite").AddComponent<UISprite>();
		return prop;
	}

	public static BookService Book(Transform parent, string name)
	{
		BookService book = GameWorld.Kit.Part<BookService>(parent, name);
		book._contens = new List<GameObject> { GameWorld.Kit.Child(book.transform, "page0"), GameWorld.Kit.Child(book.transform, "page1") };
		return book;
	}

	/// <summary>Every frame animation the builder left blank gets one short sheet, so none plays on empty settings.</summary>
	public static void Quiet(GameObject root)
	{
		foreach (WYUvPlay play in root.GetComponentsInChildren<WYUvPlay>(true))
			if (play.lie == 0)
				GameWorld.Kit.Sheet(play, 4, 1, 0.05f, events: false);
	}
}
