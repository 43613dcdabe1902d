// Level 3's prefab wiring (PassThreeService): the mother's room with four wardrobes, a code box, two
// windows, the shrine table with the copybook, the painting of four characters and the bed.
// Props 300-313: chess pieces 300 (in the box), 309 (under the bed, knocked out with the broom),
// 310 (given after the bed chat), 311 (in the room); note 301 (the solved copybook), broom 302,
// apple 303 and cake 313 (the table), matchbox 304 (in the box), characters 305-308 (the painting).
// Wardrobe 0 holds the six-queens board, 1 the dials and ball, 2 the sliding lock, 3 the abacus; each
// solved one frees one character of the painting (308 - i), the four make the copybook, the copybook
// gives the note, the note and the matchbox on the candle stand burn the letter and end the level.
using System.Reflection;
using UnityEngine;

public static partial class GameWorld
{
    static partial void Wire3(PassThreeService pass)
    {
        Transform root = pass.transform;
        PassThreeData data = pass.data;
        data.propIdBeginValue = 300;
        data.propIdEndValue = 313;
        data.isOpen_yigui = new bool[4];
        data.isGameOver_Yigijiemis = new bool[4];
        pass.juqingStr = "夜深了，母亲的房里只点着一盏烛台。";
        Lv34.Drop(new[] { pass._zc });
        pass._zc = Lv34.Zc(root);
        pass.clickEvent_changeView = Lv34.New<OverEventService>(root, "clickEvent_changeView");
        Lv34.Drop(new[] { pass.mainScrollView });
        pass.mainScrollView = pass.mainPanel.gameObject.AddComponent<UIScrollView>(); // the panel scrolls the room
        Lv34.Set(pass, "gameOverPos", new Vector3(-600, 0, 0));

        // the pop-up mini-games, each its own prefab
        Lv34.Set(pass, "tmqObjPref", Tmq3().gameObject);
        Lv34.Set(pass, "tmqTishiObjPref", Lv34.Window(Host.Prefab<TmqTishiShowService>()).gameObject);
        Lv34.Set(pass, "findHoleObjPref", FindHole3().gameObject);
        Lv34.Set(pass, "moveLockObjPref", MoveLock3().gameObject);
        Lv34.Set(pass, "abacusObjPref", Abacus3().gameObject);
        Lv34.Set(pass, "bigBoxObjPref", Box3().gameObject);
        Lv34.Set(pass, "sztObjPref", Szt3().gameObject);
        Lv34.Set(pass, "zitiePref", Zitie3().gameObject);
        Lv34.Set(pass, "guahuaObjPref", Guahua3().gameObject);
        Lv34.Set(pass, "bigBedPref", BigBed3().gameObject);
        Lv34.Set(pass, "sixuPref", Sixu3().gameObject);
        Lv34.Set(pass, "windowPref", Lv34.Window(Host.Prefab<BigWindowService_Jfr>()).gameObject);

        // the wardrobes: the puzzle on the door, the door, and the open wardrobe's door
        Lv34.Drop(pass.yiguiModels);
        pass.yiguiModels = new YiGuiModel_Pass3[4];
        for (int i = 0; i < 4; i++)
        {
            YiGuiModel_Pass3 yg = Lv34.New<YiGuiModel_Pass3>(root, "yigui" + i);
            yg.index = i;
            Wire(yg.enterJiemiTCBt.gameObject, yg, "buttonClick_enterjiemiTC");
            Lv34.Button(yg.transform, "door", yg, "buttonClick_open");
            Lv34.Button(yg.openObj.transform, "close", yg, "buttonClick_close");
            pass.yiguiModels[i] = yg;
        }
        Lv34.Button(root, "tmqTishi", pass, "buttonClick_a1Tishi");

        // the box, the windows, the shrine table, the painting
        Wire(pass.xzCloseObj, pass, "buttonClick_enterBigXz");
        Wire(pass.xzOpenObj, pass, "buttonClick_enterBigXz");
        Lv34.Drop(pass.chuanghuServices);
        pass.chuanghuServices = new ChuanghuService[2];
        for (int i = 0; i < 2; i++)
        {
            ChuanghuService w = Lv34.New<ChuanghuService>(root, "window" + i);
            w.index = i;
            Wire(w.windowCloseObj, w, "buttonClick_openWindow");
            Lv34.Button(w.windowOpenObj.transform, "close", w, "buttonClick_closeWindow");
            Lv34.Button(w.windowOpenObj.transform, "look", w, "buttonClick_enterWindow");
            int k = i;
            w.clickEvent.AddListener(() => PassThreeService.instance.recordWindowState(k));
            w.enterWindowEvent.AddListener(pass.enterWindow);
            pass.chuanghuServices[i] = w;
        }
        Lv34.Button(root, "szt", pass, "buttonClick_enterSzt");
        Lv34.Button(root, "guahua", pass, "buttonClick_enterGuahua");
        pass.zikengDiObjs = Lv34.Objs(root, "zikengDi", 4);
        pass.zihua_Shou_Objs = Lv34.Objs(root, "zihuaShou", 4);
        pass.zihua_Kai_Objs = Lv34.Objs(root, "zihuaKai", 4);

        // the table with the apple and the cake
        pass3zhuiziService table = pass._zhuoziservice;
        Lv34.Drop(table.propButtons);
        Lv34.Drop(pass.propButtonServices);
        table.propButtons = new[] { Lv34.Prop(table.transform, 303), Lv34.Prop(table.transform, 313) };
        Lv34.Button(table.transform, "apple", table, "Btn_ClickApple");
        Lv34.Button(table.transform, "cabing", table, "Btn_ClickCaBing");
        pass.propButtonServices = new[] { Lv34.Prop(root, 302), Lv34.Prop(root, 311) };

        // the bed: the broom under it knocks a piece out; the candle stand takes the matchbox
        Lv34.Button(root, "bed", pass, "buttonClick_enterBigBed");
        Lv34.Button(root, "exj", pass, "buttonClick_Exj");
        pass.propUseSzBtService = Lv34.Use(root, "underBed", 302);
        pass.propUseSzBtService.successEvent.AddListener(pass.finishEvent_successUseSaozhou);
        pass._QiziProp = Lv34.Prop(pass.qiziObj1.transform, 309);
        Lv34.Child(Lv34.Child(pass.saozhouObj.transform, "broom").transform, "sprite").AddComponent<UISprite>();
        Lv34.Set(pass, "qiziLPoss", new[] { new Vector3(-60, -120, 0), new Vector3(40, -170, 0) });
        Lv34.Set(pass, "saozhouPoss", new[] { new Vector3(-300, -150, 0), new Vector3(-80, -150, 0) });
        BedZhutaiService stand = pass.bedZhutaiService;
        stand.propHzzUseBtService = Lv34.Use(stand.transform, "zhutai", 304);
        stand.propHzzUseBtService.successEvent.AddListener(stand.finishEvent_successUseHzz);
        stand.propYsUseBtService = Lv34.Use(stand.transform, "fire");
        stand.propYsUseBtService.failureEvent.AddListener(stand.finishEvent_failureUseYishu);
        stand.propYsUseBtService.successEvent.AddListener(stand.finishEvent_successUseYishu);
        Lv34.Uv(stand.shaoYishu_UvPlay, true).runModel.allEndHander.AddListener(stand.finishEvent_uvPlayEndShao);
        stand.shaoYishu_UvPlay.gameObject.SetActive(false);
    }

