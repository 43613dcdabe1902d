// Level 4's prefab wiring (Pass4Service): the study with the bookshelf, the antique shelf, the
// cupboard box, three curtains, the writing desk, the lady and the family (the Pass2_* services DSY,
// JFR, LLY, EXJ and their talk).
// Props 400-405: key 400 (in the lane behind the antiques), lotus leaf 401 (the lady's close-up),
// ink block 402 (the cupboard box), letter knife 404 (the family register in the box), dead paper 405
// (the lady's picture, once the three curtains are up).
// The chain: antiques -> key -> box -> ink and knife; curtains -> the lady's picture -> lotus and paper;
// the desk: torn paper, water, ink, the pen writes, the knife opens the letter; reading it brings DSY's
// thought -> the rotating lock; then the talk; the paper to LLY -> DSY's second thought -> the mandarin
// ducks in order -> the last word moves to the eldest daughter and ends the level. The books in order
// slide a book out of the shelf.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameWorld
{
    static partial void Wire4(Pass4Service pass)
    {
        Transform root = pass.transform;
        Pass4Data data = pass.data;
        data.propIdBeginValue = 400;
        data.propIdEndValue = 405;
        pass.juqingStr = "书房里静悄悄的，墙上挂着三幅帘子。";
        Kit.Drop(pass._zc);
        pass._zc = Kit.NewEyes(root);
        pass.clickEvent_changeView = Kit.Part<OverEventService>(root, "clickEvent_changeView");
        Kit.Drop(pass.mainScrollView);
        pass.mainScrollView = pass.mainPanel.gameObject.AddComponent<UIScrollView>(); // the panel scrolls the room
        pass.propButtonServices = new PropButtonService[0];
        Kit.SetField(pass, "gameOverPos", new Vector3(-1200, 0, 0));

        pass.exchangeBookPositionPref = Books4().gameObject;
        pass.lanePref = Lane4().gameObject;
        pass.writeDeskPref = Desk4().gameObject;
        pass.cupBoardPref = Box4().gameObject;
        pass.theLadyPref = Lady4().gameObject;
        pass.milordThinkPref = Mandarins4().gameObject;
        pass.familyTreePref = Kit.Window(Host.Prefab<ShowFamilyTreePanel>(), closed: true).gameObject;
        pass.imperialEdictPanelPref = Kit.Window(Host.Prefab<ShowImperialEdictPanel>(), closed: true).gameObject;

        // the bookshelf: five groups of three books, the family tree and the edict; the book that slides out
        BookShelfService shelf = pass.bookShelfService;
        Kit.Drop(shelf.bookGroupForShows);
        shelf.bookGroupForShows = new BookGroupForShow[5];
        for (int g = 0; g < 5; g++)
        {
            BookGroupForShow show = Kit.Part<BookGroupForShow>(shelf.transform, "books" + g);
            show.groupIndex = g;
            show.bookObjs = Kit.Objects(show.transform, "book", 3);
            Wire(show.gameObject, show, "ClickBookGroup");
            shelf.bookGroupForShows[g] = show;
        }
        Kit.Button(shelf.transform, "familyTree", shelf, "ButtonClick_FamilyTree");
        Kit.Button(shelf.transform, "edict", shelf, "ButtonClick_ImperialEdict");
        Pass4BookAni book = Kit.Part<Pass4BookAni>(shelf.transform, "guiziBook");
        book._endX = 120;
        Wire(book.gameObject, book, "Btn_Enter_GuiziBook");
        pass._bookAni = book;
        Kit.Window(pass.pass4GuiziBookService, closed: true);

        // the antique shelf: three antiques and four compartments (sizes in the colliders); solved, the lane opens
        AntiqueShelfService antiques = pass.antiqueShelfService;
        Vector2[] slots = { new Vector2(1.5f, 1.5f), new Vector2(2.5f, 1.5f), new Vector2(1.5f, 2.5f), new Vector2(3, 3) };
        Kit.Drop(antiques.antiques);
        Kit.Drop(antiques.antiqueShelfItems);
        antiques.antiqueShelfItems = new AntiqueShelfItem[4];
        for (int i = 0; i < 4; i++)
        {
            AntiqueShelfItem item = Kit.Part<AntiqueShelfItem>(antiques.transform, "gezi" + i);
            item.transform.localPosition = new Vector3(200 * i, 0, 0);
            item.gameObject.AddComponent<BoxCollider>().size = new Vector3(slots[i].x, slots[i].y, 1);
            Wire(item.gameObject, item, "ClickItem");
            antiques.antiqueShelfItems[i] = item;
        }
        Vector2[] sizes = { new Vector2(1, 1), new Vector2(2, 1), new Vector2(1, 2) };
        int[] starts = { 1, 3, 0 };
        antiques.antiques = new Antique[3];
        for (int i = 0; i < 3; i++)
        {
            Antique a = Kit.Part<Antique>(antiques.transform, "antique" + i);
            a.width = sizes[i].x;
            a.high = sizes[i].y;
            a.correctItem = antiques.antiqueShelfItems[i];
            a.initItem = a.locationItem = antiques.antiqueShelfItems[starts[i]];
            Wire(a.gameObject, a, "ClickAntique");
            antiques.antiques[i] = a;
        }
        Wire(antiques.laneObj, antiques, "ClickLane");

        // the cupboard, the writing desk, the curtains
        Kit.Button(root, "cupboard", Kit.Part<CupBoardService>(root, "cupBoard"), "ClickCupBoard");
        Wire(pass.writeDeskService.gameObject, pass.writeDeskService, "ClickWriteDesk");
        GameControl_Pass4Lianzi curtains = Kit.Part<GameControl_Pass4Lianzi>(root, "curtains");
        Kit.Drop(curtains._list_Chuanglian);
        curtains._list_Chuanglian = new List<ChuangLianService>();
        for (int i = 0; i < 3; i++)
        {
            ChuangLianService c = Kit.Part<ChuangLianService>(curtains.transform, "curtain" + i);
            c._LianziId = i;
            c._startPos = new Vector3(300 * i, 200, 0);
            c._moveOffice = 400;
            c._startYforPicture = 400;
            c._endYforPicture = 100;
            Wire(c.gameObject, c, "Btn_DoubleClick");
            curtains._list_Chuanglian.Add(c);
        }
        pass._gamecontrol_lianzi = curtains;

        // the family and their talk: a picture, DSY's thought (the rotating lock), three lines, DSY's thought
        // after the paper (the mandarin ducks), the last word
        Wire(pass._Pass2_dsyService.gameObject, pass._Pass2_dsyService, "Btn_ClickDSY");
        Wire(pass._Pass2_jfrService.gameObject, pass._Pass2_jfrService, "Btn_EnterLFR");
        Wire(pass._Pass2_llyService.gameObject, pass._Pass2_llyService, "Btn_ClickLLY");
        Pass2ChatService chat = pass._Pass2_chatService;
        chat.data = data;
        TishiAnimation_Think picture = Kit.Part<TishiAnimation_Think>(chat.transform, "picture");
        TishiAnimation_Think think1 = Kit.Part<TishiAnimation_Think>(chat.transform, "think1");
        TishiAnimation_Think think2 = Kit.Part<TishiAnimation_Think>(chat.transform, "think2");
        TishiAnimation_Think talk = Kit.Part<TishiAnimation_Think>(chat.transform, "talk");
        Wire(think1.mainObj, think1, "buttonClick_press");
        think1.pressEvent.AddListener(pass.Btn_EnterJM2);
        Wire(think2.mainObj, think2, "buttonClick_press");
        think2.pressEvent.AddListener(pass.Btn_EnterJM3);
        Wire(talk.mainObj, talk, "Click_duihua");
        talk.nextEvent.AddListener(chat.PlayChat);
        chat._chat1 = new List<ChatModule_pass11_1>
        {
            new ChatModule_pass11_1 { _Think = picture, _spriitename = "think_letter" },
            new ChatModule_pass11_1 { _Think = think1 },
            new ChatModule_pass11_1 { _Think = talk, _chatcontent = "信上写的，是真的吗？" },
            new ChatModule_pass11_1 { _Think = talk, _chatcontent = "老爷留下的东西，一直在她手里。" },
            new ChatModule_pass11_1 { _Think = talk, _chatcontent = "去问问她吧。" },
            new ChatModule_pass11_1 { _Think = think2 },
            new ChatModule_pass11_1 { _Think = talk, _chatcontent = "原来如此……去看看大小姐吧。" },
        };

        // the rotating lock behind DSY's thought: four rings, a tap on ring k turns rings 0..k back one step
        Think2Service think = pass._Think2Service;
        Kit.Window(think, closed: true);
        Kit.Button(think.mainObj.transform, "enter", think, "Btn_EnterMinigame");
        think._minigame.transform.SetParent(think.mainObj.transform, false);
        Kit.Drop(think.gameControl);
        GameControl_Think2Service rings = Kit.Part<GameControl_Think2Service>(think._minigame.transform, "rings");
        think.gameControl = rings;
        rings.data = data;
        rings._curString = new List<int> { 1, 2, 3, 1 };
        Kit.Drop(rings._list_Clicks);
        rings._list_Clicks = new List<Pass4Think2Click>();
        for (int i = 0; i < 4; i++)
        {
            Pass4Think2Click ring = Kit.Part<Pass4Think2Click>(rings.transform, "ring" + i);
            Kit.Child(ring.transform, "button").AddComponent<UIButton>().transform.SetAsFirstSibling();
            ring.Id = i;
            ring.gameControl = rings;
            ring._list_moveing = new List<GameObject>();
            for (int k = 0; k < 4; k++) ring._list_moveing.Add(Kit.Child(rings.transform, "place" + i + k, new Vector3(i, k, 0)));
            rings._list_Clicks.Add(ring);
        }
        think._jump = Kit.Skip(think._minigame.transform, think, "JumpGame");

        // the family register in the box
        Pass4ZupuService register = pass._ZupuService;
        Kit.Window(register, closed: true);
        register._prop = Kit.Prop(register.mainObj.transform, 404);
    }

    // the book order: five groups, each "1", "2", "3" to put in order by swapping two books at a time
    static ExchangeBookPositionPanel Books4()
    {
        ExchangeBookPositionPanel p = Kit.Window(Host.Prefab<ExchangeBookPositionPanel>(), closed: true);
        string[] inits = { "231", "312", "132", "213", "321" };
        Kit.Drop(p.bookGroups);
        Kit.Drop(p.outlineSprites);
        p.bookGroups = new BookGroup[5];
        p._Jumps = new ItemsAni[5];
        for (int g = 0; g < 5; g++)
        {
            BookGroup group = Kit.Part<BookGroup>(Kit.Child(p.mainObj.transform, "shelf" + g).transform, "group");
            group.initOrder = inits[g];
            group.correctOrder = "123";
            Kit.Drop(group.bookModels);
            group.bookModels = new BookModel[3];
            for (int b = 0; b < 3; b++)
            {
                BookModel model = Kit.Part<BookModel>(group.transform, "book" + (b + 1));
                model.gameObject.AddComponent<UIButton>();
                model.transform.localPosition = new Vector3(60 * b, 0, 0);
                model.number = (b + 1).ToString();
                model.curIndex = b;
                group.bookModels[b] = model;
            }
            p._Jumps[g] = Kit.Skip(p.mainObj.transform, group, "JumpGame");
            p.bookGroups[g] = group;
        }
        p.outlineSprites = new UISprite[4];
        for (int i = 0; i < 4; i++) p.outlineSprites[i] = Kit.Part<UISprite>(p.mainObj.transform, "outline" + i);
        return p;
    }

    // the lane behind the antiques: a cover over the key
    static LanePanel Lane4()
    {
        LanePanel p = Kit.Window(Host.Prefab<LanePanel>(), closed: true);
        Wire(p.coverObj, p, "ClickCover");
        p.propButtonService_key = Kit.Prop(p.mainObj.transform, 400);
        return p;
    }

    // the cupboard box: the key opens it (its turn ends in DelockFinish); the ink block and the register inside
    static SmallBoxService Box4()
    {
        SmallBoxService p = Kit.Window(Host.Prefab<SmallBoxService>(), closed: true);
        p._keyani.gameObject.AddComponent<CupBoardKey>();
        p._keyani.AddClip("delock", Lv34.Clip(0.5f, "DelockFinish"));
        PropUseButtonService keyhole = Lv34.Use(p._close.transform, "keyhole", 400);
        keyhole.successEvent.AddListener(p.Btn_UseItem_400_end);
        keyhole.failureEvent.AddListener(p.Btn_UseItem_400_fail);
        Kit.Drop(p.propUseButtonServices);
        Kit.Drop(p.propButtonServices);
        p.propUseButtonServices = new[] { keyhole };
        p.propButtonServices = new[] { Kit.Prop(p._open.transform, 402) };
        Kit.Button(p._open.transform, "register", p, "ShowZupu");
        return p;
    }

    // the lady's close-up: the lotus leaf, the curtain, and the picture that drops with the dead paper
    static TheLadyPanel Lady4()
    {
        TheLadyPanel p = Kit.Window(Host.Prefab<TheLadyPanel>(), closed: true);
        Kit.Prop(p._hehua.transform, 401);
        p.propButtonService_deadPaper = Kit.Prop(p._hua.transform, 405);
        p.propButtonService_deadPaper.overEvent.AddListener(p.GetTheYishu);
        return p;
    }

    // the mandarin ducks, tapped in the order 3-1-4-2
    static MilordThinkPanel Mandarins4()
    {
        MilordThinkPanel p = Kit.Window(Host.Prefab<MilordThinkPanel>(), closed: true);
        Kit.Drop(p.alreadyCorrectOrderModels);
        p.alreadyCorrectOrderModels = new List<MandarinModel>();
        p.correctOrder = "3142";
        for (int i = 1; i <= 4; i++)
        {
            MandarinModel duck = Kit.Part<MandarinModel>(p.mainObj.transform, "duck" + i);
            duck.gameObject.AddComponent<UIButton>();
            duck.number = i.ToString();
        }
        p._jump = Kit.Skip(p.mainObj.transform, p, "JumpGame");
        return p;
    }

    // the writing desk: the torn paper (three pieces to drag into their slots), the inkstone, the pen and the letter
    static WriteDeskPanel Desk4()
    {
        WriteDeskPanel p = Kit.Window(Host.Prefab<WriteDeskPanel>(), closed: true);
        Transform view = p.mainObj.transform;
        p.lotusAnim.gameObject.AddComponent<LotusLeafToAddWater>();
        p.lotusAnim.AddClip("addWater", Lv34.Clip(1, "AddWaterFinish"));
        p.inkBlockAnim.gameObject.AddComponent<InkBlock>();
        p.inkBlockAnim.AddClip("addInkBlock", Lv34.Clip(1, "AddInkBlockFinish"));
        p.handAnim.gameObject.AddComponent<WriteHand>();
        AnimationClip write = Lv34.Clip(2, "PutDownBrush");
        write.AddEvent(new AnimationEvent { functionName = "WriteLabel", time = 0.5f });
        p.handAnim.AddClip("write", write);
        Kit.Button(view, "inkSlab", p, "ClickInkSlab");
        Wire(p._pen_new, p, "Btn_UsePen");

        LetterService letter = p.letterService;
        letter._list_State = new List<GameObject> { Kit.Child(letter.transform, "sealed"), Kit.Child(letter.transform, "opened") };
        Kit.Button(letter._list_State[1].transform, "read", letter, "OpenLetter");
        Wire(letter._lettercontent, letter, "CloseLetter");
        letter._daoStartPosY = 300;
        letter.propUse = Lv34.Use(letter._list_State[0].transform, "seal", 404);
        letter.propUse.successEvent.AddListener(letter.Btn_UseItem_406_End);
        letter.propUse.failureEvent.AddListener(letter.Btn_UseItem_406_Fial);
        LetterAni letterAni = Kit.Part<LetterAni>(view, "letterAni");
        letterAni._lettercontent = letter._lettercontent;
        letterAni._endX = -360;
        p._letterani = letterAni;

        GameControl_Pass4BreakPapers paper = Kit.Part<GameControl_Pass4BreakPapers>(view, "breakPapers");
        paper._startPos.transform.position = new Vector3(-4, -2, 0);
        paper._SuipianParent = paper.gameObject;
        Kit.Drop(paper._list_jiance);
        Kit.Drop(paper._list_suipian);
        Kit.Drop(paper._list_cur);
        paper._list_jiance = new List<BreakPapersJiance>();
        paper._list_suipian = new List<BreakPapersDrag>();
        for (int i = 0; i < 3; i++)
        {
            BreakPapersJiance slot = Kit.Part<BreakPapersJiance>(paper._JianceParent.transform, "slot" + i);
            slot.transform.position = new Vector3(1 + 2 * i, 1, 0);
            slot.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            slot._curId = i;
            slot.gameControl_Pass4BreakPapers = paper;
            paper._list_jiance.Add(slot);

            BreakPapersDrag piece = Kit.Part<BreakPapersDrag>(paper.transform, "piece" + i);
            piece.SpId = i;
            piece.gameControl_Pass4BreakPapers = paper;
            piece._xMax = 8;
            piece._x_Min = -8;
            piece._y_Max = 4.5f;
            piece._y_Min = -4.5f;
            piece.gameObject.AddComponent<BoxCollider>();
            paper._list_suipian.Add(piece);
        }
        // the probe that follows the dragged piece and tells the slot under it
        paper._aa.name = "jianceobj";
        paper._aa.transform.position = new Vector3(-6, -4, 0);
        paper._aa.AddComponent<BoxCollider>().isTrigger = true;
        paper._aa.AddComponent<Rigidbody>().isKinematic = true;
        paper._list_cur = new List<BreakPapersDrag>(paper._list_suipian);
        p._gamecontrol_pass4BreakPaper = paper;
        p._Jump = Kit.Skip(view, paper, "JumpGame");
        return p;
    }
}

static partial class Lv34
{
    /// <summary>A clip of the given length whose end calls the named script method on the animated object.</summary>
    public static AnimationClip Clip(float length, string endEvent)
    {
        AnimationClip clip = new AnimationClip { name = endEvent, length = length };
        clip.AddEvent(new AnimationEvent { functionName = endEvent, time = length });
        return clip;
    }
}
