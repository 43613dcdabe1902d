using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 3 (PassThreeService) — the six-queens board, the dials and ball, the sliding lock, the
// abacus, the code box, the tile picture, the copybook fragments and the bed.
[Collection("engine")]
public class Level3_Tests
{
    // a finger drag of a piece to a place given in its parent's space
    static void Slide(GameObject piece, Vector3 localTarget)
    {
        Camera cam = Camera.main;
        Vector2 from = cam.WorldToScreenPoint(piece.transform.position);
        Vector2 to = cam.WorldToScreenPoint(piece.transform.parent.TransformPoint(localTarget));
        foreach ((TouchPhase phase, Vector2 at) in new[] { (TouchPhase.Began, from), (TouchPhase.Moved, to), (TouchPhase.Ended, to) })
        {
            Input.SetTouches(new Touch { phase = phase, position = at });
            Host.Step();
        }
    }

    // every tile turned upright, or (oneShort) the last one left a quarter short, turned first so the
    // board never passes through the solved state
    static void TurnTiles(SplitTpModel[] tiles, int[] values, bool oneShort = false)
    {
        foreach (SplitTpModel tile in oneShort ? Enumerable.Reverse(tiles) : tiles)
            for (int n = (oneShort && tile == tiles[^1] ? 7 : 4) - values[tile.index]; n % 4 > 0; n--) Host.Click(tile.button.gameObject);
        Host.Run(3);
    }

    // the code box, opened to 3-1-0-2
    static BigXiangziService OpenBox(PassThreeService pass)
    {
        Tap(pass.xzCloseObj);
        foreach (char leaf in "3102") Tap(pass.getBigXiangziService().closeObj, leaf.ToString(), 0.3f);
        return pass.getBigXiangziService();
    }

    static void TurnDial(FindHoleGameService dials, int d, int taps)
    {
        for (; taps > 0; taps--) Tap(dials.mainObj.transform.Find("wheel" + d + "/" + d).gameObject, 0.4f);
    }

    static void MovePiece(TiaoMaqiGameService tmq, int piece, int cell)
    {
        Tap(tmq.maqiModels[piece].button.gameObject);
        Tap(tmq.maqiGeziModels[cell].button.gameObject);
    }

    static void Beads(AbacusGameService abacus, int rod, int ups, int downs)
    {
        for (; ups > 0; ups--) Tap(abacus.suanZhouModels[rod].upButton.gameObject, 0.3f);
        for (; downs > 0; downs--) Tap(abacus.suanZhouModels[rod].downButton.gameObject, 0.3f);
    }

