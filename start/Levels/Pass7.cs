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
		Scene789.SetField(pass, "gameOverPos", new Vector3(-900, 0, 0));
		pass.clickEvent_changeView = Scene789.Event(root, "changeView", pass.changeView_now);
		Scene789.Eyes(pass.zCService);

		// the window: shut, open, and the close-up where aunt Ling takes the handkerchiefs
		Wire(pass.winClose, pass, "OpenWin");
		Wire(pass.winOpen, pass, "EnterWin");
		BigWindowService_Zyn win = pass.winService;
		Scene789.Window(win);
		Scene789.Use(win.useprop, win.UseProp_true, null, 700, 701, 703);
		win.think = Scene789.Bubble(win.mainObj.transform, "think", null);
		Wire(win.guhe, win, "Click_guhe");

		// the cabinet the note 704 opens, the bed and its two pillows
		PropUseButtonService cabinet = Scene789.Use(pass.use704, pass.use704_true, null, 704);
		Scene789.Button(root, "bed", pass, "EnterBed");
		Pass7Bed bed = pass.bedService;
		Scene789.Window(bed);
		bed.zhengtou = new[] { Scene789.Button(bed.mainObj.transform, "pillow0", bed, "Click_zt", bed, "z_index0").GetComponent<UIButton>(),
			Scene789.Button(bed.mainObj.transform, "pillow1", bed, "Click_zt", bed, "z_index1").GetComponent<UIButton>() };

		// the drawers: the box on the left, the sewing box on the right
		Scene789.Button(root, "drawers", pass, "EnterChouti");
		pass7chouti drawers = pass.choutiService;
		Scene789.Window(drawers);
		Wire(drawers.closeL, drawers, "Click_OpenL");
		Wire(drawers.openL, drawers, "Click_CloseL");
		Wire(drawers.closeR, drawers, "Click_OpenR");
		Wire(drawers.openR, drawers, "Click_closeR");
		drawers.openL.SetActive(false);
		drawers.openR.SetActive(false);
		Scene789.Button(drawers.openL.transform, "box", drawers, "EnterHezi");
		Scene789.Button(drawers.openR.transform, "sewingBox", pass, "Enter_sph");
		Scene789.Window(pass.sphService);
		Pass7Hezi box = pass.heziService;
		Scene789.Window(box);
		box.useprop = Scene789.Use(Scene789.Child(box.close.transform, "lock"), box.UseYu_true, box.UseYu_false, 706, 707);
		Scene789.Button(box.open.transform, "letter", pass, "Click_EnterXing");
		Scene789.Window(pass.xingService);
		Scene789.Button(pass.xingService.mainObj.transform, "page", pass.xingService, "BT_click");

		// the embroidery frame
		Scene789.Button(root, "frame", pass, "EnterJiazi");
		pass7Jiazi frame = pass.jiaziService;
		Scene789.Window(frame);
		frame.usefeng = Scene789.Use(Scene789.Child(frame.mainObj.transform, "threads"), frame.Usefeng_true, null, 708, 709, 710);
		frame.useshoupa = Scene789.Use(Scene789.Child(frame.mainObj.transform, "cloth"), frame.Usesp_true, null, 702);

		// the talk: two bubbles that a tap moves on, the answer buttons with their flag
		pass.zynThink = Scene789.Bubble(root, "zynThink", pass.ClickDuihua);
		pass.lyThink = Scene789.Bubble(root, "lyThink", pass.ClickDuihua);
		pass.laoyeOverThink = Scene789.Bubble(root, "laoyeThink", null);
		pass.zynState = Scene789.Objects(root, "zynState", 5);
		pass.lyState = Scene789.Objects(root, "lyState", 3);
		pass.itembt = new UIButton[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject answer = Scene789.Child(pass.duihuaObj.transform, "answer" + i);
			Pass7duihuaItem item = answer.AddComponent<Pass7duihuaItem>();
			item.id = i;
			item.button = pass.itembt[i] = Scene789.Button(answer.transform, null, pass, "Click_item", item, "id").GetComponent<UIButton>();
		}
		pass.qizi.SetParent(pass.duihuaObj.transform, false);
		Scene789.Child(pass.qizi, "flag").AddComponent<UISprite>();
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
		PropUseButtonService charm = Scene789.Use(pass.use711, pass.Use711_true, null, 711);
		pass.useService = new[] { cabinet, charm };
		Scene789.Button(pass.zynState[4].transform, "letter", pass, "Enter_overxing");
		Scene789.WindowFromChildren(pass.overxingService);
		Scene789.WindowFromChildren(pass.txService);
		Wire(pass.closeDoor, pass, "OpenDoor");

		pass.propButtonServices = new[]
		{
			Scene789.Prop(root, 700),
			Scene789.Prop(pass.shoupaozi.transform, 701),
			Scene789.Prop(box.open.transform, 702),
			Scene789.Prop(frame.spfeng.transform, 703),
			Scene789.Prop(win.prop704705.transform, 704),
			Scene789.Prop(win.prop706.transform, 706),
			Scene789.Prop(pass.hua704.transform, 707),
			Scene789.Prop(pass.sphService.mainObj.transform, 708),
			Scene789.Prop(pass.sphService.mainObj.transform, 709),
			Scene789.Prop(pass.sphService.mainObj.transform, 710),
			Scene789.Prop(pass.prop711.transform, 711),
		};
	}
}

// Parts a level prefab holds, made the way its scene would: the host's blank filling points every
// single field of one game type at one object, so the parts that must be separate are made here.
public static class Scene789
{
	public static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject[] Objects(Transform parent, string name, int count)
	{
		GameObject[] objs = new GameObject[count];
		for (int i = 0; i < count; i++)
			objs[i] = Child(parent, name + i);
		return objs;
	}

