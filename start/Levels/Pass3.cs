// Level 3's prefab wiring (PassThreeService): the mother's room with four wardrobes, a code box, two
// windows, the shrine table with the copybook, the painting of four characters and the bed.
// Props 300-313: chess pieces 300 (in the box), 309 (under the bed, knocked out with the broom),
// 310 (given after the bed chat), 311 (in the room); note 301 (the solved copybook), broom 302,
// apple 303 and cake 313 (the table), matchbox 304 (in the box), characters 305-308 (the painting).
// Wardrobe 0 holds the six-queens board, 1 the dials and ball, 2 the sliding lock, 3 the abacus; each
// solved one frees one character of the painting (308 - i), the four make the copybook, the copybook
// gives the note, the note and the matchbox on the candle stand burn the letter and end the level.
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
        Kit.Drop(pass._zc);
        pass._zc = Kit.NewEyes(root);
        pass.clickEvent_changeView = Kit.Part<OverEventService>(root, "clickEvent_changeView");
        Kit.Drop(pass.mainScrollView);
        pass.mainScrollView = pass.mainPanel.gameObject.AddComponent<UIScrollView>(); // the panel scrolls the room
        Kit.SetField(pass, "gameOverPos", new Vector3(-600, 0, 0));

        // the pop-up mini-games, each its own prefab
        Kit.SetField(pass, "tmqObjPref", Tmq3().gameObject);
        Kit.SetField(pass, "tmqTishiObjPref", Kit.Window(Host.Prefab<TmqTishiShowService>(), closed: true).gameObject);
        Kit.SetField(pass, "findHoleObjPref", FindHole3().gameObject);
        Kit.SetField(pass, "moveLockObjPref", MoveLock3().gameObject);
        Kit.SetField(pass, "abacusObjPref", Abacus3().gameObject);
        Kit.SetField(pass, "bigBoxObjPref", Box3().gameObject);
        Kit.SetField(pass, "sztObjPref", Szt3().gameObject);
        Kit.SetField(pass, "zitiePref", Zitie3().gameObject);
        Kit.SetField(pass, "guahuaObjPref", Guahua3().gameObject);
        Kit.SetField(pass, "bigBedPref", BigBed3().gameObject);
        Kit.SetField(pass, "sixuPref", Sixu3().gameObject);
        Kit.SetField(pass, "windowPref", Kit.Window(Host.Prefab<BigWindowService_Jfr>(), closed: true).gameObject);

        // the wardrobes: the puzzle on the door, the door, and the open wardrobe's door
        Kit.Drop(pass.yiguiModels);
        pass.yiguiModels = new YiGuiModel_Pass3[4];
        for (int i = 0; i < 4; i++)
        {
            YiGuiModel_Pass3 yg = Kit.Part<YiGuiModel_Pass3>(root, "yigui" + i);
            yg.index = i;
            Wire(yg.enterJiemiTCBt.gameObject, yg, "buttonClick_enterjiemiTC");
            Kit.Button(yg.transform, "door", yg, "buttonClick_open");
            Kit.Button(yg.openObj.transform, "close", yg, "buttonClick_close");
            pass.yiguiModels[i] = yg;
        }
        Kit.Button(root, "tmqTishi", pass, "buttonClick_a1Tishi");

        // the box, the windows, the shrine table, the painting
        Wire(pass.xzCloseObj, pass, "buttonClick_enterBigXz");
        Wire(pass.xzOpenObj, pass, "buttonClick_enterBigXz");
        Kit.Drop(pass.chuanghuServices);
        pass.chuanghuServices = new ChuanghuService[2];
        for (int i = 0; i < 2; i++)
        {
            ChuanghuService w = Kit.Part<ChuanghuService>(root, "window" + i);
            w.index = i;
            Wire(w.windowCloseObj, w, "buttonClick_openWindow");
            Kit.Button(w.windowOpenObj.transform, "close", w, "buttonClick_closeWindow");
            Kit.Button(w.windowOpenObj.transform, "look", w, "buttonClick_enterWindow");
            int k = i;
            w.clickEvent.AddListener(() => PassThreeService.instance.recordWindowState(k));
            w.enterWindowEvent.AddListener(pass.enterWindow);
            pass.chuanghuServices[i] = w;
        }
        Kit.Button(root, "szt", pass, "buttonClick_enterSzt");
        Kit.Button(root, "guahua", pass, "buttonClick_enterGuahua");
        pass.zikengDiObjs = Kit.Objects(root, "zikengDi", 4);
        pass.zihua_Shou_Objs = Kit.Objects(root, "zihuaShou", 4);
        pass.zihua_Kai_Objs = Kit.Objects(root, "zihuaKai", 4);

        // the table with the apple and the cake
        pass3zhuiziService table = pass._zhuoziservice;
        Kit.Drop(table.propButtons);
        Kit.Drop(pass.propButtonServices);
        table.propButtons = new[] { Kit.Prop(table.transform, 303), Kit.Prop(table.transform, 313) };
        Kit.Button(table.transform, "apple", table, "Btn_ClickApple");
        Kit.Button(table.transform, "cabing", table, "Btn_ClickCaBing");
        pass.propButtonServices = new[] { Kit.Prop(root, 302), Kit.Prop(root, 311) };

        // the bed: the broom under it knocks a piece out; the candle stand takes the matchbox
        Kit.Button(root, "bed", pass, "buttonClick_enterBigBed");
        Kit.Button(root, "exj", pass, "buttonClick_Exj");
        pass.propUseSzBtService = Lv34.Use(root, "underBed", 302);
        pass.propUseSzBtService.successEvent.AddListener(pass.finishEvent_successUseSaozhou);
        pass._QiziProp = Kit.Prop(pass.qiziObj1.transform, 309);
        Kit.Child(Kit.Child(pass.saozhouObj.transform, "broom").transform, "sprite").AddComponent<UISprite>();
        Kit.SetField(pass, "qiziLPoss", new[] { new Vector3(-60, -120, 0), new Vector3(40, -170, 0) });
        Kit.SetField(pass, "saozhouPoss", new[] { new Vector3(-300, -150, 0), new Vector3(-80, -150, 0) });
        BedZhutaiService stand = pass.bedZhutaiService;
        stand.propHzzUseBtService = Lv34.Use(stand.transform, "zhutai", 304);
        stand.propHzzUseBtService.successEvent.AddListener(stand.finishEvent_successUseHzz);
        stand.propYsUseBtService = Lv34.Use(stand.transform, "fire");
        stand.propYsUseBtService.failureEvent.AddListener(stand.finishEvent_failureUseYishu);
        stand.propYsUseBtService.successEvent.AddListener(stand.finishEvent_successUseYishu);
        Kit.Sheet(stand.shaoYishu_UvPlay, 4, 1, 0.05f, awake: true).runModel.allEndHander.AddListener(stand.finishEvent_uvPlayEndShao);
        stand.shaoYishu_UvPlay.gameObject.SetActive(false);
    }

    // the six-queens board: 36 cells, six pieces (two set at random), the pieces taken from the inventory
    static TiaoMaqiGameService Tmq3()
    {
        TiaoMaqiGameService t = Kit.Window(Host.Prefab<TiaoMaqiGameService>(), closed: true);
        Transform board = t.mainObj.transform;
        Kit.Drop(t.maqiGeziModels);
        Kit.Drop(t.maqiModels);
        t.maqiGeziModels = new MaqiGeziModel[36];
        for (int i = 0; i < 36; i++)
        {
            MaqiGeziModel cell = Kit.Part<MaqiGeziModel>(board, "gezi" + i);
            Wire(cell.button.gameObject, cell, "ButtonClick_press");
            t.maqiGeziModels[i] = cell;
        }
        t.maqiModels = new MaqiModel[6];
        for (int i = 0; i < 6; i++)
        {
            MaqiModel piece = Kit.Part<MaqiModel>(board, "qizi" + i);
            piece.index = i;
            Wire(piece.button.gameObject, piece, "ButtonClick_clcik");
            t.maqiModels[i] = piece;
        }
        t.propQzUseBtService = Lv34.Use(t.transform, "qiziUse", 300, 309, 310, 311);
        t.propQzUseBtService.successEvent.AddListener(t.finishEvent_successUseQizi);
        t.propQzUseBtService.failureEvent.AddListener(t.finishEvent_failureUseQizi);
        Kit.SetField(t, "endValues", new[] { 1, 9, 17, 18, 26, 34 });
        t._btn_Jumpgame = Kit.Skip(board, t, "Btn_JumpGame");
        return t;
    }

    // two dials of six steps each; at step 0 both, the ball rolls along three points
    static FindHoleGameService FindHole3()
    {
        FindHoleGameService f = Kit.Window(Host.Prefab<FindHoleGameService>(), closed: true);
        Transform view = f.mainObj.transform;
        Kit.Drop(Kit.GetField<Transform[]>(f, "rotationTransforms"));
        Kit.Drop(Kit.GetField<Transform[]>(f, "pathTransforms"));
        Kit.Drop(Kit.GetField<UIButton[]>(f, "zhuanpanBtns"));
        UIButton[] dials = new UIButton[2];
        Transform[] wheels = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            wheels[i] = Kit.Child(view, "wheel" + i).transform;
            dials[i] = Kit.SelfButton(wheels[i], i.ToString(), f, "buttonClick_zhuan").GetComponent<UIButton>();
        }
        Kit.SetField(f, "rotationTransforms", wheels);
        Kit.SetField(f, "zhuanpanBtns", dials);
        Kit.SetField(f, "pathTransforms", new[]
        {
            Kit.Child(view, "path0").transform, Kit.Child(view, "path1", new Vector3(300, 0, 0)).transform,
            Kit.Child(view, "path2", new Vector3(300, -200, 0)).transform,
        });
        f._btn_jumpgame = Kit.Skip(view, f, "Btn_JumpGame");
        return f;
    }

    // four locks to slide into their slots (touch drags; world units: the locks lie 1.5 apart)
    static MoveLockGameService MoveLock3()
    {
        MoveLockGameService m = Kit.Window(Host.Prefab<MoveLockGameService>(), closed: true);
        Kit.Drop(Kit.GetField<MoveLockModel[]>(m, "moveLockModels"));
        MoveLockModel[] locks = new MoveLockModel[4];
        for (int i = 0; i < 4; i++)
        {
            MoveLockModel l = Kit.Part<MoveLockModel>(m.mainObj.transform, "lock" + i);
            l.transform.localPosition = new Vector3(0, 1.5f * i - 2.25f, 0);
            l.index = i;
            l.nameStr = l.moveObj.name = "suo" + i;
            Kit.Drop(l.polygonCollider2D);
            l.polygonCollider2D = l.moveObj.AddComponent<PolygonCollider2D>();
            l.maxDis = 0.3f;
            l.endLPos = new Vector3(1 + 0.5f * i, 0, 0);
            l.leftLimLPos = new Vector3(-5, -0.2f, 0);
            l.rightLimLPos = new Vector3(5, 0.2f, 0);
            Kit.SetField(l, "initMinPosX", -4f);
            Kit.SetField(l, "initMaxPosX", -2f);
            locks[i] = l;
        }
        Kit.SetField(m, "moveLockModels", locks);
        m._btn_jumpgame = Kit.Skip(m.mainObj.transform, m, "Btn_JumpGame");
        return m;
    }

    // three rods: the upper beads count 5 each (4 states), the lower ones 1 each (10 states)
    static AbacusGameService Abacus3()
    {
        AbacusGameService a = Kit.Window(Host.Prefab<AbacusGameService>(), closed: true);
        a.configValue_up = new[] { 0, 5, 10, 5 };
        a.configValue_down = new[] { 0, 1, 2, 3, 4, 5, 4, 3, 2, 1 };
        a.endValues = new[] { 6, 2, 8 };
        Kit.Drop(a.suanZhouModels);
        a.suanZhouModels = new SuanZhouModel[3];
        for (int i = 0; i < 3; i++)
        {
            SuanZhouModel rod = Kit.Part<SuanZhouModel>(a.mainObj.transform, "zhou" + i);
            rod.index = i;
            rod.upSuanzhuObjs = Kit.Objects(rod.transform, "up", 2);
            rod.downSuanzhuObj = Kit.Objects(rod.transform, "down", 5);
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
        a._btn_jumpgame = Kit.Skip(a.mainObj.transform, a, "Btn_JumpGame");
        return a;
    }

    // the code box: four leaf buttons "0".."3", either of two codes opens it; the matchbox and a piece inside
    static BigXiangziService Box3()
    {
        BigXiangziService b = Kit.Window(Host.Prefab<BigXiangziService>(), closed: true);
        Kit.Drop(Kit.GetField<UIButton[]>(b, "yeziBtns"));
        UIButton[] leaves = new UIButton[4];
        for (int i = 0; i < 4; i++)
            leaves[i] = Kit.SelfButton(b.closeObj.transform, i.ToString(), b, "buttonClick_yezi").GetComponent<UIButton>();
        Kit.SetField(b, "yeziBtns", leaves);
        Kit.SetField(b, "endValueStrs", new[] { "3102", "2013" });
        Kit.Button(b.closeObj.transform, "lid", b, "buttonClick_open");
        Kit.Button(b.openObj.transform, "lid", b, "buttonClick_close");
        b.propHzzBtService = Kit.Prop(b.openObj.transform, 304);
        b.propQzBtService = Kit.Prop(b.openObj.transform, 300);
        b._btn_JumpGame = Kit.Skip(b.mainObj.transform, b, "Btn_JumpGame");
        return b;
    }

    // the shrine table: two drawers and the copybook
    static SztService Szt3()
    {
        SztService s = Kit.Window(Host.Prefab<SztService>(), closed: true);
        Kit.Drop(s.drawerModels);
        s.drawerModels = new DrawerModel[2];
        for (int i = 0; i < 2; i++)
        {
            DrawerModel d = Kit.Drawer(s.mainObj.transform, i);
            int k = i;
            d.overEvent.AddListener(() => PassThreeService.instance.getSztService().finishEvent_openDrawer(k));
            s.drawerModels[i] = d;
        }
        Kit.Button(s.mainObj.transform, "zitie", s, "buttonClick_enterZitieView");
        return s;
    }

    // the copybook: the four characters go into its groove, then each is dragged to its place (world
    // units; the fragments lie 1.2 apart); the note comes out when all four are in place
    static ZitieService Zitie3()
    {
        ZitieService z = Kit.Window(Host.Prefab<ZitieService>(), closed: true);
        z.useProp_Zi = Lv34.Use(z.mainObj.transform, "groove", 305, 306, 307, 308);
        z.useProp_Zi.successEvent.AddListener(z.finishEvent_successUseZi);
        z.useProp_Zi.failureEvent.AddListener(z.finishEvent_failureUseZi);
        z.propZitiaoBtService = Kit.Prop(z.showPropZitiaoObj.transform, 301);
        z.propZitiaoBtService.overEvent.AddListener(z.finishEvent_pickupZitiao);
        z.edgePosTransforms = new[] { Kit.Child(z.transform, "edge0", new Vector3(-5, -0.1f, 0)).transform, Kit.Child(z.transform, "edge1", new Vector3(-2, 0.1f, 0)).transform };
        Kit.Drop(z.zitieModels);
        z.zitieModels = new ZitieModel[4];
        for (int i = 0; i < 4; i++)
        {
            ZitieModel piece = Kit.Part<ZitieModel>(z.ziModelObj.transform, "zitie" + i);
            piece.transform.localPosition = new Vector3(0, 1.2f * i - 1.8f, 0);
            piece.index = i;
            piece.nameStr = piece.moveObj.name = "zipiece" + i;
            Kit.Drop(piece.polygonCollider2D);
            piece.polygonCollider2D = piece.moveObj.AddComponent<PolygonCollider2D>();
            piece.maxDis = 0.3f;
            piece.endLPos = new Vector3(3, 0, 0);
            piece.leftLimLPos = new Vector2(-6, -0.5f);
            piece.rightLimLPos = new Vector2(6, 0.5f);
            z.zitieModels[i] = piece;
        }
        z._jump = Kit.Skip(z.mainObj.transform, z, "JumpGame");
        return z;
    }

    // the painting: character i (prop 308 - i) shows once wardrobe 3 - i is solved and is uncovered by wardrobe i
    static GuahuaGameService Guahua3()
    {
        GuahuaGameService g = Kit.Window(Host.Prefab<GuahuaGameService>(), closed: true);
        Kit.Drop(g.guahuaModels);
        g.guahuaModels = new GuahuaModel[4];
        for (int i = 0; i < 4; i++)
        {
            GuahuaModel m = Kit.Part<GuahuaModel>(g.mainObj.transform, "zi" + i);
            m.index = i;
            m.propId = 308 - i;
            m.propButtonService = Kit.Prop(m.transform, m.propId);
            m.propButtonService.overEvent.AddListener(m.checkPickUpProp);
            g.guahuaModels[i] = m;
        }
        return g;
    }

    // the bed close-up: the mother (apple 303, note 301) and the brother (cake 313), their talk, the piece 310
    static BigBedGameService BigBed3()
    {
        BigBedGameService bb = Kit.Window(Host.Prefab<BigBedGameService>(), closed: true);
        Transform view = bb.mainObj.transform;
        Kit.Button(view, "dsy", bb, "Btn_ClickDSY");
        Kit.Button(view, "lfr", bb, "Btn_ClickLFR");
        bb.propKeyBtService = Kit.Prop(bb.showKeyObj.transform, 310);
        bb.applePos = new[] { new Vector3(100, -50, 0), new Vector3(20, 30, 0) };
        bb.zitiaoPos = new[] { new Vector3(200, -200, 0), new Vector3(30, 20, 0) };
        bb._Chabing = Kit.Part<UseItemAni>(view, "chabing");
        bb._chatservice = Kit.Part<Pass3ChatService>(view, "chat");
        TishiAnimation_Think lfr = Kit.Part<TishiAnimation_Think>(view, "thinkLfr");
        TishiAnimation_Think dsy = Kit.Part<TishiAnimation_Think>(view, "thinkDsy");
        TishiAnimation_Think talk = Kit.Part<TishiAnimation_Think>(view, "talk");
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
        SixuPintuGameService s = Kit.Window(Host.Prefab<SixuPintuGameService>(), closed: true);
        Transform view = s.mainObj.transform;
        Kit.Drop(s.secondSplitTpModels);
        Kit.Drop(s.thirdSplitTpModels);
        Kit.Drop(s._lables);
        s.gameObj = Kit.Objects(view, "game", 2);
        s.qipanObjs = new[] { Kit.Child(s.gameObj[0].transform, "qipan").gameObject, Kit.Child(s.gameObj[1].transform, "qipan").gameObject };
        s.secondSplitTpModels = Tiles3(s.qipanObjs[0].transform, 16);
        s.thirdSplitTpModels = Tiles3(s.qipanObjs[1].transform, 25);
        s._Btns = new ItemsAni[] { Kit.Skip(view, s, "Btn_JumpGame1"), Kit.Skip(view, s, "Btn_JumpGame2") };
        s._lables = new[] { Kit.Part<pass3thinlGameLableAni>(view, "lable0"), Kit.Part<pass3thinlGameLableAni>(view, "lable1") };
        s._overBtns = new System.Collections.Generic.List<GameObject>
        {
            Kit.Button(view, "next0", s, "buttonCLick_gotoNextHua"), Kit.Button(view, "next1", s, "buttonCLick_gotoNextHua"),
        };
        return s;
    }

    static SplitTpModel[] Tiles3(Transform board, int n)
    {
        SplitTpModel[] tiles = new SplitTpModel[n];
        for (int i = 0; i < n; i++)
        {
            SplitTpModel tile = Kit.Part<SplitTpModel>(board, "tile" + i);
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
    /// <summary>A place an item is used on; the click on its own object uses the chosen item.</summary>
    public static PropUseButtonService Use(Transform parent, string name, params int[] ids)
    {
        PropUseButtonService use = GameWorld.Kit.Part<PropUseButtonService>(parent, name);
        use.needPropList.AddRange(ids);
        return use;
    }
}