    // the six-queens board: 36 cells, six pieces (two set at random), the pieces taken from the inventory
    static TiaoMaqiGameService Tmq3()
    {
        TiaoMaqiGameService t = Lv34.Window(Host.Prefab<TiaoMaqiGameService>());
        Transform board = t.mainObj.transform;
        Lv34.Drop(t.maqiGeziModels);
        Lv34.Drop(t.maqiModels);
        t.maqiGeziModels = new MaqiGeziModel[36];
        for (int i = 0; i < 36; i++)
        {
            MaqiGeziModel cell = Lv34.New<MaqiGeziModel>(board, "gezi" + i);
            Wire(cell.button.gameObject, cell, "ButtonClick_press");
            t.maqiGeziModels[i] = cell;
        }
        t.maqiModels = new MaqiModel[6];
        for (int i = 0; i < 6; i++)
        {
            MaqiModel piece = Lv34.New<MaqiModel>(board, "qizi" + i);
            piece.index = i;
            Wire(piece.button.gameObject, piece, "ButtonClick_clcik");
            t.maqiModels[i] = piece;
        }
        t.propQzUseBtService = Lv34.Use(t.transform, "qiziUse", 300, 309, 310, 311);
        t.propQzUseBtService.successEvent.AddListener(t.finishEvent_successUseQizi);
        t.propQzUseBtService.failureEvent.AddListener(t.finishEvent_failureUseQizi);
        Lv34.Set(t, "endValues", new[] { 1, 9, 17, 18, 26, 34 });
        t._btn_Jumpgame = Lv34.Skip(board, t, "Btn_JumpGame");
        return t;
    }

