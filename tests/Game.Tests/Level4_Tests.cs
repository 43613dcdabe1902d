using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 4 (Pass4Service) — the curtains, the torn paper, the antiques, the book order, the
// rotating lock, the mandarin ducks, the writing desk, the small box, the lady and the family.
[Collection("engine")]
public class Level4_Tests
{
    // each shelf group put in the order 1-2-3 by tapping two books to swap them
    static void SortBooks(Pass4Service pass, int group)
    {
        Tap(pass.bookShelfService.bookGroupForShows[group]);
        BookGroup books = pass.GetExchangePositionPanel().bookGroups[group];
        for (int i = 0; i < 3; i++)
        {
            BookModel wrong = books.bookModels[i], right = books.bookModels.First(b => b.number == (i + 1).ToString());
            if (wrong == right) continue;
            Tap(wrong);
            Tap(right);
        }
        Tap(pass.GetExchangePositionPanel().returnObj);
    }

    static void Place(AntiqueShelfService shelf, int antique, int compartment)
    {
        Tap(shelf.antiques[antique]);
        Tap(shelf.antiqueShelfItems[compartment]);
    }

    // a drag of a torn piece onto a slot: the probe that follows it finds the slot under it before the drop
    static void DragPiece(BreakPapersDrag piece, Component slot)
    {
        Input.SetMouse(Camera.main.WorldToScreenPoint(slot.transform.position));
        void Send(string message, object arg = null) { piece.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver); }
        Send("OnPress", true);
        Send("OnDragStart");
        Send("OnDrag", Vector2.one);
        Host.Step(2);
        Send("OnDragEnd");
        Send("OnPress", false);
        Host.Run(1);
    }

    static void TurnRing(GameControl_Think2Service rings, int ring, int taps)
    {
        for (; taps > 0; taps--) Tap(rings._list_Clicks[ring].transform.GetChild(0).gameObject, 0.4f);
    }

    static void Ducks(MilordThinkPanel panel, string order)
    {
        foreach (char n in order) Tap(panel.mainObj.transform.Find("duck" + n).gameObject, 0.3f);
    }

    [Fact]
    public void Level4_PlaysFromTheOpeningToTheEldestDaughter_ThenLevel5()
    {
        Pass4Service pass = EnterPastStory<Pass4Service>(4);
        Pass4Data data = pass.data;

        // the books in order: a book slides out of the shelf and opens
        for (int g = 0; g < 5; g++) SortBooks(pass, g);
        Assert.True(Host.RunUntil(() => data.isOrderFinished_allBook && pass._bookAni.transform.localPosition.x == 120, 5), "books");
        Tap(pass._bookAni);
        Assert.True(pass.pass4GuiziBookService.mainObj.activeSelf);
        Tap(pass.pass4GuiziBookService.returnObj);

        // the antiques each in its compartment open the lane; its cover hides the key
        AntiqueShelfService shelf = pass.antiqueShelfService;
        foreach (int i in new[] { 2, 0, 1 }) Place(shelf, i, i);
        Assert.True(data.isPutAntiqueFinsh && shelf.laneObj.activeSelf);
        Tap(shelf.laneObj);
        LanePanel lane = pass.GetLanePanel();
        Tap(lane.coverObj);
        Pick(lane.propButtonService_key);
        Tap(lane.returnObj);

        // the cupboard box: the key turns, the box opens on the ink block and the family register with the knife
        Tap(pass.gameObject, "cupboard");
        SmallBoxService box = pass.GetSmallBoxService();
        Use(400, box._close.transform.Find("keyhole").gameObject);
        Assert.True(box._open.activeSelf);
        Pick(box.propButtonServices[0]);
        Tap(box._open, "register");
        Pick(pass._ZupuService._prop);
        Tap(pass._ZupuService.returnObj);
        Tap(box.returnObj);

        // the three curtains, each tapped twice; with all up the pictures drop; the lady's picture holds the paper
        foreach (ChuangLianService curtain in ((GameControl_Pass4Lianzi)pass._gamecontrol_lianzi)._list_Chuanglian) { Tap(curtain); Tap(curtain); }
        Host.Run(2);
        Tap(pass._Pass2_jfrService);
        TheLadyPanel lady = pass.GetTheLadyPanel();
        Assert.True(lady._hua.activeSelf);
        Pick(lady._hehua.GetComponentInChildren<PropButtonService>());
        Pick(lady.propButtonService_deadPaper);
        Tap(lady.returnObj);
        Assert.Equal(new[] { 401, 402, 404, 405 }, Held());
        NoErrors();

        // the writing desk: the torn picture, water and ink in the inkstone, the pen writes; the knife opens the letter
        Tap(pass.writeDeskService);
        WriteDeskPanel desk = pass.GetWriteDeskPanel();
        GameControl_Pass4BreakPapers paper = (GameControl_Pass4BreakPapers)desk._gamecontrol_pass4BreakPaper;
        for (int i = 0; i < 3; i++) DragPiece(paper._list_suipian[i], paper._list_jiance[i]);
        Assert.True(Host.RunUntil(() => data._is_pintuGameOver, 3), "torn picture");
        Use(401, desk.mainObj.transform.Find("inkSlab").gameObject);
        Use(402, desk.mainObj.transform.Find("inkSlab").gameObject);
        Tap(desk._pen_new, 3);
        Assert.True(data.isWritten && desk.Brush_putdownObj.activeSelf);
        LetterService letter = desk.letterService;
        Use(404, letter.propUse.gameObject);
        Tap(letter._list_State[1], "read");
        Assert.True(data._is_lookTheLetter && letter._lettercontent.activeSelf);
        Tap(letter._lettercontent);
        Tap(desk.returnObj);
        Assert.Equal(1, data._chatstate);
        NoErrors();

        // DSY's thought opens the rotating lock: ring 3 once, ring 2 twice, rings 1 and 0 three times
        Pass2ChatService chat = pass._Pass2_chatService;
        Tap(chat._chat1[1]._Think.mainObj);
        Think2Service lockView = pass._Think2Service;
        Tap(lockView.mainObj, "enter");
        int[] taps = { 3, 3, 2, 1 };
        for (int r = 3; r >= 0; r--) TurnRing(lockView.gameControl, r, taps[r]);
        Assert.True(Host.RunUntil(() => data._is_think2over, 3), "rotating lock");
        Tap(lockView.returnObj, 2);

        // their talk, three lines; the dead paper to LLY brings DSY's second thought
        GameObject talk = chat._chat1[2]._Think.mainObj;
        for (int i = 0; i < 3; i++) { Assert.True(talk.activeSelf); Tap(talk); }
        Use(405, pass._Pass2_llyService.gameObject);
        Assert.Equal(3, data._chatstate);
        Tap(chat._chat1[5]._Think.mainObj);

        // the mandarin ducks in their order; the last word moves to the eldest daughter and ends the level
        Ducks(pass.GetMilordThinkPanel(), "3142");
        Assert.True(Host.RunUntil(() => data.isOrderMandarin && talk.activeSelf, 5), "mandarin ducks");
        Tap(talk);
        Assert.True(Host.RunUntil(() => DeskService.instance.mainData.passStateDic[4] == 2, 30), "level finished");
        PassCommonService common = SceneService.instance.getPassCommonService();
        Assert.True(Host.RunUntil(() => common.resultObj.activeInHierarchy, 5), "result panel");
        NoErrors();
        Tap(common.nextBT.gameObject);
        Assert.True(Host.RunUntil(() => TestGame.Level() is PassFiveService five && five.mainObj.activeInHierarchy, 5), "level 5 opens");
        Assert.Equal(5, DeskService.instance.mainData.curLeave);
    }

    [Fact]
    public void AntiquesAndBooks_AMisfitOrAWrongOrderKeepsThemShut_TheRightPlacesOpenThem()
    {
        Pass4Service pass = EnterPastStory<Pass4Service>(4);
        Pass4Data data = pass.data;

        // the wide antique does not go into the narrow compartment; an occupied one takes nothing
        AntiqueShelfService shelf = pass.antiqueShelfService;
        Place(shelf, 1, 2);
        Assert.Equal("格子太小了", Note());
        Place(shelf, 0, 3);
        Assert.Same(shelf.antiqueShelfItems[3], shelf.antiques[1].locationItem);
        Assert.Same(shelf.antiqueShelfItems[1], shelf.antiques[0].locationItem);
        Place(shelf, 2, 2);
        Place(shelf, 0, 0);
        Assert.False(data.isPutAntiqueFinsh || shelf.laneObj.activeSelf);
        Place(shelf, 1, 1);
        Assert.True(data.isPutAntiqueFinsh && shelf.laneObj.activeSelf);

        // the first books swapped to 3-2-1 leave the group open; in order 1-2-3 its frame is drawn
        Tap(pass.bookShelfService.bookGroupForShows[0]);
        ExchangeBookPositionPanel panel = pass.GetExchangePositionPanel();
        BookModel[] books = panel.bookGroups[0].bookModels;
        Tap(books[0]);
        Tap(books[1]);
        Assert.Equal("321", string.Concat(books.Select(b => b.number)));
        Assert.False(data.isOrderFinished_book[0] || panel.finshedMask.activeSelf);
        Tap(panel.returnObj);
        SortBooks(pass, 0);
        Assert.True(data.isOrderFinished_book[0]);
        Assert.False(data.isOrderFinished_allBook);
        NoErrors();
    }

    [Fact]
    public void WritingDesk_InkWantsWaterFirst_APieceInTheWrongSlotLeavesThePictureOpen()
    {
        Pass4Service pass = EnterPastStory<Pass4Service>(4);
        Pass4Data data = pass.data;
        Give(pass, 401, 402); // given the lotus leaf and the ink block
        Tap(pass.writeDeskService);
        WriteDeskPanel desk = pass.GetWriteDeskPanel();
        GameObject slab = desk.mainObj.transform.Find("inkSlab").gameObject;

        // the pen and the ink do nothing on a dry inkstone
        Tap(desk._pen_new);
        Use(402, slab);
        Assert.Equal("太干了", Note());
        Assert.False(data.isWritten || data.isAddInkBlockToSlab);
        Assert.Contains(402, Held());

        // two pieces swapped: every slot full, the picture not whole, and the pen refuses
        GameControl_Pass4BreakPapers paper = (GameControl_Pass4BreakPapers)desk._gamecontrol_pass4BreakPaper;
        DragPiece(paper._list_suipian[1], paper._list_jiance[0]);
        DragPiece(paper._list_suipian[0], paper._list_jiance[1]);
        DragPiece(paper._list_suipian[2], paper._list_jiance[2]);
        Use(401, slab);
        Use(402, slab);
        Tap(desk._pen_new);
        Assert.Equal("画还没有拼好", Note());
        Assert.False(data._is_pintuGameOver || data.isWritten);

        // the two taken out and put right: the picture is whole and the pen writes
        DragPiece(paper._list_suipian[1], paper._startPos.transform);
        DragPiece(paper._list_suipian[0], paper._list_jiance[0]);
        DragPiece(paper._list_suipian[1], paper._list_jiance[1]);
        Assert.True(Host.RunUntil(() => data._is_pintuGameOver, 3));
        Tap(desk._pen_new);
        Assert.True(data.isWritten);
        Assert.True(Host.RunUntil(() => desk.Brush_putdownObj.activeSelf && desk._shi.fillAmount > 0, 3));
        NoErrors();
    }

    [Fact]
    public void RotatingLockAndDucks_HalfWayTheyStayShut_TheirOrderSolvesThem()
    {
        Pass4Service pass = EnterPastStory<Pass4Service>(4);
        Pass4Data data = pass.data;

        // a tap on the last ring turns all four back one step: rings 0 and 3 read 0, the lock holds
        pass.Btn_EnterJM2();
        Host.Run(1);
        Tap(pass._Think2Service.mainObj, "enter");
        GameControl_Think2Service rings = pass._Think2Service.gameControl;
        TurnRing(rings, 3, 1);
        Host.Run(2);
        Assert.Equal(new[] { 0, 1, 2, 0 }, data._clicksstate);
        Assert.False(data._is_think2over);
        TurnRing(rings, 2, 2);
        TurnRing(rings, 1, 3);
        TurnRing(rings, 0, 3);
        Assert.True(Host.RunUntil(() => data._is_think2over, 3));
        Tap(pass._Think2Service.returnObj, 2);

        // the ducks: a wrong third one clears the two right ones; the whole order solves it
        pass.Btn_EnterJM3();
        Host.Run(1);
        MilordThinkPanel ducks = pass.GetMilordThinkPanel();
        Ducks(ducks, "312");
        Assert.Empty(ducks.alreadyCorrectOrderModels);
        Assert.False(ducks.mainObj.transform.Find("duck3").GetComponent<MandarinModel>().chooseStateObj.activeSelf);
        Ducks(ducks, "314");
        Assert.False(data.isOrderMandarin);
        Ducks(ducks, "2");
        Assert.True(data.isOrderMandarin);
        Assert.True(Host.RunUntil(() => !ducks.mainObj.activeSelf, 5));
        NoErrors();
    }

    [Fact]
    public void LeftHalfWay_ReopensAsSaved()
    {
        string save = TestGame.NewSaveFolder();
        Pass4Service pass = EnterPastStory<Pass4Service>(4, save);
        AntiqueShelfService shelf = pass.antiqueShelfService;
        foreach (int i in new[] { 2, 0, 1 }) Place(shelf, i, i);
        Tap(shelf.laneObj);
        Tap(pass.GetLanePanel().coverObj);
        Pick(pass.GetLanePanel().propButtonService_key);
        Tap(pass.GetLanePanel().returnObj);
        Tap(pass.gameObject, "cupboard");
        Use(400, pass.GetSmallBoxService()._close.transform.Find("keyhole").gameObject);
        Pick(pass.GetSmallBoxService().propButtonServices[0]);
        Tap(pass.GetSmallBoxService().returnObj);
        SortBooks(pass, 0);
        ChuangLianService curtain = ((GameControl_Pass4Lianzi)pass._gamecontrol_lianzi)._list_Chuanglian[0];
        Tap(curtain);
        Tap(curtain);
        LeaveToMenu(5);

        pass = TestGame.EnterLevel<Pass4Service>(4, save);
        Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf); // no opening story again
        Assert.Equal(new[] { 402 }, Held());
        Assert.All(pass.antiqueShelfService.antiques, a => Assert.Same(a.correctItem, a.locationItem));
        Assert.True(pass.antiqueShelfService.laneObj.activeSelf);
        Assert.Equal("123", string.Concat(pass.GetExchangePositionPanel().bookGroups[0].bookModels.Select(b => b.number)));
        Assert.NotEqual("123", string.Concat(pass.GetExchangePositionPanel().bookGroups[1].bookModels.Select(b => b.number)));
        Assert.Equal(new[] { true, false, false }, pass.data._is_chaunglianUp);
        Tap(pass.gameObject, "cupboard");
        SmallBoxService box = pass.GetSmallBoxService();
        Assert.True(box._open.activeSelf && !box._keyani.gameObject.activeSelf);
        Assert.False(box.propButtonServices[0].mainObj.activeSelf);
        NoErrors();
    }
}
