// Level 9's prefab wiring: the peach garden where the sorceress builds a formation to go back in time.
// The shovel 903 digs under the bushes for 904; the peach branch 907 lights the stove for 900; the
// grass pushed aside five times shows 901; the stone table's petals tapped in the order 0,1,0,2 give
// 902; the insects on the plant swapped into 0,2,1 give the potion 905, which on the plant drops the
// leaf 906. The bagua lit at 0, 3 and 6 sends the lights along the path to the formation; its five
// places take 900, 901, 902, 904 and 906; the formation's pattern is the border of its 8x8 grid; then
// one of the three endings (the dead lady, the daughter, the son's wife) leads to level select.
using UnityEngine;

public static partial class GameWorld
{
	static partial void Wire9(Pass9Service pass)
	{
		Transform root = pass.transform;
		pass.juqingStr = "桃花林中，阵法将成，可我只能改变一件事……";
		pass.data.propIdBeginValue = 900;
		pass.data.propIdEndValue = 907;
		pass.mainScrollView = pass.mainPanel.gameObject.AddComponent<UIScrollView>();
		Scene789.Eyes(pass.ZCservices);
		foreach (ViewWindowService w in new ViewWindowService[] { pass.guanmuService, pass.guanmu2Service, pass.shizhuoService, pass.taoshuzhiService,
			pass.baguaService, pass.zhenfaService, pass.caocongService, pass.huoluService, pass.jiemiService })
			Kit.WindowByChildOrder(w);

		// the garden: bushes, peach branch, stove, grass, stone table, the plant with its leaf
		Kit.Button(root, "bushes", pass, "Z_Enter_guanmu");
		Kit.Button(root, "branch", pass, "Z_Enter_taoshu");
		Kit.Button(root, "stove", pass, "Z_Enter_huolu");
		Kit.Button(root, "grass", pass, "Z_Enter_caocong");
		Kit.Button(root, "stoneTable", pass, "Z_Enter_shizhuo");
		Wire(pass.zhiwuWindow.gameObject, pass, "Z_Enter_guanmu2");
		Wire(pass.taoshuBT.gameObject, pass, "Z_Click_Taoshu");
		Wire(pass.bagua, pass, "Z_Enter_bagua");
		Wire(pass.zhenfaBT, pass, "Z_Enter_zhenfa");
		Kit.Child(pass.zhenfaBT.transform, "sprite").AddComponent<UISprite>();
		PropUseButtonService potion = Kit.Use(pass.use905, pass.Z_Use905, null, 905);
		pass.useService = new[] { potion };
		Kit.Child(pass.shuyeTrans, "falling");
		PropButtonService leaf = Kit.PropOnItself(pass.shuyeTrans, 906);

		// the path the lights fly along from the bagua to the formation
		pass.path1.isLocal = true;
		pass.path1.duration = 3;
		pass.path1.wps.AddRange(new[] { new Vector3(-300, 100, 0), new Vector3(0, 200, 0), new Vector3(400, 50, 0) });
		pass.path1.onComplete.AddListener(pass.pathOver);

		Pass9guanmu bushes = pass.guanmuService;
		Kit.Use(bushes.use903, bushes.Z_Use903, null, 903);
		Pass9huolu stove = pass.huoluService;
		Kit.Use(stove.use907, stove.Use907, null, 907);
		Pass9caocong grass = pass.caocongService;
		Wire(grass.button.gameObject, grass, "Click");

		// the stone table: four petals, two of them the same
		Pass9shizhuo table = pass.shizhuoService;
		int[] petals = { 1, 0, 2, 0 };
		table.bt = new GameObject[petals.Length];
		for (int i = 0; i < petals.Length; i++)
		{
			table.bt[i] = Kit.Child(table.mainObj.transform, "petal" + i);
			table.bt[i].AddComponent<UIButton>();
			table.bt[i].AddComponent<Pass9taoshuItem>().id = petals[i];
		}

		// the insects on the plant
		Pass9guanmu2 plant = pass.guanmu2Service;
		plant.bt = new UIButton[3];
		for (int i = 0; i < 3; i++)
		{
			plant.bt[i] = plant.chong[i].gameObject.AddComponent<UIButton>();
			plant.chong[i].gameObject.AddComponent<Pass9chongItem>().id = i;
		}

		// the bagua: eight signs
		Pass9bagua bagua = pass.baguaService;
		bagua.tu = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject sign = Kit.Child(bagua.mainObj.transform, "sign" + i);
			sign.AddComponent<UIButton>();
			sign.AddComponent<Pass9BaguaItem>().id = i;
			bagua.tu[i] = Kit.Child(sign.transform, "lit");
		}

		// the formation: five places, the start, the pattern, the three endings
		Pass9zhenfa formation = pass.zhenfaService;
		int[] placed = { 900, 901, 902, 904, 906 };
		formation.tuArr = Kit.Objects(formation.mainObj.transform, "placed", 5);
		formation.useArr = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			formation.useArr[i] = Kit.Child(formation.mainObj.transform, "place" + i);
			Kit.Use(formation.useArr[i], Kit.Call(formation.useArr[i], formation, "UseProp", i), null, placed[i]);
		}
		formation.zhenfaBT.transform.SetParent(formation.mainObj.transform, false);
		Wire(formation.zhenfaBT, pass, "Z_Enter_jiemi");
		formation.qingxuBT.transform.SetParent(formation.mainObj.transform, false);
		Kit.Button(formation.qingxuBT.transform, "lady", formation, "ClickJd");
		Kit.Button(formation.qingxuBT.transform, "daughter", formation, "ClickTl");
		Kit.Button(formation.qingxuBT.transform, "wife", formation, "ClickFn");
		formation.YiZhouMuJieJu = new[]
		{
			"那一夜，夫人没有喝下那碗汤，一家人终于团圆。",
			"那一夜，大小姐没有寄出那封信，她留在了家中。",
			"那一夜，二娘没有走进那间屋子，少夫人的秘密无人知晓。",
		};

		Pass9jiemi pattern = pass.jiemiService;
		Kit.Drop(pattern.jump);
		foreach (Pass9jiemiItem stray in pattern.items) Kit.Drop(stray);
		pattern.jump = Kit.Skip(pattern.mainObj.transform, pattern, "Click_jump");
		pattern.items = new Pass9jiemiItem[64];
		for (int i = 0; i < 64; i++)
		{
			GameObject cell = Kit.Child(pattern.mainObj.transform, "cell" + i);
			cell.AddComponent<UIButton>();
			Kit.Child(cell.transform, "ground");
			Kit.Child(cell.transform, "mark");
			pattern.items[i] = cell.AddComponent<Pass9jiemiItem>();
		}
		pattern.arr = new int[28];
		for (int i = 0, n = 0; i < 64; i++)
			if (i < 8 || i >= 56 || i % 8 == 0 || i % 8 == 7) pattern.arr[n++] = i;

		pass.propButtonServices = new[]
		{
			Kit.PropOnItself(stove.prop900.transform, 900),
			Kit.PropOnItself(grass.prop901.transform, 901),
			Kit.PropOnItself(table.prop902.transform, 902),
			Kit.PropOnItself(root, 903),
			Kit.PropOnItself(bushes.tu.transform, 904),
			Kit.PropOnItself(plant.prop905.transform, 905),
			leaf,
			Kit.PropOnItself(pass.taoshuzhiService.mainObj.transform, 907),
		};
	}
}
