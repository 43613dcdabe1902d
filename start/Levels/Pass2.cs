// Level 2's prefab wiring: the young lady's room and its pop-up views (each its own prefab, as the level
// service's *Pref fields hold them). Props: 205 drawer key (lady's close-up) opens the cabinet: 214 puppet
// for the desk doll; its two poses drop 203 (box key 2) and 210 (a zither string); 202 (box key 1) in the
// room, 204 (box key 3) on the desk; the three keys open the bed box: 201 hairpin for the lady, whose lock
// (3-1-4) gives 200, the letter; the zither's compartment (lock 2-3-3-3) hides it and frees the door; the
// concubine then comes in with 206, the bookcase key; the bookcase gives 207 and 208 (the sliding-tile
// pieces) and, solved, 209 (the other string); both strings mend the zither, played 1-3-4-6-8; the
// lady's dream card game gives 213, the ink, to write 211, the reply, for the pigeon at the window.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

public static partial class GameWorld
{
    static partial void Wire2(PassTwoService pass)
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Any).GetValue(o); }
        void Set(object o, string field, object v) { o.GetType().GetField(field, Any).SetValue(o, v); }
        GameObject Child(Transform parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }
        GameObject Button(Transform parent, string name, MonoBehaviour target, string method)
        {
            GameObject go = Child(parent, name);
            Wire(go, target, method);
            return go;
        }
        T Part<T>(Transform parent, string name) where T : Component
        {
            T c = Child(parent, name).AddComponent<T>();
            Host.Fill(c);
            return c;
        }
        GameObject[] Objs(Transform parent, string name, int n)
        {
            var a = new GameObject[n];
            for (int i = 0; i < n; i++) a[i] = Child(parent, name + i);
            return a;
        }
        Transform[] Points(Transform parent, string name, int n)
        {
            var a = new Transform[n];
            for (int i = 0; i < n; i++) (a[i] = Child(parent, name + i).transform).localPosition = new Vector3(10 * i, 5 * i, 0);
            return a;
        }
        Vector3[] Vecs(int n) { var a = new Vector3[n]; for (int i = 0; i < n; i++) a[i] = new Vector3(20 * i, 10 * i, 0); return a; }
        // a prop lying somewhere: the whole object goes when it is picked up
        PropButtonService Prop(PropButtonService prop, Transform parent, int id)
        {
            if (prop == null) prop = Part<PropButtonService>(parent, "prop" + id);
            else prop.transform.SetParent(parent, false);
            prop.propId = id;
            prop.mainObj = prop.gameObject;
            return prop;
        }
        // a place an item is used on: it takes the taps itself and goes once all its uses are done
        PropUseButtonService Use(PropUseButtonService use, UnityAction success, UnityAction failure, params int[] ids)
        {
            use.needPropList = new List<int>(ids);
            use.mainObj = use.gameObject;
            if (success != null) use.successEvent.AddListener(success);
            if (failure != null) use.failureEvent.AddListener(failure);
            return use;
        }
        // a frame-sheet animation: one row of four frames, played once, then its end event
        void Uv(WYUvPlay uv)
        {
            uv.lie = 4; uv.hang = 1; uv.isAwake = false;
            uv.runModel = new WYUvModel { endFrame = 3, speed = 0.05f, isExpand = true, isEvent = true };
        }
        // everything of an object but its main part goes under the main part, as its scene holds it
        void Nest(Component c, GameObject main)
        {
            var children = new List<Transform>();
            for (int i = 0; i < c.transform.childCount; i++) children.Add(c.transform.GetChild(i));
            foreach (Transform t in children)
                if (t.gameObject != main && (!(c is ViewWindowService w) || t.gameObject != w.returnObj)) t.SetParent(main.transform, false);
        }
        // a pop-up view: its own fade events, its close button, shut until opened
        T Window<T>() where T : ViewWindowService
        {
            T w = Host.Prefab<T>();
            w.overEvent_close = Part<OverEventService>(w.transform, "overEvent_close");
            w.overEvent_open.overEvent.AddListener(w.ChangeView_open);
            w.overEvent_close.overEvent.AddListener(w.ChangeView_close);
            Wire(w.returnObj, w, "ButtonClick_Close");
            Nest(w, w.mainObj);
            w.mainObj.SetActive(false);
            w.returnObj.SetActive(false);
            return w;
        }
        // a lock of rolling wheels: each wheel a vertical scroll view that reports its index
        void Rollers(RollerLockService[] wheels, UnityAction<int> changed)
        {
            for (int i = 0; i < wheels.Length; i++)
            {
                RollerLockService wheel = wheels[i];
                int k = i;
                wheel.index = i;
                wheel.suo_scrollView = wheel.scrollViewPanel_suo.gameObject.AddComponent<UIScrollView>();
                wheel.suo_scrollView.movement = UIScrollView.Movement.Vertical;
                wheel.overEvent.AddListener(() => changed(k));
            }
        }
        TishiAnimation_Think Think(Transform parent, string name)
        {
            TishiAnimation_Think think = Part<TishiAnimation_Think>(parent, name);
            Nest(think, think.mainObj);
            return think;
        }

        Transform root = pass.transform;
        PassTwoData data = pass.data;
        data.propIdBeginValue = 200;
        data.propIdEndValue = 214;
        data.isShowHzKeys = new bool[3];
        pass.juqingStr = "大小姐被关在房中，门外似乎有人……";
        pass.zCService._playend = Part<WYUvPlay>(pass.zCService.transform, "playend");
        Uv(pass.zCService._playend);
        Uv(pass.zCService._playstart);

        // ---- the room ----
        pass.doorService = Part<ChuanghuService>(root, "door");
        Wire(pass.doorService.windowCloseObj, pass.doorService, "buttonClick_openWindow");
        pass.doorService.clickEvent.AddListener(pass.recordDoorState);
        Wire(pass.chuanghuService.windowCloseObj, pass.chuanghuService, "buttonClick_openWindow");
        Wire(pass.chuanghuService.windowOpenObj, pass.chuanghuService, "buttonClick_enterWindow");
        pass.chuanghuService.clickEvent.AddListener(pass.recodeWindowState);
        pass.chuanghuService.enterWindowEvent.AddListener(pass.buttonClick_enterWindowView);

        // the bed: two pillows that slide aside, the box at its foot
        Button(root, "bedBox", pass, "buttonClick_enterHeziView");
        pass.zhentouMoveAnimations = new[] { Part<ClickMoveAnimation>(root, "pillow0"), Part<ClickMoveAnimation>(root, "pillow1") };
        for (int i = 0; i < 2; i++)
        {
            ClickMoveAnimation pillow = pass.zhentouMoveAnimations[i];
            int k = i;
            pillow.path = new[] { Vector3.zero, new Vector3(-60, 0, 0) };
            pillow.isUseMoveAnimation = true;
            pillow.playStyle = ClickMoveAnimation.Style.PingPang;
            Wire(pillow.button.gameObject, pillow, "buttonClick_click");
            pillow.overEvent.AddListener(() => pass.finishEvent_zhentou(k));
        }

        // the cabinet, locked; the drawer key opens it
        DrawerModel cabinet = Get<DrawerModel>(pass, "drawerModel");
        cabinet.overEvent.AddListener(pass.finishEvent_openDrawer);
        Use(Get<PropUseButtonService>(pass, "propUseCabinetKeyBtService"), pass.finishEvent_successUseDrawerKey, pass.finishEvent_failureUseDrawerKey, 205)
            .transform.SetParent(cabinet.drawer_CloseObj.transform, false);

        // the young lady, her postures 0-7, the two things her poses drop, her dream
        pass.girlStateObjs = Objs(root, "girlState", 8);
        pass.needShowPropObj = Objs(root, "dropped", 2);
        for (int i = 0; i < 8; i++) Button(pass.girlStateObjs[i].transform, "girl", pass, i < 6 ? "buttonClick_enterGirlView" : "buttonClick_clickBirgirl2");
        pass.tishiAnimation_zyn = Think(root, "thinkZyn");
        pass.tishiThink_biggirlHx = Think(root, "thinkGirl");
        Wire(pass.tishiThink_biggirlHx.enterSixuObj, pass, "pressEvent_enterMengjing");

        // the concubine, the painting, the zither, the bookcase, the desk
        Wire(pass.zynObj, pass, "buttonClick_zyn");
        Wire(pass.guahuaChangeAnimation.button.gameObject, pass.guahuaChangeAnimation, "buttonClick_click");
        pass.guahuaChangeAnimation.playStyle = ClickChangeAnimation.Style.Loop;
        pass.guahuaChangeAnimation.overEvent.AddListener(pass.finishEvent_guahua);
        Button(root, "zither", pass, "buttonClick_enterQinFushiView");
        Button(root, "bookcaseUp", pass, "buttonClick_enterBookcase");
        Button(root, "bookcaseDown", pass, "buttonClick_enterBookcaseDown");
        Button(root, "desk", pass, "buttonClick_enterBigDesk");

        pass.propButtonServices = new[]
        {
            Prop(null, root, 202),
            Prop(null, cabinet.drawer_OpenObj.transform, 214),
            Prop(null, pass.needShowPropObj[0].transform, 203),
            Prop(null, pass.needShowPropObj[1].transform, 210),
        };

        // ---- the pop-up views ----
        PearlHaipinBoxService box = Window<PearlHaipinBoxService>();
        for (int i = 0; i < 3; i++)
        {
            box.heiziKeyModels[i].index = i;
            Use(box.propUseBtService[i], box.heiziKeyModels[i].finishEvent_successUseProp, null, 202 + i);
        }
        Wire(box.openHeziButtonObj, box, "buttonClick_openHezi");
        Prop(box.propZcBtService, box.heziOpenStateObj.transform, 201);
        Set(pass, "pearlHaipinBoxObjPref", box.gameObject);

        BigGirlViewService girl = Window<BigGirlViewService>();
        Prop(girl.propDrawKey1BtService, girl.mainObj.transform, 205);
        Use(girl.propUseZcBtService, girl.finishEvent_usePropZcSuccess, girl.finishEvent_usePropZcFailure, 201);
        Wire(girl.zhuchaiBtObj, girl, "buttonClick_enterZcJieView");
        Button(girl.mainObj.transform, "head", girl, "buttonClick_girlHead");
        Set(pass, "biggirlViewObjPref", girl.gameObject);

        PearlHairpinGameService hairpin = Window<PearlHairpinGameService>();
        hairpin.endValues = new[] { 3, 1, 4 };
        Rollers(hairpin.rollerLockServices, hairpin.changeValue);
        Prop(hairpin.propQsAndZcBtService, hairpin.qinshuMoveObj.transform, 200).overEvent.AddListener(hairpin.pickUpQs);
        Set(pass, "pearlHairpinGameObjPref", hairpin.gameObject);

        QingshuViewService letter = Window<QingshuViewService>();
        Wire(letter.qingshuZhezhaoBtObj.gameObject, letter, "buttonClick_closeShowQingshu");
        Set(pass, "qingshuObjPref", letter.gameObject);

        BigZynViewService zyn = Window<BigZynViewService>();
        Prop(zyn.propKeyBtService, zyn.mainObj.transform, 206);
        Wire(zyn.stateObj1, zyn, "buttonClick_zyn");
        Set(pass, "bigZynViewObjPref", zyn.gameObject);

        QinFushiService zither = Window<QinFushiService>();
        Wire(zither.enterTanqinBtObj, zither, "buttonClick_enterTanqin");
        Wire(zither.enterSuipianBtObj, zither, "buttonClick_enterAnge");
        Use(zither.propUseService, zither.finishEvent_successUseQinxian, zither.finishEvent_failureUseQinxian, 209, 210);
        Set(pass, "qinFushiObjPref", zither.gameObject);

        QinAngeService_Biggril compartment = Window<QinAngeService_Biggril>();
        compartment.endValues = new[] { 2, 3, 3, 3 };
        RollerLockService[] wheels = compartment.rollerLockServices;
        compartment.rollerLockServices = new[] { wheels[0], wheels[1], wheels[2], Part<RollerLockService>(compartment.mainObj.transform, "rollerLockServices3") };
        Rollers(compartment.rollerLockServices, compartment.changeValue);
        Use(compartment.propUseService_hideZcAndQs, compartment.finishEvent_successUseHideXin, null, 200).transform.SetParent(compartment.hideQsAndZcObj.transform, false);
        compartment.hideQsAndZcObj.SetActive(false);
        Set(pass, "qinLockObjPref", compartment.gameObject);

        TanQinService tanqin = Window<TanQinService>();
        tanqin.endValueStr = "13468";
        tanqin.ziStrs = new[] { "托", "劈", "挑", "抹", "踢", "勾", "摘", "打" };
        tanqin.figerObjs = Objs(tanqin.mainObj.transform, "finger", 9);
        tanqin.tanButtons = new UIButton[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject str = Child(tanqin.mainObj.transform, (i + 1).ToString());
            var tap = new EventDelegate(tanqin, "buttonClick_tan");
            tap.parameters[0].obj = str;
            tanqin.tanButtons[i] = str.AddComponent<UIButton>();
            EventDelegate.Add(tanqin.tanButtons[i].onClick, tap);
        }
        Set(pass, "tanqinObjPref", tanqin.gameObject);

        BookcaseService_passTwo bookcase = Window<BookcaseService_passTwo>();
        bookcase.drawerModels[1].transform.SetParent(bookcase.upPartObj.transform, false);
        bookcase.drawerModels[0].transform.SetParent(bookcase.downPartObj.transform, false);
        bookcase.drawerModels[2].transform.SetParent(bookcase.downPartObj.transform, false);
        for (int i = 0; i < 3; i++)
        {
            int k = i;
            bookcase.drawerModels[i].overEvent.AddListener(() => bookcase.finishEvent_openDrawer(k));
        }
        Wire(bookcase.drawerModels[1].drawer_CloseObj, bookcase.drawerModels[1], "buttonClick_open");
        GameObject lockKey = Get<GameObject>(bookcase, "lockKeyObj");
        lockKey.transform.SetParent(bookcase.downPartObj.transform, false);
        Wire(lockKey, bookcase, "buttonClick_lockKey");
        Use(bookcase.propUseKeyBtService, bookcase.finishEvent_successUseKey, bookcase.finishEvent_failureUseKey, 206)
            .transform.SetParent(bookcase.drawerModels[2].drawer_CloseObj.transform, false);
        bookcase.propBtServices = new[]
        {
            Prop(bookcase.propBtServices[0], bookcase.drawerModels[1].drawer_OpenObj.transform, 207),
            Prop(bookcase.propBtServices[1], bookcase.drawerModels[2].drawer_OpenObj.transform, 208),
            Prop(bookcase.propBtServices[2], bookcase.drawerModels[0].drawer_OpenObj.transform, 209),
        };
        Set(pass, "bookcaseObjPref", bookcase.gameObject);

        SuipianPuzzleServie tiles = Window<SuipianPuzzleServie>();
        tiles.suipianObj = new SuipianModel[9];
        for (int i = 0; i < 9; i++)
        {
            SuipianModel tile = tiles.suipianObj[i] = Part<SuipianModel>(tiles.showObj.transform, "tile" + i);
            tile.index = i;
            Wire(tile.button.gameObject, tile, "buttonCLick_suipian");
        }
        tiles.endValues = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
        tiles.closeShowId = new[] { 6, 7 };
        Use(tiles.propUseService_suipian, tiles.finishEvent_successUseSuipian, tiles.finishEvent_failureUseSuipian, 207, 208);
        Set(pass, "suipianPTObjPref", tiles.gameObject);

        BigDeskService_passTwo desk = Window<BigDeskService_passTwo>();
        Prop(desk.propHzKey3VtService, desk.mainObj.transform, 204);
        Use(desk.usePropBtService, desk.finishEvent_SuccessUseProp, null, 214).transform.SetParent(desk.usePropObj.transform, false);
        DollService doll = desk.dollService;
        doll.dollModel_LeftHand = Part<Doll_Hand_Model>(doll.transform, "leftHand");
        doll.dollModel_LeftLeg = Part<Doll_Leg_Model>(doll.transform, "leftLeg");
        Nest(doll, doll.mainObj);
        doll.endValue_QinganStr = "0,2,2,1,1";
        doll.endValue_xiaoStr = "2,1,1,0,0";
        Wire(doll.dollQuedingBtObj, doll, "buttonClick_sure");
        DollModel[] limbs = { doll.dollModel_Head, doll.dollModel_RightHand, doll.dollModel_LeftHand, doll.dollModel_RightLeg, doll.dollModel_LeftLeg };
        string[] limbNames = { "dollHead", "dollRHand", "dollLHand", "dollRLeg", "dollLLeg" };
        for (int i = 0; i < 5; i++)
        {
            DollModel limb = limbs[i];
            limb.index = i;
            limb.maxID = i < 3 ? 2 : 1;
            limb.changeStyle = DollModel.ChangeStyle.Loop;
            limb.nameStr = limbNames[i];
            // the tap area of the limb, apart from the others
            PolygonCollider2D area = limb.polygonCollider2D[0];
            area.gameObject.name = limbNames[i];
            area.transform.localPosition = new Vector3(3 * i - 6, -3, 0);
            for (int j = 1; j < limb.polygonCollider2D.Length; j++) Object.DestroyImmediate(limb.polygonCollider2D[j].gameObject);
            limb.polygonCollider2D = new[] { area };
        }
        doll.dollModel_Head.headRotations = Vecs(3);
        doll.dollModel_RightHand.dabiRotations = doll.dollModel_RightHand.xiaobiRotations = Vecs(3);
        doll.dollModel_LeftHand.dabiRotations = doll.dollModel_LeftHand.xiaobiRotations = Vecs(3);
        doll.dollModel_RightLeg.datuiRotations = doll.dollModel_RightLeg.xiaotuiRotations = Vecs(2);
        doll.dollModel_LeftLeg.datuiRotations = doll.dollModel_LeftLeg.xiaotuiRotations = Vecs(2);
        HuixinService reply = desk.huixinService;
        Nest(reply, reply.mainObj);
        reply.propMoUseBtService = Use(Part<PropUseButtonService>(reply.mainObj.transform, "useInk"), reply.finishEvent_successUseMo, null, 213);
        reply.propHxBtService = Prop(null, reply.xinziObjs[2].transform, 211);
        Wire(reply.biBtObj, reply, "buttonClick_pen");
        foreach (GameObject page in reply.xinziObjs) Wire(page, reply, "buttonClick_xin");
        reply.handAndBiTransforms = Points(reply.mainObj.transform, "handAndBi", 9);
        Set(pass, "bigDeskPref", desk.gameObject);

        BiggirlKpGameService cards = Window<BiggirlKpGameService>();
        foreach (AnimalPaiModel card in cards.animalPaiModels)
        {
            Nest(card, card.mainObj);
            Wire(card.button.gameObject, card, "buttonClick_kapai");
        }
        Button(cards.mainObj.transform, "table", cards, "buttonClick_clickDesk");
        cards.showPaiObjs = Objs(cards.mainObj.transform, "showPai", 6);
        cards.showPaiSprites = new UISprite[6];
        for (int i = 0; i < 6; i++) cards.showPaiSprites[i] = cards.showPaiObjs[i].AddComponent<UISprite>();
        cards.rotationPai3 = Vecs(3); cards.rotationPai2 = Vecs(2);
        cards.posPai3 = Vecs(3); cards.posPai2 = Vecs(2);
        cards.posGirlHand3 = Vecs(2); cards.posGirlHand2 = Vecs(2); cards.posGirlHand1 = Vecs(2);
        cards.mokuaiPos = Vecs(2); cards.endShowPaiPos = Vecs(6);
        Prop(cards.propMokBtService, cards.mokuaiObj.transform, 213).overEvent.AddListener(cards.overEvent_pickUpMokuai);
        Set(pass, "kapaiGameObjPref", cards.gameObject);

        BigGirlWindowService window = Window<BigGirlWindowService>();
        Use(window.propUseHxBtService, window.finishEvent_successUseHx, window.finishEvent_failureUseHx, 211).transform.SetParent(window.birdObj.transform, false);
        Uv(window.wyUvPlay_bird);
        window.wyUvPlay_flybird = Part<WYUvPlay>(window.mainObj.transform, "flybird");
        Uv(window.wyUvPlay_flybird);
        Set(pass, "windowObjPref", window.gameObject);
    }
}