	/// <summary>A button (a new child, or parent itself when name is null) calling target's method, with argField of argObj as its argument.</summary>
	public static GameObject Button(Transform parent, string name, MonoBehaviour target, string method, Object argObj = null, string argField = null)
	{
		GameObject go = name == null ? parent.gameObject : Child(parent, name);
		EventDelegate call = new EventDelegate(target, method);
		if (argObj != null)
		{
			call.parameters[0].obj = argObj;
			call.parameters[0].field = argField;
		}
		EventDelegate.Add((go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>()).onClick, call);
		return go;
	}

	public static T Part<T>(Transform parent, string name) where T : Component
	{
		return Host.Build<T>(name, parent);
	}

	/// <summary>A prop lying under parent: the tapped object is the prop itself, hidden once picked up.</summary>
	public static PropButtonService Prop(Transform parent, int id)
	{
		GameObject go = Child(parent, "prop" + id);
		PropButtonService prop = go.AddComponent<PropButtonService>();
		prop.propId = id;
		prop.mainObj = go;
		prop.button = go.AddComponent<UIButton>();
		return prop;
	}

	/// <summary>The place go where the items ids are used.</summary>
	public static PropUseButtonService Use(GameObject go, UnityAction success, UnityAction failure, params int[] ids)
	{
		PropUseButtonService use = go.AddComponent<PropUseButtonService>();
		use.mainObj = go;
		use.needPropList.AddRange(ids);
		use.successEvent.AddListener(success);
		if (failure != null) use.failureEvent.AddListener(failure);
		return use;
	}

	public static OverEventService Event(Transform parent, string name, UnityAction action)
	{
		OverEventService e = Part<OverEventService>(parent, name);
		e.overEvent.AddListener(action);
		return e;
	}

	/// <summary>A close-up window: its own fade events and its back button.</summary>
	public static void Window(ViewWindowService w)
	{
		w.overEvent_open = Event(w.transform, "openEvent", w.ChangeView_open);
		w.overEvent_close = Event(w.transform, "closeEvent", w.ChangeView_close);
		Button(w.returnObj.transform, "back", w, "ButtonClick_Close");
	}

	/// <summary>A window that finds its parts by child order in Awake: main, then return holding back button, open and close events.</summary>
	public static void WindowFromChildren(ViewWindowService w)
	{
		w.mainObj.transform.SetSiblingIndex(0);
		w.returnObj.transform.SetSiblingIndex(1);
		Child(w.returnObj.transform, "back").AddComponent<UIButton>();
		Part<OverEventService>(w.returnObj.transform, "openEvent");
		Part<OverEventService>(w.returnObj.transform, "closeEvent");
	}

	/// <summary>A speech bubble; a tap on it closes it and runs next.</summary>
	public static TishiAnimation_Think Bubble(Transform parent, string name, UnityAction next)
	{
		TishiAnimation_Think think = Part<TishiAnimation_Think>(parent, name);
		think.mainObj.SetActive(false);
		if (next != null)
		{
			Button(think.mainObj.transform, null, think, "Click_duihua");
			think.nextEvent.AddListener(next);
		}
		return think;
	}

	/// <summary>The eye closing and opening of a ZCService: two frame sheets of eight frames that report their end.</summary>
	public static void Eyes(ZCService zc)
	{
		if (zc._playstart == zc._playend) zc._playstart = Part<WYUvPlay>(zc.transform, "eyeOpen");
		foreach (WYUvPlay eye in new[] { zc._playend, zc._playstart })
		{
			eye.lie = 4;
			eye.hang = 2;
			eye.runModel = new WYUvModel { endFrame = 7, speed = 0.05f, isExpand = true, isEvent = true };
		}
	}

	/// <summary>A blank part the host made for a field that is wired anew: gone from the prefab.</summary>
	public static void Drop(Component stray)
	{
		if (stray != null) Object.DestroyImmediate(stray.gameObject);
	}

	/// <summary>A persistent call with an int argument: a listener that runs target.method(arg).</summary>
	public static UnityAction Call(GameObject at, MonoBehaviour target, string method, int arg)
	{
		Call789 call = at.AddComponent<Call789>();
		call.target = target;
		call.method = method;
		call.arg = arg;
		return call.Call;
	}

	/// <summary>One wheel of ten symbols on a vertical scroll view; when it stops, lockView.changeValue(index).</summary>
	public static RollerLockService Roller(Transform parent, int index, MonoBehaviour lockView)
	{
		RollerLockService roller = Child(parent, "roller" + index).AddComponent<RollerLockService>();
		roller.index = index;
		roller.scrollViewPanel_suo = Child(roller.transform, "wheel").AddComponent<UIPanel>();
		roller.suo_scrollView = roller.scrollViewPanel_suo.gameObject.AddComponent<UIScrollView>();
		roller.suo_scrollView.movement = UIScrollView.Movement.Vertical;
		roller.suo_WrapContent = Child(roller.scrollViewPanel_suo.transform, "symbols").AddComponent<UIWrapContent>();
		Objects(roller.suo_WrapContent.transform, "symbol", roller.itemCount);
		roller.overEvent.AddListener(Call(roller.gameObject, lockView, "changeValue", index));
		return roller;
	}

	public static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy)
			.SetValue(target, value);
	}
}

/// <summary>A scene's persistent call with an int argument (see Scene789.Call).</summary>
public class Call789 : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;
	public int arg;

	public void Call()
	{
		target.GetType().GetMethod(method).Invoke(target, new object[] { arg });
	}
}