    [Fact]
    public void Level3_PlaysFromTheOpeningToTheBurntLetter_ThenLevel4()
    {
        PassThreeService pass = EnterPastStory<PassThreeService>(3);
        PassThreeData data = pass.data;

        // the apple and cake from the table, the broom and a piece in the room; the broom under the bed
        foreach (string food in new[] { "apple", "cabing" }) Tap(pass._zhuoziservice.gameObject, food);
        foreach (PropButtonService prop in pass.propButtonServices) Pick(prop);
        Use(302, pass.propUseSzBtService.gameObject);
        Host.Run(2);
        Pick(pass._QiziProp);
        Assert.Equal(new[] { 303, 309, 311, 313 }, Held());

        // the code box: the matchbox and a piece; the matchbox lights the candle stand
        BigXiangziService box = OpenBox(pass);
        Pick(box.propHzzBtService);
        Pick(box.propQzBtService);
        Tap(box.returnObj);
        Assert.True(pass.xzOpenObj.activeSelf);
        Use(304, pass.bedZhutaiService.propHzzUseBtService.gameObject);
        Host.Run(2);
        Assert.True(data.isUsedHzz && pass.bedZhutaiService.zhutaiFireObj.activeSelf);

        // the bed: cake to the brother, apple to the mother; her thought opens the tile picture
        Tap(pass.gameObject, "bed");
        BigBedGameService bed = pass.getBigBedGameService();
        GameObject mother = bed.mainObj.transform.Find("dsy").gameObject;
        Use(313, bed.mainObj.transform.Find("lfr").gameObject);
        Use(303, mother);
        Tap(bed._chatservice._chatforbed[1]._Think.enterSixuObj);
        SixuPintuGameService sixu = pass.getSixuPintuGameService();
        TurnTiles(sixu.secondSplitTpModels, data.sixuDataValues);
        Tap(sixu._overBtns[0]);
        TurnTiles(sixu.thirdSplitTpModels, data.sixuDataValues);
        Tap(sixu._overBtns[1]);
        Assert.True(data.isGameOver_sxjm && !sixu.mainObj.activeInHierarchy && bed.mainObj.activeInHierarchy);

        // the talk after the picture; its last word gives the fourth piece
        for (int i = 0; i < 3; i++) Tap(mother);
        Assert.True(bed.showKeyObj.activeSelf);
        Pick(bed.propKeyBtService);
        Tap(bed.returnObj);
        Assert.Equal(new[] { 300, 309, 310, 311 }, Held());
        NoErrors();

        // wardrobe 0, six queens: the two pieces set at random move onto a solution, four more are placed
        Tap(pass.yiguiModels[0].enterJiemiTCBt.gameObject);
        TiaoMaqiGameService tmq = pass.getTiaomaqiGameService();
        MovePiece(tmq, 0, 1);
        MovePiece(tmq, 1, 18);
        int[] cells = { 9, 17, 26, 34 }, pieces = { 300, 309, 310, 311 };
        for (int i = 0; i < 4; i++) Use(pieces[i], tmq.maqiGeziModels[cells[i]].button.gameObject);
        Assert.True(Host.RunUntil(() => data.isGameOver_Yigijiemis[0] && !tmq.mainObj.activeInHierarchy, 5), "six queens");

        // wardrobe 1: both dials back to step 0, the ball rolls
        Tap(pass.yiguiModels[1].enterJiemiTCBt.gameObject);
        FindHoleGameService dials = pass.getFindHoleGameService();
        for (int d = 0; d < 2; d++) TurnDial(dials, d, (6 - data.findHoleValues[d]) % 6);
        Assert.True(Host.RunUntil(() => data.isGameOver_Yigijiemis[1] && !dials.mainObj.activeInHierarchy, 5), "dials");

        // wardrobe 2: the four locks slid into their slots
        Tap(pass.yiguiModels[2].enterJiemiTCBt.gameObject);
        MoveLockGameService locks = pass.getMoveLockGameService();
        foreach (MoveLockModel l in locks.GetComponentsInChildren<MoveLockModel>()) Slide(l.moveObj, l.endLPos);
        Assert.True(Host.RunUntil(() => data.isGameOver_Yigijiemis[2] && !locks.mainObj.activeInHierarchy, 5), "locks");

        // wardrobe 3: the abacus set to 6, 2, 8
        Tap(pass.yiguiModels[3].enterJiemiTCBt.gameObject);
        AbacusGameService abacus = pass.getAbacusGameService();
        Beads(abacus, 0, 1, 1);
        Beads(abacus, 1, 0, 2);
        Beads(abacus, 2, 1, 3);
        Assert.True(Host.RunUntil(() => data.isGameOver_Yigijiemis[3] && !abacus.mainObj.activeInHierarchy, 5), "abacus");
        Assert.Equal(new[] { true, false, true, true }, data.isOpen_yigui); // the second and third cannot stand open together
        NoErrors();

        // the painting gives its four characters
        Tap(pass.gameObject, "guahua");
        GuahuaGameService painting = pass.getGuahuaGameService();
        foreach (GuahuaModel zi in painting.guahuaModels) Pick(zi.propButtonService);
        Tap(painting.returnObj);
        Assert.Equal(new[] { 305, 306, 307, 308 }, Held());

        // the copybook on the shrine table: the characters in its groove, each fragment dragged to its place
        Tap(pass.gameObject, "szt");
        SztService shrine = pass.getSztService();
        Tap(shrine.mainObj, "zitie");
        ZitieService copybook = pass.getZitieGameService();
        for (int id = 305; id <= 308; id++) Use(id, copybook.useProp_Zi.gameObject);
        foreach (ZitieModel piece in copybook.zitieModels) Slide(piece.moveObj, piece.endLPos);
        Assert.True(Host.RunUntil(() => !copybook.mainObj.activeInHierarchy && shrine.mainObj.activeInHierarchy, 8), "copybook");
        Assert.Equal(new[] { 301 }, Held());
        Tap(shrine.returnObj);

        // the note to the mother: she stands, the bed closes, she burns the letter on the candle; the level ends
        Tap(pass.gameObject, "bed");
        Use(301, mother);
        Assert.Equal(2, data.dsyShowId);
        Assert.True(Host.RunUntil(() => DeskService.instance.mainData.passStateDic[3] == 2, 30), "level finished");
        Assert.True(data.isGameOver);
        PassCommonService common = SceneService.instance.getPassCommonService();
        Assert.True(Host.RunUntil(() => common.resultObj.activeInHierarchy, 5), "result panel");
        Assert.False(common.juqingObj.activeSelf);
        Tap(common.nextBT.gameObject);
        Assert.True(Host.RunUntil(() => TestGame.Level() is Pass4Service four && four.mainObj.activeInHierarchy, 5), "level 4 opens");
        Assert.Equal(4, DeskService.instance.mainData.curLeave);
        NoErrors();
    }

