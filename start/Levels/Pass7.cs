// Level 7's prefab wiring: the room of the old lady (lyState) and aunt Ling (zynState) by the window.
// Props 700-711: red handkerchief 700 on the floor; 704 in the window once 700 is given; 707 in the
// cabinet 704 opens; purple handkerchief 701 under the pillows once they lie right (4 and 2); jade 706
// in the window once 701 is given; the box in the left drawer opens with 706 and 707 and holds the white
// handkerchief 702 and a letter; the threads 708-710 lie in the right drawer's sewing box; on the frame
// they make the phoenix that 702 takes, giving the pink handkerchief 703; 703 in the window shows the
// drum box, whose click starts the talk with its three questions (answers 1, 0, 2); then the thunder
// charm 711 is found and used, aunt Ling leaves a last letter, and the door leads to the ending.
// Also the parts levels 7-9 share (Scene789).
using UnityEngine;
using UnityEngine.Events;

public static partial class GameWorld
{
	static partial void Wire7(PassSevenService pass)
	{
		Transform root = pass.transform;
		pass.juqingStr = "凌姨守着窗，老姨守着床，这屋里藏着一个没说出口的秘密……";
		pass.data.propIdBeginValue = 700;
		pass.data.propIdEndValue = 711;
		pass.mainScrollView = pass.mainPanel.gameObject.AddComponent<UIScrollView>();
		Kit.SetField(pass, "gameOverPos", new Vector3(-900, 0, 0));
		pass.clickEvent_changeView = Kit.OverEvent(root, "changeView", pass.changeView_now);
		Scene789.Eyes(pass.zCService);

		// the window: shut, open, and the close-up where aunt Ling takes the handkerchiefs
		Wire(pass.winClose, pass, "OpenWin");
		Wire(pass.winOpen, pass, "EnterWin");
		BigWindowService_Zyn win = pass.winService;
		Kit.Window(win, backButton: "back");
		Kit.Use(win.useprop, win.UseProp_true, null, 700, 701, 703);
		win.think = Scene789.Bubble(win.mainObj.transform, "think", null);
		Wire(win.guhe, win, "Click_guhe");

		// the cabinet the note 704 opens, the bed and its two pillows
		PropUseButtonService cabinet = Kit.Use(pass.use704, pass.use704_true, null, 704);
		Kit.Button(root, "bed", pass, "EnterBed");
		Pass7Bed bed = pass.bedService;
		Kit.Window(bed, backButton: "back");
		bed.zhengtou = new[] { Kit.Button(bed.mainObj.transform, "pillow0", bed, "Click_zt", bed, "z_index0").GetComponent<UIButton>(),
			Kit.Button(bed.mainObj.transform, "pillow1", bed, "Click_zt", bed, "z_index1").GetComponent<UIButton>() };

		// the drawers: the box on the left, the sewing box on the right
		Kit.Button(root, "drawers", pass, "EnterChouti");
		pass7chouti drawers = pass.choutiService;
		Kit.Window(drawers, backButton: "back");
		Wire(drawers.closeL, drawers, "Click_OpenL");
		Wire(drawers.openL, drawers, "Click_CloseL");
		Wire(drawers.closeR, drawers, "Click_OpenR");
		Wire(drawers.openR, drawers, "Click_closeR");
		drawers.openL.SetActive(false);
		drawers.openR.SetActive(false);
		Kit.Button(drawers.openL.transform, "box", drawers, "EnterHezi");
		Kit.Button(drawers.openR.transform, "sewingBox", pass, "Enter_sph");
		Kit.Window(pass.sphService, backButton: "back");
		Pass7Hezi box = pass.heziService;
		Kit.Window(box, backButton: "back");
		box.useprop = Kit.Use(Kit.Child(box.close.transform, "lock"), box.UseYu_true, box.UseYu_false, 706, 707);
		Kit.Button(box.open.transform, "letter", pass, "Click_EnterXing");
		Kit.Window(pass.xingService, backButton: "back");
		Kit.Button(pass.xingService.mainObj.transform, "page", pass.xingService, "BT_click");

		// the embroidery frame
		Kit.Button(root, "frame", pass, "EnterJiazi");
		pass7Jiazi frame = pass.jiaziService;
		Kit.Window(frame, backButton: "back");
		frame.usefeng = Kit.Use(Kit.Child(frame.mainObj.transform, "threads"), frame.Usefeng_true, null, 708, 709, 710);
		frame.useshoupa = Kit.Use(Kit.Child(frame.mainObj.transform, "cloth"), frame.Usesp_true, null, 702);

		// the talk: two bubbles that a tap moves on, the answer buttons with their flag
		pass.zynThink = Scene789.Bubble(root, "zynThink", pass.ClickDuihua);
		pass.lyThink = Scene789.Bubble(root, "lyThink", pass.ClickDuihua);
		pass.laoyeOverThink = Scene789.Bubble(root, "laoyeThink", null);
		pass.zynState = Kit.Objects(root, "zynState", 5);
		pass.lyState = Kit.Objects(root, "lyState", 3);
		pass.itembt = new UIButton[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject answer = Kit.Child(pass.duihuaObj.transform, "answer" + i);
			Pass7duihuaItem item = answer.AddComponent<Pass7duihuaItem>();
			item.id = i;
			item.button = pass.itembt[i] = Kit.Button(answer.transform, null, pass, "Click_item", item, "id").GetComponent<UIButton>();
		}
		pass.qizi.SetParent(pass.duihuaObj.transform, false);
		Kit.Child(pass.qizi, "flag").AddComponent<UISprite>();
		string[] lines =
		{
			"这窗外的雨，怎么下个不停。", "凌姨，你又去窗边了？", "这鼓盒，是小姐当年留下的。",
			"小姐最爱的花是什么？", "是梅花，她说梅花耐得住寒。", "那年冬天，她绣的是什么？",
			"凤凰，绣在白手帕上。", "可那手帕，后来怎么变成了粉色？", "她出嫁那天，坐的是什么轿子？",
			"一顶红轿……可她没有走到夫家。", "原来你都记得。", "记得又如何，人都不在了。", "雷声要来了，你该走了。",
		};
		int[] answers = { -1, -1, -1, 1, -1, 0, -1, -1, 2, -1, -1, -1, -1 };
		pass.duihuaData = new Pass7DuihuaData[lines.Length];
		for (int i = 0; i < lines.Length; i++)
			pass.duihuaData[i] = new Pass7DuihuaData { str = lines[i], think = i % 2 == 0 ? pass.zynThink : pass.lyThink, endPos = i % 4 < 2 ? -176 : -320, id = answers[i] };

		// the thunder charm, aunt Ling's last letter, the door
		PropUseButtonService charm = Kit.Use(pass.use711, pass.Use711_true, null, 711);
		pass.useService = new[] { cabinet, charm };
		Kit.Button(pass.zynState[4].transform, "letter", pass, "Enter_overxing");
		Kit.WindowByChildOrder(pass.overxingService);
		Kit.WindowByChildOrder(pass.txService);
		Wire(pass.closeDoor, pass, "OpenDoor");

		pass.propButtonServices = new[]
		{
			Kit.PropOnItself(root, 700),
			Kit.PropOnItself(pass.shoupaozi.transform, 701),
			Kit.PropOnItself(box.open.transform, 702),
			Kit.PropOnItself(frame.spfeng.transform, 703),
			Kit.PropOnItself(win.prop704705.transform, 704),
			Kit.PropOnItself(win.prop706.transform, 706),
			Kit.PropOnItself(pass.hua704.transform, 707),
			Kit.PropOnItself(pass.sphService.mainObj.transform, 708),
			Kit.PropOnItself(pass.sphService.mainObj.transform, 709),
			Kit.PropOnItself(pass.sphService.mainObj.transform, 710),
			Kit.PropOnItself(pass.prop711.transform, 711),
		};
	}
}

// Parts the prefabs of levels 7-9 hold, made the way their scenes would.
public static class Scene789
{
	/// <summary>A speech bubble; a tap on it closes it and runs next.</summary>
	public static TishiAnimation_Think Bubble(Transform parent, string name, UnityAction next)
	{
		TishiAnimation_Think think = GameWorld.Kit.Part<TishiAnimation_Think>(parent, name);
		think.mainObj.SetActive(false);
		if (next != null)
		{
			GameWorld.Kit.Button(think.mainObj.transform, null, think, "Click_duihua");
			think.nextEvent.AddListener(next);
		}
		return think;
	}

	/// <summary>The eye closing and opening of a ZCService: each its own sheet (the filling gives both fields one) of eight frames.</summary>
	public static void Eyes(ZCService zc)
	{
		if (zc._playstart == zc._playend) zc._playstart = GameWorld.Kit.Part<WYUvPlay>(zc.transform, "eyeOpen");
		GameWorld.Kit.Eyes(zc, 4, 2, 0.05f, awake: true);
	}
}