    // two dials of six steps each; at step 0 both, the ball rolls along three points
    static FindHoleGameService FindHole3()
    {
        FindHoleGameService f = Lv34.Window(Host.Prefab<FindHoleGameService>());
        Transform view = f.mainObj.transform;
        Lv34.Drop(Lv34.Get<Transform[]>(f, "rotationTransforms"));
        Lv34.Drop(Lv34.Get<Transform[]>(f, "pathTransforms"));
        Lv34.Drop(Lv34.Get<UIButton[]>(f, "zhuanpanBtns"));
        UIButton[] dials = new UIButton[2];
        Transform[] wheels = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            wheels[i] = Lv34.Child(view, "wheel" + i).transform;
            dials[i] = Lv34.Button(wheels[i], i.ToString(), f, "buttonClick_zhuan", true).GetComponent<UIButton>();
        }
        Lv34.Set(f, "rotationTransforms", wheels);
        Lv34.Set(f, "zhuanpanBtns", dials);
        Lv34.Set(f, "pathTransforms", new[]
        {
            Lv34.Child(view, "path0").transform, Lv34.Child(view, "path1", new Vector3(300, 0, 0)).transform,
            Lv34.Child(view, "path2", new Vector3(300, -200, 0)).transform,
        });
        f._btn_jumpgame = Lv34.Skip(view, f, "Btn_JumpGame");
        return f;
    }

    // four locks to slide into their slots (touch drags; world units: the locks lie 1.5 apart)
    static MoveLockGameService MoveLock3()
    {
        MoveLockGameService m = Lv34.Window(Host.Prefab<MoveLockGameService>());
        Lv34.Drop(Lv34.Get<MoveLockModel[]>(m, "moveLockModels"));
        MoveLockModel[] locks = new MoveLockModel[4];
        for (int i = 0; i < 4; i++)
        {
            MoveLockModel l = Lv34.New<MoveLockModel>(m.mainObj.transform, "lock" + i);
            l.transform.localPosition = new Vector3(0, 1.5f * i - 2.25f, 0);
            l.index = i;
            l.nameStr = l.moveObj.name = "suo" + i;
            Lv34.Drop(new[] { l.polygonCollider2D });
            l.polygonCollider2D = l.moveObj.AddComponent<PolygonCollider2D>();
            l.maxDis = 0.3f;
            l.endLPos = new Vector3(1 + 0.5f * i, 0, 0);
            l.leftLimLPos = new Vector3(-5, -0.2f, 0);
            l.rightLimLPos = new Vector3(5, 0.2f, 0);
            Lv34.Set(l, "initMinPosX", -4f);
            Lv34.Set(l, "initMaxPosX", -2f);
            locks[i] = l;
        }
        Lv34.Set(m, "moveLockModels", locks);
        m._btn_jumpgame = Lv34.Skip(m.mainObj.transform, m, "Btn_JumpGame");
        return m;
    }

    // three rods: the upper beads count 5 each (4 states), the lower ones 1 each (10 states)
    static AbacusGameService Abacus3()
    {
        AbacusGameService a = Lv34.Window(Host.Prefab<AbacusGameService>());
        a.configValue_up = new[] { 0, 5, 10, 5 };
        a.configValue_down = new[] { 0, 1, 2, 3, 4, 5, 4, 3, 2, 1 };
        a.endValues = new[] { 6, 2, 8 };
        Lv34.Drop(a.suanZhouModels);
        a.suanZhouModels = new SuanZhouModel[3];
        for (int i = 0; i < 3; i++)
        {
            SuanZhouModel rod = Lv34.New<SuanZhouModel>(a.mainObj.transform, "zhou" + i);
            rod.index = i;
            rod.upSuanzhuObjs = Lv34.Objs(rod.transform, "up", 2);
            rod.downSuanzhuObj = Lv34.Objs(rod.transform, "down", 5);
            rod.upPoss_begin = new[] { new Vector3(0, 100, 0), new Vector3(0, 80, 0) };
            rod.upPoss_end = new[] { new Vector3(0, 60, 0), new Vector3(0, 40, 0) };
            rod.downPoss_begin = new Vector3[5];
            rod.downPoss_end = new Vector3[5];
            for (int k = 0; k < 5; k++)
            {
                rod.downPoss_begin[k] = new Vector3(0, -100 - 20 * k, 0);
                rod.downPoss_end[k] = new Vector3(0, -20 - 20 * k, 0);
            }
            Wire(rod.upButton.gameObject, rod, "buttonClick_up");
            Wire(rod.downButton.gameObject, rod, "buttonClick_down");
            a.suanZhouModels[i] = rod;
        }
        a._btn_jumpgame = Lv34.Skip(a.mainObj.transform, a, "Btn_JumpGame");
        return a;
    }

    // the code box: four leaf buttons "0".."3", either of two codes opens it; the matchbox and a piece inside
    static BigXiangziService Box3()
    {
        BigXiangziService b = Lv34.Window(Host.Prefab<BigXiangziService>());
        Lv34.Drop(Lv34.Get<UIButton[]>(b, "yeziBtns"));
        UIButton[] leaves = new UIButton[4];
        for (int i = 0; i < 4; i++)
            leaves[i] = Lv34.Button(b.closeObj.transform, i.ToString(), b, "buttonClick_yezi", true).GetComponent<UIButton>();
        Lv34.Set(b, "yeziBtns", leaves);
        Lv34.Set(b, "endValueStrs", new[] { "3102", "2013" });
        Lv34.Button(b.closeObj.transform, "lid", b, "buttonClick_open");
        Lv34.Button(b.openObj.transform, "lid", b, "buttonClick_close");
        b.propHzzBtService = Lv34.Prop(b.openObj.transform, 304);
        b.propQzBtService = Lv34.Prop(b.openObj.transform, 300);
        b._btn_JumpGame = Lv34.Skip(b.mainObj.transform, b, "Btn_JumpGame");
        return b;
    }

    // the shrine table: two drawers and the copybook
    static SztService Szt3()
    {
        SztService s = Lv34.Window(Host.Prefab<SztService>());
        Lv34.Drop(s.drawerModels);
        s.drawerModels = new DrawerModel[2];
        for (int i = 0; i < 2; i++)
        {
            DrawerModel d = Lv34.New<DrawerModel>(s.mainObj.transform, "drawer" + i);
            d.index = i;
            Wire(d.drawer_CloseObj, d, "buttonClick_open");
            Wire(d.drawer_OpenObj, d, "buttonClick_close");
            int k = i;
            d.overEvent.AddListener(() => PassThreeService.instance.getSztService().finishEvent_openDrawer(k));
            s.drawerModels[i] = d;
        }
        Lv34.Button(s.mainObj.transform, "zitie", s, "buttonClick_enterZitieView");
        return s;
    }

    // the copybook: the four characters go into its groove, then each is dragged to its place (world
    // units; the fragments lie 1.2 apart); the note comes out when all four are in place
    static ZitieService Zitie3()
    {
        ZitieService z = Lv34.Window(Host.Prefab<ZitieService>());
        z.useProp_Zi = Lv34.Use(z.mainObj.transform, "groove", 305, 306, 307, 308);
        z.useProp_Zi.successEvent.AddListener(z.finishEvent_successUseZi);
        z.useProp_Zi.failureEvent.AddListener(z.finishEvent_failureUseZi);
        z.propZitiaoBtService = Lv34.Prop(z.showPropZitiaoObj.transform, 301);
        z.propZitiaoBtService.overEvent.AddListener(z.finishEvent_pickupZitiao);
        z.edgePosTransforms = new[] { Lv34.Child(z.transform, "edge0", new Vector3(-5, -0.1f, 0)).transform, Lv34.Child(z.transform, "edge1", new Vector3(-2, 0.1f, 0)).transform };
        Lv34.Drop(z.zitieModels);
        z.zitieModels = new ZitieModel[4];
        for (int i = 0; i < 4; i++)
        {
            ZitieModel piece = Lv34.New<ZitieModel>(z.ziModelObj.transform, "zitie" + i);
            piece.transform.localPosition = new Vector3(0, 1.2f * i - 1.8f, 0);
            piece.index = i;
            piece.nameStr = piece.moveObj.name = "zipiece" + i;
            Lv34.Drop(new[] { piece.polygonCollider2D });
            piece.polygonCollider2D = piece.moveObj.AddComponent<PolygonCollider2D>();
            piece.maxDis = 0.3f;
            piece.endLPos = new Vector3(3, 0, 0);
            piece.leftLimLPos = new Vector2(-6, -0.5f);
            piece.rightLimLPos = new Vector2(6, 0.5f);
            z.zitieModels[i] = piece;
        }
        z._jump = Lv34.Skip(z.mainObj.transform, z, "JumpGame");
        return z;
    }

    // the painting: character i (prop 308 - i) shows once wardrobe 3 - i is solved and is uncovered by wardrobe i
    static GuahuaGameService Guahua3()
    {
        GuahuaGameService g = Lv34.Window(Host.Prefab<GuahuaGameService>());
        Lv34.Drop(g.guahuaModels);
        g.guahuaModels = new GuahuaModel[4];
        for (int i = 0; i < 4; i++)
        {
            GuahuaModel m = Lv34.New<GuahuaModel>(g.mainObj.transform, "zi" + i);
            m.index = i;
            m.propId = 308 - i;
            m.propButtonService = Lv34.Prop(m.transform, m.propId);
            m.propButtonService.overEvent.AddListener(m.checkPickUpProp);
            g.guahuaModels[i] = m;
        }
        return g;
    }

    // the bed close-up: the mother (apple 303, note 301) and the brother (cake 313), their talk, the piece 310
    static BigBedGameService BigBed3()
    {
        BigBedGameService bb = Lv34.Window(Host.Prefab<BigBedGameService>());
        Transform view = bb.mainObj.transform;
        Lv34.Button(view, "dsy", bb, "Btn_ClickDSY");
        Lv34.Button(view, "lfr", bb, "Btn_ClickLFR");
        bb.propKeyBtService = Lv34.Prop(bb.showKeyObj.transform, 310);
        bb.applePos = new[] { new Vector3(100, -50, 0), new Vector3(20, 30, 0) };
        bb.zitiaoPos = new[] { new Vector3(200, -200, 0), new Vector3(30, 20, 0) };
        bb._Chabing = Lv34.New<UseItemAni>(view, "chabing");
        bb._chatservice = Lv34.New<Pass3ChatService>(view, "chat");
        TishiAnimation_Think lfr = Lv34.New<TishiAnimation_Think>(view, "thinkLfr");
        TishiAnimation_Think dsy = Lv34.New<TishiAnimation_Think>(view, "thinkDsy");
        TishiAnimation_Think talk = Lv34.New<TishiAnimation_Think>(view, "talk");
        Wire(dsy.enterSixuObj, bb, "pressEvent_enterSixu");
        bb._chatservice._chatforbed = new System.Collections.Generic.List<ChatModule_pass11_1>
        {
            new ChatModule_pass11_1 { _Think = lfr, _chatcontent = "哼，谁也别理我。" },
            new ChatModule_pass11_1 { _Think = dsy },
            new ChatModule_pass11_1 { _Think = talk, _chatcontent = "这孩子，总算懂事了。" },
            new ChatModule_pass11_1 { _Think = talk, _chatcontent = "娘，我们不吵了。" },
            new ChatModule_pass11_1 { _Think = talk, _chatcontent = "这个给你，收好。" },
        };
        return bb;
    }

    // the tile picture: a 4x4 board, then a 5x5 one; each tile turns a quarter per tap, all upright solves it
    static SixuPintuGameService Sixu3()
    {
        SixuPintuGameService s = Lv34.Window(Host.Prefab<SixuPintuGameService>());
        Transform view = s.mainObj.transform;
        Lv34.Drop(s.secondSplitTpModels);
        Lv34.Drop(s.thirdSplitTpModels);
        Lv34.Drop(s._lables);
        s.gameObj = Lv34.Objs(view, "game", 2);
        s.qipanObjs = new[] { Lv34.Child(s.gameObj[0].transform, "qipan").gameObject, Lv34.Child(s.gameObj[1].transform, "qipan").gameObject };
        s.secondSplitTpModels = Tiles3(s.qipanObjs[0].transform, 16);
        s.thirdSplitTpModels = Tiles3(s.qipanObjs[1].transform, 25);
        s._Btns = new ItemsAni[] { Lv34.Skip(view, s, "Btn_JumpGame1"), Lv34.Skip(view, s, "Btn_JumpGame2") };
        s._lables = new[] { Lv34.New<pass3thinlGameLableAni>(view, "lable0"), Lv34.New<pass3thinlGameLableAni>(view, "lable1") };
        s._overBtns = new System.Collections.Generic.List<GameObject>
        {
            Lv34.Button(view, "next0", s, "buttonCLick_gotoNextHua"), Lv34.Button(view, "next1", s, "buttonCLick_gotoNextHua"),
        };
        return s;
    }

    static SplitTpModel[] Tiles3(Transform board, int n)
    {
        SplitTpModel[] tiles = new SplitTpModel[n];
        for (int i = 0; i < n; i++)
        {
            SplitTpModel tile = Lv34.New<SplitTpModel>(board, "tile" + i);
            tile.index = i;
            tile.rotationEulerAngles = new[] { Vector3.zero, new Vector3(0, 0, 90), new Vector3(0, 0, 180), new Vector3(0, 0, 270) };
            Wire(tile.button.gameObject, tile, "buttonClick_press");
            tiles[i] = tile;
        }
        return tiles;
    }
}