    [Fact]
    public void SixQueens_APieceInLineWithAnotherKeepsTheWardrobeShut_MovingItOffOpensIt()
    {
        PassThreeService pass = EnterPastStory<PassThreeService>(3);
        Give(pass, 300, 309, 310, 311); // given the four pieces
        Tap(pass.yiguiModels[0].enterJiemiTCBt.gameObject);
        TiaoMaqiGameService tmq = pass.getTiaomaqiGameService();
        MovePiece(tmq, 0, 1);
        MovePiece(tmq, 1, 18);
        int[] cells = { 10, 17, 26, 34 }, pieces = { 300, 309, 310, 311 }; // 10 shares a column with 34
        for (int i = 0; i < 4; i++) Use(pieces[i], tmq.maqiGeziModels[cells[i]].button.gameObject);
        Host.Run(2);
        Assert.True(!pass.data.isGameOver_Yigijiemis[0] && tmq.mainObj.activeInHierarchy);

        MovePiece(tmq, 2, 9);
        Assert.True(Host.RunUntil(() => pass.data.isGameOver_Yigijiemis[0] && pass.yiguiModels[0].openObj.activeSelf, 5));
        Assert.False(pass.yiguiModels[0].enterJiemiTCBt.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void DialsAndSlidingLocks_OpenOnlyWhenEveryPartIsInPlace()
    {
        PassThreeService pass = EnterPastStory<PassThreeService>(3);
        PassThreeData data = pass.data;

        // the dials: one upright and the other a step short leave the ball; both upright, it rolls
        Tap(pass.yiguiModels[1].enterJiemiTCBt.gameObject);
        FindHoleGameService dials = pass.getFindHoleGameService();
        TurnDial(dials, 1, (11 - data.findHoleValues[1]) % 6);
        TurnDial(dials, 0, (6 - data.findHoleValues[0]) % 6);
        Host.Run(2);
        Assert.False(data.isGameOver_Yigijiemis[1]);
        TurnDial(dials, 1, 1);
        Assert.True(Host.RunUntil(() => data.isGameOver_Yigijiemis[1], 5));

        // a lock let go away from its slot stays where it was dropped; at its slot it snaps in and holds
        Tap(pass.yiguiModels[2].enterJiemiTCBt.gameObject);
        MoveLockModel[] locks = pass.getMoveLockGameService().GetComponentsInChildren<MoveLockModel>();
        Vector3 off = locks[0].endLPos + new Vector3(1, 0, 0);
        Slide(locks[0].moveObj, off);
        Assert.Equal(off.x, locks[0].moveObj.transform.localPosition.x, 2);
        Slide(locks[0].moveObj, locks[0].endLPos - new Vector3(0.2f, 0, 0));
        Assert.Equal(locks[0].endLPos, locks[0].moveObj.transform.localPosition);
        Slide(locks[0].moveObj, off);
        Assert.Equal(locks[0].endLPos, locks[0].moveObj.transform.localPosition);
        for (int i = 1; i < 3; i++) Slide(locks[i].moveObj, locks[i].endLPos);
        Host.Run(2);
        Assert.False(data.isGameOver_Yigijiemis[2]);
        Slide(locks[3].moveObj, locks[3].endLPos);
        Assert.True(Host.RunUntil(() => data.isGameOver_Yigijiemis[2] && !data.isOpen_yigui[1], 5));
        NoErrors();
    }

    [Fact]
    public void AbacusAndCodeBox_AWrongNumberKeepsThemShut_TheRightOneOpens()
    {
        PassThreeService pass = EnterPastStory<PassThreeService>(3);
        PassThreeData data = pass.data;

        // the abacus: a bead too many on the first rod reads 7 and keeps the wardrobe shut
        Tap(pass.yiguiModels[3].enterJiemiTCBt.gameObject);
        AbacusGameService abacus = pass.getAbacusGameService();
        Beads(abacus, 0, 1, 2);
        Beads(abacus, 1, 0, 2);
        Beads(abacus, 2, 1, 3);
        Assert.Equal("七", abacus.suanZhouModels[0].tipLabel.text);
        Assert.False(data.isGameOver_Yigijiemis[3]);
        Beads(abacus, 0, 0, 8); // the lower beads go round: 3, 4, 5, then back down to 1
        Assert.True(Host.RunUntil(() => data.isGameOver_Yigijiemis[3], 5));

        // the box: a wrong code puts every leaf back and the lid stays locked; the code opens it
        Tap(pass.xzCloseObj);
        BigXiangziService box = pass.getBigXiangziService();
        foreach (char leaf in "0123") Tap(box.closeObj, leaf.ToString(), 0.3f);
        Tap(box.closeObj, "lid");
        Assert.False(data.isOpen_xiangzi);
        Assert.Equal("被锁上了", Note());
        foreach (char leaf in "2013") Tap(box.closeObj, leaf.ToString(), 0.3f);
        Assert.True(data.isOpen_xiangzi && data.isGameOver_xiangzi && box.openObj.activeSelf);
        NoErrors();
    }

    [Fact]
    public void TilesAndCopybook_ATileOrFragmentOutOfPlaceKeepsThemOpen_AllInPlaceFinishes()
    {
        PassThreeService pass = EnterPastStory<PassThreeService>(3);
        PassThreeData data = pass.data;

        // the tile picture: every tile upright but one a quarter turned; then that one turned round
        SixuPintuGameService sixu = pass.getSixuPintuGameService();
        sixu.OpenShow();
        Host.Run(1);
        TurnTiles(sixu.secondSplitTpModels, data.sixuDataValues, true);
        Assert.False(data._is_sixujmOver[0] || sixu._overBtns[0].activeSelf);
        Host.Click(sixu.secondSplitTpModels[15].button.gameObject);
        Assert.True(Host.RunUntil(() => data._is_sixujmOver[0] && sixu._overBtns[0].activeSelf, 3));
        Tap(sixu.returnObj);

        // the copybook: another item does not fit its groove; a fragment dropped away stays loose
        Give(pass, 302, 305, 306, 307, 308); // given the broom and the characters
        pass.buttonClick_enterSzt();
        Host.Run(1);
        Tap(pass.getSztService().mainObj, "zitie");
        ZitieService copybook = pass.getZitieGameService();
        Use(302, copybook.useProp_Zi.gameObject);
        Assert.Equal("这像是一个凹槽", Note());
        for (int id = 305; id <= 308; id++) Use(id, copybook.useProp_Zi.gameObject);
        ZitieModel[] pieces = copybook.zitieModels;
        Slide(pieces[0].moveObj, pieces[0].endLPos + new Vector3(-1, 0, 0));
        for (int i = 1; i < 4; i++) Slide(pieces[i].moveObj, pieces[i].endLPos);
        Host.Run(2);
        Assert.True(!data.zitieTypeDic[0].isEndMove && !Held().Contains(301));
        Slide(pieces[0].moveObj, pieces[0].endLPos);
        Assert.True(Host.RunUntil(() => Held().Contains(301), 5));
        NoErrors();
    }

    [Fact]
    public void LeftHalfWay_ReopensAsSaved()
    {
        string save = TestGame.NewSaveFolder();
        PassThreeService pass = EnterPastStory<PassThreeService>(3, save);
        Tap(pass._zhuoziservice.gameObject, "apple");
        Pick(OpenBox(pass).propQzBtService);
        Tap(pass.getBigXiangziService().returnObj);
        Tap(pass.yiguiModels[1].enterJiemiTCBt.gameObject);
        for (int d = 0; d < 2; d++) TurnDial(pass.getFindHoleGameService(), d, (6 - pass.data.findHoleValues[d]) % 6);
        Assert.True(Host.RunUntil(() => pass.data.isGameOver_Yigijiemis[1], 5));
        Tap(pass.yiguiModels[0].enterJiemiTCBt.gameObject);
        MovePiece(pass.getTiaomaqiGameService(), 0, 1);
        int piece1 = pass.data.useTmqQzDic[1];
        LeaveToMenu(5);

        pass = TestGame.EnterLevel<PassThreeService>(3, save);
        Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf); // no opening story again
        Assert.Equal(new[] { 300, 303 }, Held());
        Assert.True(pass.xzOpenObj.activeSelf && pass.yiguiModels[1].openObj.activeSelf);
        Assert.False(pass.yiguiModels[1].enterJiemiTCBt.gameObject.activeSelf);
        Tap(pass.yiguiModels[0].enterJiemiTCBt.gameObject);
        TiaoMaqiGameService tmq = pass.getTiaomaqiGameService();
        Assert.Same(tmq.maqiGeziModels[1].transform, tmq.maqiModels[0].transform.parent);
        Assert.Same(tmq.maqiGeziModels[piece1].transform, tmq.maqiModels[1].transform.parent);
        NoErrors();
    }
}
