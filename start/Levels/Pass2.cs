// Level 2's prefab wiring: the young lady's room and its pop-up views (each its own prefab, as the level
// service's *Pref fields hold them). Props: 205 drawer key (lady's close-up) opens the cabinet: 214 puppet
// for the desk doll; its two poses drop 203 (box key 2) and 210 (a zither string); 202 (box key 1) in the
// room, 204 (box key 3) on the desk; the three keys open the bed box: 201 hairpin for the lady, whose lock
// (3-1-4) gives 200, the letter; the zither's compartment (lock 2-3-3-3) hides it and frees the door; the
// concubine then comes in with 206, the bookcase key; the bookcase gives 207 and 208 (the sliding-tile
// pieces) and, solved, 209 (the other string); both strings mend the zither, played 1-3-4-6-8; the
// lady's dream card game gives 213, the ink, to write 211, the reply, for the pigeon at the window.
using UnityEngine;
using UnityEngine.Events;

public static partial class GameWorld
{
    /// <summary>
    /// Wires level 2's room and builds each pop-up view; every view ends by storing its GameObject
    /// into the level service's matching *Pref field by name through Kit.SetField, so a changed
    /// field name must be changed in its string as well.
    /// </summary>
    static partial void Wire2(PassTwoService pass)
    {
        // Makes n children named name0 to name(n-1) under parent and sets them out on a diagonal,
        // for example n = 3 gives (0,0), (10,5) and (20,10); they come back in index order.
        Transform[] Points(Transform parent, string name, int n)
        {
            var a = new Transform[n];
            // The assignment in parentheses stores the child's transform in a[i] and sets its
            // local position in the same statement.
            for (int i = 0; i < n; i++) (a[i] = Kit.Child(parent, name + i).transform).localPosition = new Vector3(10 * i, 5 * i, 0);
            return a;
        }
        // Gives n vectors stepping by (20,10): Vecs(3) is (0,0), (20,10), (40,20). The views below
        // use it so that each rotation and position array has the length its code indexes.
        Vector3[] Vecs(int n) { var a = new Vector3[n]; for (int i = 0; i < n; i++) a[i] = new Vector3(20 * i, 10 * i, 0); return a; }
        // a prop lying somewhere: the whole object goes when it is picked up
        PropButtonService Prop(PropButtonService prop, Transform parent, int id)
        {
            // With no existing prop, a new part named "prop" plus the id is made, for example
            // "prop202"; an existing prop is moved under parent instead, keeping its local
            // position because worldPositionStays is false.
            if (prop == null) prop = Kit.Part<PropButtonService>(parent, "prop" + id);
            else prop.transform.SetParent(parent, false);
            prop.propId = id;
            // The prop's own object is its mainObj, so picking it up removes the whole object.
            prop.mainObj = prop.gameObject;
            return prop;
        }
        // a lock of rolling wheels: each wheel a vertical scroll view that reports its index
        void Rollers(RollerLockService[] wheels, UnityAction<int> changed)
        {
            for (int i = 0; i < wheels.Length; i++)
            {
                // A copy of i for each pass: a lambda capturing the for variable itself would see
                // the value it has after the loop, not this wheel's index.
                int k = i;
                // Wheel i gets its place i and a callback that passes its own index on, so a turn
                // of the second wheel calls changed(1).
                Kit.Wheel(wheels[i], i, () => changed(k));
            }
        }
        TishiAnimation_Think Think(Transform parent, string name)
        {
            // The bubble is made as a part of parent and nested with its mainObj before it is
            // returned.
            TishiAnimation_Think think = Kit.Part<TishiAnimation_Think>(parent, name);
            Kit.Nest(think, think.mainObj);
            return think;
        }

        Transform root = pass.transform;
        PassTwoData data = pass.data;
        // The level's prop ids run from 200 to 214; 214, the puppet, is the highest id handed out
        // below.
        data.propIdBeginValue = 200;
        data.propIdEndValue = 214;
        // One flag for each box key, three entries to match the three key slots of the box view.
        data.isShowHzKeys = new bool[3];
        pass.juqingStr = "大小姐被关在房中，门外似乎有人……";
        // The playend child is attached before Kit.Eyes sets the eye animation up.
        pass.zCService._playend = Kit.Part<WYUvPlay>(pass.zCService.transform, "playend");
        Kit.Eyes(pass.zCService, 4, 1, 0.05f);

        // ---- the room ----
        pass.doorService = Kit.Part<ChuanghuService>(root, "door");
        Wire(pass.doorService.windowCloseObj, pass.doorService, "buttonClick_openWindow");
        // Each door click also calls the level's recordDoorState; the window below does the same
        // through recodeWindowState.
        pass.doorService.clickEvent.AddListener(pass.recordDoorState);
        Wire(pass.chuanghuService.windowCloseObj, pass.chuanghuService, "buttonClick_openWindow");
        Wire(pass.chuanghuService.windowOpenObj, pass.chuanghuService, "buttonClick_enterWindow");
        pass.chuanghuService.clickEvent.AddListener(pass.recodeWindowState);
        pass.chuanghuService.enterWindowEvent.AddListener(pass.buttonClick_enterWindowView);

        // the bed: two pillows that slide aside, the box at its foot
        Kit.Button(root, "bedBox", pass, "buttonClick_enterHeziView");
        // Both pillows are read as parts of the room, pillow0 and pillow1, in that order, which is
        // the order finishEvent_zhentou receives.
        pass.zhentouMoveAnimations = new[] { Kit.Part<ClickMoveAnimation>(root, "pillow0"), Kit.Part<ClickMoveAnimation>(root, "pillow1") };
        for (int i = 0; i < 2; i++)
        {
            ClickMoveAnimation pillow = pass.zhentouMoveAnimations[i];
            // Copied so that finishEvent_zhentou gets 0 or 1 for the pillow that finished, not the
            // final loop value.
            int k = i;
            // Each pillow's path runs from where it lies to 60 units to the left.
            pillow.path = new[] { Vector3.zero, new Vector3(-60, 0, 0) };
            pillow.isUseMoveAnimation = true;
            pillow.playStyle = ClickMoveAnimation.Style.PingPang;
            Wire(pillow.button.gameObject, pillow, "buttonClick_click");
            pillow.overEvent.AddListener(() => pass.finishEvent_zhentou(k));
        }

        // the cabinet, locked; the drawer key opens it
        DrawerModel cabinet = Kit.GetField<DrawerModel>(pass, "drawerModel");
        cabinet.overEvent.AddListener(pass.finishEvent_openDrawer);
        // The cabinet's use button takes prop 205 and has both a success and a failure handler; it
        // is moved under the closed drawer object so that it belongs to the locked state.
        Kit.Use(Kit.GetField<PropUseButtonService>(pass, "propUseCabinetKeyBtService").gameObject, pass.finishEvent_successUseDrawerKey, pass.finishEvent_failureUseDrawerKey, 205)
            .transform.SetParent(cabinet.drawer_CloseObj.transform, false);

        // the young lady, her postures 0-7, the two things her poses drop, her dream
        pass.girlStateObjs = Kit.Objects(root, "girlState", 8);
        pass.needShowPropObj = Kit.Objects(root, "dropped", 2);
        // Postures 0 to 5 open the lady's close-up; postures 6 and 7 call
        // buttonClick_clickBirgirl2 instead.
        for (int i = 0; i < 8; i++) Kit.Button(pass.girlStateObjs[i].transform, "girl", pass, i < 6 ? "buttonClick_enterGirlView" : "buttonClick_clickBirgirl2");
        pass.tishiAnimation_zyn = Think(root, "thinkZyn");
        pass.tishiThink_biggirlHx = Think(root, "thinkGirl");
        Wire(pass.tishiThink_biggirlHx.enterSixuObj, pass, "pressEvent_enterMengjing");

        // the concubine, the painting, the zither, the bookcase, the desk
        Wire(pass.zynObj, pass, "buttonClick_zyn");
        Wire(pass.guahuaChangeAnimation.button.gameObject, pass.guahuaChangeAnimation, "buttonClick_click");
        pass.guahuaChangeAnimation.playStyle = ClickChangeAnimation.Style.Loop;
        pass.guahuaChangeAnimation.overEvent.AddListener(pass.finishEvent_guahua);
        Kit.Button(root, "zither", pass, "buttonClick_enterQinFushiView");
        Kit.Button(root, "bookcaseUp", pass, "buttonClick_enterBookcase");
        Kit.Button(root, "bookcaseDown", pass, "buttonClick_enterBookcaseDown");
        Kit.Button(root, "desk", pass, "buttonClick_enterBigDesk");

        // The props lying in the room: 202 on the floor, 214 inside the opened cabinet, and 203
        // and 210 under the two objects that the lady's poses show.
        pass.propButtonServices = new[]
        {
            Prop(null, root, 202),
            Prop(null, cabinet.drawer_OpenObj.transform, 214),
            Prop(null, pass.needShowPropObj[0].transform, 203),
            Prop(null, pass.needShowPropObj[1].transform, 210),
        };

        // ---- the pop-up views ----
        PearlHaipinBoxService box = Kit.Window(Host.Prefab<PearlHaipinBoxService>(), nest: true, closed: true);
        // Slot i gets index i and takes key 202 + i, so slot 0 takes 202, slot 1 takes 203 and
        // slot 2 takes 204; null means no failure handler.
        for (int i = 0; i < 3; i++)
        {
            box.heiziKeyModels[i].index = i;
            Kit.Use(box.propUseBtService[i].gameObject, box.heiziKeyModels[i].finishEvent_successUseProp, null, 202 + i);
        }
        Wire(box.openHeziButtonObj, box, "buttonClick_openHezi");
        // The box's own prop service is reused for the hairpin 201 and moved into the state of the
        // opened box.
        Prop(box.propZcBtService, box.heziOpenStateObj.transform, 201);
        Kit.SetField(pass, "pearlHaipinBoxObjPref", box.gameObject);

        BigGirlViewService girl = Kit.Window(Host.Prefab<BigGirlViewService>(), nest: true, closed: true);
        Prop(girl.propDrawKey1BtService, girl.mainObj.transform, 205);
        // The hairpin 201 is used on the lady with both outcomes handled.
        Kit.Use(girl.propUseZcBtService.gameObject, girl.finishEvent_usePropZcSuccess, girl.finishEvent_usePropZcFailure, 201);
        Wire(girl.zhuchaiBtObj, girl, "buttonClick_enterZcJieView");
        Kit.Button(girl.mainObj.transform, "head", girl, "buttonClick_girlHead");
        Kit.SetField(pass, "biggirlViewObjPref", girl.gameObject);

        PearlHairpinGameService hairpin = Kit.Window(Host.Prefab<PearlHairpinGameService>(), nest: true, closed: true);
        // The lock's code; its three wheels report to changeValue with their own index.
        hairpin.endValues = new[] { 3, 1, 4 };
        Rollers(hairpin.rollerLockServices, hairpin.changeValue);
        // Picking up the letter 200 also runs pickUpQs.
        Prop(hairpin.propQsAndZcBtService, hairpin.qinshuMoveObj.transform, 200).overEvent.AddListener(hairpin.pickUpQs);
        Kit.SetField(pass, "pearlHairpinGameObjPref", hairpin.gameObject);

        QingshuViewService letter = Kit.Window(Host.Prefab<QingshuViewService>(), nest: true, closed: true);
        Wire(letter.qingshuZhezhaoBtObj.gameObject, letter, "buttonClick_closeShowQingshu");
        Kit.SetField(pass, "qingshuObjPref", letter.gameObject);

        BigZynViewService zyn = Kit.Window(Host.Prefab<BigZynViewService>(), nest: true, closed: true);
        Prop(zyn.propKeyBtService, zyn.mainObj.transform, 206);
        Wire(zyn.stateObj1, zyn, "buttonClick_zyn");
        Kit.SetField(pass, "bigZynViewObjPref", zyn.gameObject);

        QinFushiService zither = Kit.Window(Host.Prefab<QinFushiService>(), nest: true, closed: true);
        Wire(zither.enterTanqinBtObj, zither, "buttonClick_enterTanqin");
        Wire(zither.enterSuipianBtObj, zither, "buttonClick_enterAnge");
        Kit.Use(zither.propUseService.gameObject, zither.finishEvent_successUseQinxian, zither.finishEvent_failureUseQinxian, 209, 210);
        Kit.SetField(pass, "qinFushiObjPref", zither.gameObject);

        QinAngeService_Biggril compartment = Kit.Window(Host.Prefab<QinAngeService_Biggril>(), nest: true, closed: true);
        // The code has four digits, so four wheels are needed: the view's first three wheels are
        // kept and a fourth part, rollerLockServices3, is added, so that endValues and the wheel
        // array both have four entries.
        compartment.endValues = new[] { 2, 3, 3, 3 };
        RollerLockService[] wheels = compartment.rollerLockServices;
        compartment.rollerLockServices = new[] { wheels[0], wheels[1], wheels[2], Kit.Part<RollerLockService>(compartment.mainObj.transform, "rollerLockServices3") };
        Rollers(compartment.rollerLockServices, compartment.changeValue);
        // The hidden place takes the letter 200; its button is moved under hideQsAndZcObj, and
        // that object starts inactive, so the button is hidden with it.
        Kit.Use(compartment.propUseService_hideZcAndQs.gameObject, compartment.finishEvent_successUseHideXin, null, 200).transform.SetParent(compartment.hideQsAndZcObj.transform, false);
        compartment.hideQsAndZcObj.SetActive(false);
        Kit.SetField(pass, "qinLockObjPref", compartment.gameObject);

        TanQinService tanqin = Kit.Window(Host.Prefab<TanQinService>(), nest: true, closed: true);
        tanqin.ziStrs = new[] { "托", "劈", "挑", "抹", "踢", "勾", "摘", "打" };
        // Nine finger objects, one more than there are strings.
        tanqin.figerObjs = Kit.Objects(tanqin.mainObj.transform, "finger", 9);
        tanqin.tanButtons = new UIButton[8];
        for (int i = 0; i < 8; i++)
            tanqin.tanButtons[i] = Kit.SelfButton(tanqin.mainObj.transform, (i + 1).ToString(), tanqin, "buttonClick_tan").GetComponent<UIButton>();
        Wire(tanqin.jump.gameObject, tanqin, "Click_jump");
        Kit.SetField(pass, "tanqinObjPref", tanqin.gameObject);

        BookcaseService_passTwo bookcase = Kit.Window(Host.Prefab<BookcaseService_passTwo>(), nest: true, closed: true);
        // Drawer 1 goes into the upper part of the bookcase, drawers 0 and 2 into the lower part.
        bookcase.drawerModels[1].transform.SetParent(bookcase.upPartObj.transform, false);
        bookcase.drawerModels[0].transform.SetParent(bookcase.downPartObj.transform, false);
        bookcase.drawerModels[2].transform.SetParent(bookcase.downPartObj.transform, false);
        for (int i = 0; i < 3; i++)
        {
            int k = i;
            bookcase.drawerModels[i].overEvent.AddListener(() => bookcase.finishEvent_openDrawer(k));
        }
        // Of the three drawers, only drawer 1 gets an open button here; drawer 2 is opened through
        // the key below.
        Wire(bookcase.drawerModels[1].drawer_CloseObj, bookcase.drawerModels[1], "buttonClick_open");
        GameObject lockKey = Kit.GetField<GameObject>(bookcase, "lockKeyObj");
        lockKey.transform.SetParent(bookcase.downPartObj.transform, false);
        Wire(lockKey, bookcase, "buttonClick_lockKey");
        // The bookcase key 206 is used on the closed face of drawer 2.
        Kit.Use(bookcase.propUseKeyBtService.gameObject, bookcase.finishEvent_successUseKey, bookcase.finishEvent_failureUseKey, 206)
            .transform.SetParent(bookcase.drawerModels[2].drawer_CloseObj.transform, false);
        // The existing prop services are reused in order and placed in their drawers: drawer 1
        // holds 207, drawer 2 holds 208, drawer 0 holds 209.
        bookcase.propBtServices = new[]
        {
            Prop(bookcase.propBtServices[0], bookcase.drawerModels[1].drawer_OpenObj.transform, 207),
            Prop(bookcase.propBtServices[1], bookcase.drawerModels[2].drawer_OpenObj.transform, 208),
            Prop(bookcase.propBtServices[2], bookcase.drawerModels[0].drawer_OpenObj.transform, 209),
        };
        Kit.SetField(pass, "bookcaseObjPref", bookcase.gameObject);

        SuipianPuzzleServie tiles = Kit.Window(Host.Prefab<SuipianPuzzleServie>(), nest: true, closed: true);
        // Nine tiles, tile0 to tile8, each knowing its index; endValues 0 to 8 is the order the
        // puzzle checks for.
        tiles.suipianObj = new SuipianModel[9];
        for (int i = 0; i < 9; i++)
        {
            SuipianModel tile = tiles.suipianObj[i] = Kit.Part<SuipianModel>(tiles.showObj.transform, "tile" + i);
            tile.index = i;
            Wire(tile.button.gameObject, tile, "buttonCLick_suipian");
        }
        tiles.endValues = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
        tiles.closeShowId = new[] { 6, 7 };
        // The tile view takes both pieces, 207 and 208.
        Kit.Use(tiles.propUseService_suipian.gameObject, tiles.finishEvent_successUseSuipian, tiles.finishEvent_failureUseSuipian, 207, 208);
        Wire(tiles.jump.gameObject, tiles, "Click_jump");
        Kit.SetField(pass, "suipianPTObjPref", tiles.gameObject);

        BigDeskService_passTwo desk = Kit.Window(Host.Prefab<BigDeskService_passTwo>(), nest: true, closed: true);
        Prop(desk.propHzKey3VtService, desk.mainObj.transform, 204);
        // The puppet 214 is used at the desk; its button sits under usePropObj.
        Kit.Use(desk.usePropBtService.gameObject, desk.finishEvent_SuccessUseProp, null, 214).transform.SetParent(desk.usePropObj.transform, false);
        DollService doll = desk.dollService;
        doll.dollModel_LeftHand = Kit.Part<Doll_Hand_Model>(doll.transform, "leftHand");
        doll.dollModel_LeftLeg = Kit.Part<Doll_Leg_Model>(doll.transform, "leftLeg");
        Kit.Nest(doll, doll.mainObj);
        // Each target has five values, one for each limb in the order of the limbs array below:
        // head, right hand, left hand, right leg, left leg. Every value stays within that limb's
        // maxID, for example 0,2,2,1,1 against the maxIDs 2,2,2,1,1.
        doll.endValue_QinganStr = "0,2,2,1,1";
        doll.endValue_xiaoStr = "2,1,1,0,0";
        Wire(doll.dollQuedingBtObj, doll, "buttonClick_sure");
        Wire(doll.jump.gameObject, doll, "Click_jump");
        DollModel[] limbs = { doll.dollModel_Head, doll.dollModel_RightHand, doll.dollModel_LeftHand, doll.dollModel_RightLeg, doll.dollModel_LeftLeg };
        string[] limbNames = { "dollHead", "dollRHand", "dollLHand", "dollRLeg", "dollLLeg" };
        for (int i = 0; i < 5; i++)
        {
            DollModel limb = limbs[i];
            limb.index = i;
            // The head and the hands have poses 0 to 2 and the legs 0 to 1, matching the 3 and 2
            // rotations each gets below.
            limb.maxID = i < 3 ? 2 : 1;
            limb.changeStyle = DollModel.ChangeStyle.Loop;
            limb.nameStr = limbNames[i];
            // the tap area of the limb, apart from the others
            PolygonCollider2D area = limb.polygonCollider2D[0];
            area.gameObject.name = limbNames[i];
            // Places the tap areas apart: x = 3i - 6 gives -6 for the head and 6 for the left leg.
            area.transform.localPosition = new Vector3(3 * i - 6, -3, 0);
            // Only the first collider is kept; the others' objects are destroyed at once, and the
            // array is replaced so that it holds none of them.
            for (int j = 1; j < limb.polygonCollider2D.Length; j++) Object.DestroyImmediate(limb.polygonCollider2D[j].gameObject);
            limb.polygonCollider2D = new[] { area };
        }
        doll.dollModel_Head.headRotations = Vecs(3);
        // Upper and lower arm share one array instance, and so do upper and lower leg in the two
        // lines after.
        doll.dollModel_RightHand.dabiRotations = doll.dollModel_RightHand.xiaobiRotations = Vecs(3);
        doll.dollModel_LeftHand.dabiRotations = doll.dollModel_LeftHand.xiaobiRotations = Vecs(3);
        doll.dollModel_RightLeg.datuiRotations = doll.dollModel_RightLeg.xiaotuiRotations = Vecs(2);
        doll.dollModel_LeftLeg.datuiRotations = doll.dollModel_LeftLeg.xiaotuiRotations = Vecs(2);
        HuixinService reply = desk.huixinService;
        Kit.Nest(reply, reply.mainObj);
        // The ink 213 is used on the reply; the written reply 211 then lies on page 2 of the
        // letter pages.
        reply.propMoUseBtService = Kit.Use(Kit.Part<PropUseButtonService>(reply.mainObj.transform, "useInk").gameObject, reply.finishEvent_successUseMo, null, 213);
        reply.propHxBtService = Prop(null, reply.xinziObjs[2].transform, 211);
        Wire(reply.biBtObj, reply, "buttonClick_pen");
        foreach (GameObject page in reply.xinziObjs) Wire(page, reply, "buttonClick_xin");
        // Nine points for the hand and the brush.
        reply.handAndBiTransforms = Points(reply.mainObj.transform, "handAndBi", 9);
        Kit.SetField(pass, "bigDeskPref", desk.gameObject);

        BiggirlKpGameService cards = Kit.Window(Host.Prefab<BiggirlKpGameService>(), nest: true, closed: true);
        foreach (AnimalPaiModel card in cards.animalPaiModels)
        {
            // Each card is nested with its mainObj and its button wired to buttonClick_kapai.
            Kit.Nest(card, card.mainObj);
            Wire(card.button.gameObject, card, "buttonClick_kapai");
        }
        Kit.Button(cards.mainObj.transform, "table", cards, "buttonClick_clickDesk");
        cards.showPaiObjs = Kit.Objects(cards.mainObj.transform, "showPai", 6);
        cards.showPaiSprites = new UISprite[6];
        // Six places to show cards, each given a sprite.
        for (int i = 0; i < 6; i++) cards.showPaiSprites[i] = cards.showPaiObjs[i].AddComponent<UISprite>();
        // Arrays of 3 and 2 entries, which the card game indexes for its deals.
        cards.rotationPai3 = Vecs(3); cards.rotationPai2 = Vecs(2);
        cards.posPai3 = Vecs(3); cards.posPai2 = Vecs(2);
        cards.posGirlHand3 = Vecs(2); cards.posGirlHand2 = Vecs(2); cards.posGirlHand1 = Vecs(2);
        cards.mokuaiPos = Vecs(2); cards.endShowPaiPos = Vecs(6);
        // Picking up the ink 213 also calls overEvent_pickUpMokuai.
        Prop(cards.propMokBtService, cards.mokuaiObj.transform, 213).overEvent.AddListener(cards.overEvent_pickUpMokuai);
        Kit.SetField(pass, "kapaiGameObjPref", cards.gameObject);

        BigGirlWindowService window = Kit.Window(Host.Prefab<BigGirlWindowService>(), nest: true, closed: true);
        // The reply 211 is given to the pigeon; the use button sits under birdObj.
        Kit.Use(window.propUseHxBtService.gameObject, window.finishEvent_successUseHx, window.finishEvent_failureUseHx, 211).transform.SetParent(window.birdObj.transform, false);
        // The sitting bird and the bird in flight both play 4 by 1 sheets at 0.05.
        Kit.Sheet(window.wyUvPlay_bird, 4, 1, 0.05f);
        window.wyUvPlay_flybird = Kit.Part<WYUvPlay>(window.mainObj.transform, "flybird");
        Kit.Sheet(window.wyUvPlay_flybird, 4, 1, 0.05f);
        Kit.SetField(pass, "windowObjPref", window.gameObject);
    }
}