/// <summary>Prefab-building helpers of levels 3 and 4.</summary>
static partial class Lv34
{
    public static GameObject Child(Transform parent, string name, Vector3 localPos = default)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPos;
        return go;
    }

    public static GameObject[] Objs(Transform parent, string name, int n)
    {
        GameObject[] objs = new GameObject[n];
        for (int i = 0; i < n; i++) objs[i] = Child(parent, name + i);
        return objs;
    }

    /// <summary>Removes blank objects the host filled in that the wiring replaces (touch targets must not linger).</summary>
    public static void Drop(System.Collections.IEnumerable old)
    {
        foreach (Object o in old) Object.DestroyImmediate(o is Component c ? c.gameObject : o);
    }

    /// <summary>A fresh component on a new child, its serialized fields filled.</summary>
    public static T New<T>(Transform parent, string name) where T : Component
    {
        return Host.Build<T>(name, parent);
    }

    /// <summary>A button child whose click runs target's method (with the button itself as argument when withSelf).</summary>
    public static GameObject Button(Transform parent, string name, MonoBehaviour target, string method, bool withSelf = false)
    {
        GameObject go = Child(parent, name);
        UIButton b = GameWorld.Wire(go, target, method);
        if (withSelf) b.onClick[b.onClick.Count - 1].parameters[0].obj = go;
        return go;
    }

    static FieldInfo Field(object o, string name)
    {
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new System.MissingFieldException(o.GetType().Name, name);
    }

    /// <summary>Sets or reads a serialized field, private ones too (the prefab holds them).</summary>
    public static void Set(object o, string field, object value) { Field(o, field).SetValue(o, value); }
    public static T Get<T>(object o, string field) { return (T)Field(o, field).GetValue(o); }

    /// <summary>A prop to pick up; its button is its own child "button".</summary>
    public static PropButtonService Prop(Transform parent, int id)
    {
        PropButtonService prop = New<PropButtonService>(parent, "prop" + id);
        prop.propId = id;
        return prop;
    }

    /// <summary>A place an item is used on; the click on its own object uses the chosen item.</summary>
    public static PropUseButtonService Use(Transform parent, string name, params int[] ids)
    {
        PropUseButtonService use = New<PropUseButtonService>(parent, name);
        use.needPropList.AddRange(ids);
        return use;
    }

    /// <summary>A pop-up: closed at first, its open and close fades and its close button.</summary>
    public static T Window<T>(T w) where T : ViewWindowService
    {
        w.overEvent_open = New<OverEventService>(w.transform, "overEvent_open");
        w.overEvent_close = New<OverEventService>(w.transform, "overEvent_close");
        w.overEvent_open.overEvent.AddListener(w.ChangeView_open);
        w.overEvent_close.overEvent.AddListener(w.ChangeView_close);
        GameWorld.Wire(w.returnObj, w, "ButtonClick_Close");
        w.mainObj.SetActive(false);
        return w;
    }

    /// <summary>A skip button (shown only where the game allows skipping) that runs the mini-game's skip.</summary>
    public static JumpGameDely Skip(Transform parent, MonoBehaviour game, string method)
    {
        JumpGameDely skip = New<JumpGameDely>(parent, "skip");
        GameWorld.Wire(skip.gameObject, game, method);
        skip._delayTime = 0.3f;
        skip.gameObject.SetActive(false);
        return skip;
    }

    /// <summary>A four-frame sheet played once, raising its end event.</summary>
    public static WYUvPlay Uv(WYUvPlay uv, bool awake)
    {
        uv.lie = 4;
        uv.hang = 1;
        uv.isAwake = awake;
        uv.runModel = new WYUvModel { beginFrame = 0, endFrame = 3, speed = 0.05f, playType = WYUvPlay.PlayType.Once, isExpand = true, isEvent = true };
        return uv;
    }

    /// <summary>The level's transitions: the eye closing and opening (two frame sheets) and the white flash.</summary>
    public static ZCService Zc(Transform parent)
    {
        ZCService zc = Child(parent, "zc").AddComponent<ZCService>();
        WYUvPlay Sheet(string name)
        {
            WYUvPlay uv = Uv(Child(zc.transform, name).AddComponent<WYUvPlay>(), false);
            uv.rawImage = uv.gameObject.AddComponent<UITexture>();
            uv.gameObject.SetActive(false);
            return uv;
        }
        zc._playend = Sheet("playend");
        zc._playstart = Sheet("playstart");
        zc._baiguang = Child(zc.transform, "baiguang");
        zc.tweenAlpha = zc._baiguang.AddComponent<TweenAlpha>();
        zc._baiguang.SetActive(false);
        return zc;
    }
}
