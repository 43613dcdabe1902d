/*
 * Plays level 16 through the shared TestGame helpers. It enters the level, picks and uses props,
 * taps views and steps the engine host until a condition holds or a time limit passes. The private
 * steps form a chain: Gather, OpenLock, FillBoard, GiveCharm, SolveCards, MatchSignal. Each step
 * asserts the state the next one needs, and all of them read the level through the pass field that
 * Enter sets. The full-play fact runs the whole chain to the painting. The other facts stop
 * partway to try wrong input on the lock, the board, the cards and the signal, or leave the level
 * and reopen it from a save folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Level 16 (Pass16Service): three beans (one in the flower) and the piece, the symbol lock whose board
// takes them and gives the charm, the master who takes the charm, the spell into the card pairs, the
// signal match, and the painting.
[Collection("engine")]
public class Level16_Tests
{
    /// <summary>
    /// Each Enter call replaces this with the freshly loaded level, so Enter must run before any
    /// helper, and reopening from a save must go through Enter again.
    /// </summary>
    Pass16Service pass;

    // opens the level as a player of the run through levels 14-17 reaches it (emotion 1 of level 9)
    void Enter(string save = null)
    {
        pass = TestGame.EnterLevel<Pass16Service>(16, save);
        // Written on the shared main data after the level has loaded, so code that reads emotionID
        // later sees 1.
        DeskService.instance.mainData.emotionID = 1;
    }

    // the two beans and the piece in the room, the bean in the flower
    void Gather()
    {
        Pick(pass, 1600);
        Pick(pass, 1601);
        Pick(pass, 1603);
        // Both flower parts are tapped before bean 1602 is picked. returnObj then closes the
        // flower view, so the next Place starts from the room.
        Place(pass, "Enter_hua");
        Tap(pass.huaService.hua[0]);
        Tap(pass.huaService.hua[1]);
        Pick(pass, 1602);
        Tap(pass.huaService.returnObj);
    }

    /// <summary>
    /// The ternary sends every value other than 1 to the right button, so 1 - b swaps sides only
    /// for 0 and 1. The 0.3 s step after each press lets it register before the next one.
    /// </summary>
    void Press(int button)
    {
        Pass16ssh ssh = pass.sshService;
        Tap((button == 1 ? ssh.buttonL : ssh.buttonR).gameObject, 0.3f);
    }

    void OpenLock()
    {
        Place(pass, "Enter_ssh");
        // Presses the whole order from the start. The board (openObj) is awaited for up to 2
        // seconds after the last press.
        foreach (int b in GameWorld.Pass16LockOrder)
            Press(b);
        Assert.True(Host.RunUntil(() => pass.sshService.openObj.activeInHierarchy, 2), "the board");
    }

    void FillBoard()
    {
        // Puts all four items on the board. The lock fact shows that with only three placed the
        // charm 1604 stays hidden, so every one of these is needed.
        foreach (int id in new[] { 1600, 1601, 1602, 1603 })
            UseKeepingChoice(id, pass.sshService.useprop);
        Assert.True(Host.RunUntil(() => pass.sshService.prop1604.activeInHierarchy, 3), "the charm");
        Pick(pass, 1604);
        Tap(pass.sshService.returnObj);
    }

    GameObject SpellButton()
    {
        // Looked up on each call rather than cached, so the waits below see the button's current
        // state.
        return pass.npcService.shifaBT.transform.GetChild(0).gameObject;
    }

    // the charm to the master, then the spell that opens the cards
    void GiveCharm()
    {
        // Tapping the master first opens his window, which holds the use1604 button.
        Tap(pass.npcBT);
        UseKeepingChoice(1604, pass.npcService.use1604.GetComponent<PropUseButtonService>());
        // The spell button must be both shown and enabled. The wait allows up to 5 s after the
        // charm is given.
        Assert.True(Host.RunUntil(() => SpellButton().activeInHierarchy && SpellButton().GetComponent<UIButton>().isEnabled, 5), "the spell");
        Tap(SpellButton(), 2);
        Assert.True(Host.RunUntil(() => pass.jiaoService.mainObj.activeInHierarchy, 5), "the cards");
        // Runs half a second more after the card view shows, before SolveCards taps any card.
        Host.Run(0.5f);
    }

    /// <summary>
    /// One pair of card indices per round, in round order. Round 0 takes cards 0 then 3, round 1
    /// takes 2 then 1, and round 2 takes 3 then 0.
    /// </summary>
    static readonly int[][] Pairs = { new[] { 0, 3 }, new[] { 2, 1 }, new[] { 3, 0 } };

    void Card(int i)
    {
        Tap(pass.jiaoService.item[i].button.gameObject, 0.2f);
    }

    void SolveCards()
    {
        foreach (int[] pair in Pairs)
        {
            // The round is read before the taps, so the wait checks that jiaoLV rose by exactly
            // one. For example, 0 becomes 1. The 1.5 s pause lets the next round be dealt before
            // its cards are tapped.
            int round = pass.data.jiaoLV;
            Card(pair[0]);
            Card(pair[1]);
            Assert.True(Host.RunUntil(() => pass.data.jiaoLV == round + 1, 5), "round " + round);
            Host.Run(1.5f);
        }
        // After the third round the card view closes and the master's jiemi object shows.
        Assert.True(Host.RunUntil(() => pass.npcService.jiemi.activeInHierarchy && !pass.jiaoService.mainObj.activeSelf, 5), "the signal");
    }

    // presses the signal button while it takes presses, until the three matches
    void MatchSignal()
    {
        UIButton bt = pass.npcService.shixianBT;
        // The cap of 300 presses ends the loop if isShixian never becomes true, so the assert
        // below fails instead of the test hanging. Each press first waits up to 3 s for the button
        // to be enabled again.
        for (int i = 0; i < 300 && !pass.data.isShixian; i++)
        {
            Assert.True(Host.RunUntil(() => bt.isEnabled, 3), "the signal button");
            Tap(bt.gameObject, 0.1f);
        }
        Assert.True(pass.data.isShixian);
    }

    [Fact]
    public void Plays_from_the_beans_to_the_painting()
    {
        Enter();
        Gather();
        OpenLock();
        FillBoard();
        GiveCharm();
        SolveCards();
        MatchSignal();

        // The painting is the first child of the first child of pass.hua, and it is tappable only
        // once its UIButton is enabled.
        GameObject painting = pass.hua.transform.GetChild(0).GetChild(0).gameObject;
        Assert.True(Host.RunUntil(() => painting.activeInHierarchy && painting.GetComponent<UIButton>().isEnabled, 10), "the painting");
        Assert.True(pass.data.isGameOver);
        Assert.False(pass.npcBT.activeSelf);
        Assert.Empty(Host.Errors);

        Tap(painting, 4);
        // A value of 2 in passStateDic is what this level's entry holds after the painting is
        // tapped.
        Assert.Equal(2, DeskService.instance.mainData.passStateDic[16]);
        Assert.True(Host.RunUntil(() => DeskService.instance.desk.curViewType == ViewType.ChosePassView, 5), "level select");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_symbol_lock_opens_only_in_its_order_and_its_board_gives_the_charm_when_full()
    {
        Enter();
        Gather();
        // before the lock opens, the board picture and the bird show the way
        Place(pass, "Enter_qipan");
        Assert.True(pass.qipanService.mainObj.activeSelf);
        Tap(pass.qipanService.returnObj);
        Place(pass, "Enter_tishi");
        Assert.True(pass.tishiService.mainObj.activeSelf);
        Tap(pass.tishiService.returnObj.transform.GetChild(0).gameObject);
        Assert.False(pass.qipanService.mainObj.activeSelf || pass.tishiService.mainObj.activeSelf);

        Place(pass, "Enter_ssh");
        int[] order = GameWorld.Pass16LockOrder;
        // Presses a wrong first button, then every right button but the last, then a wrong last
        // button, then the right last one. isSsh stays false and jiemiObj stays shown, so neither
        // sequence counts. OpenLock then presses the full order from the start and the lock opens.
        Press(1 - order[0]);
        for (int i = 0; i < order.Length - 1; i++)
            Press(order[i]);
        Press(1 - order[order.Length - 1]);
        Press(order[order.Length - 1]);
        Assert.False(pass.data.isSsh);
        Assert.True(pass.sshService.jiemiObj.activeInHierarchy);
        OpenLock();
        Assert.True(pass.data.isSsh);
        Assert.False(pass.sshService.jiemiObj.activeSelf);

        // the board: nothing chosen does nothing; the piece and two beans are not enough
        TestGame.Click(pass.sshService.useprop);
        Assert.False(pass.data.use1603);
        UseKeepingChoice(1603, pass.sshService.useprop);
        UseKeepingChoice(1600, pass.sshService.useprop);
        UseKeepingChoice(1601, pass.sshService.useprop);
        Assert.True(pass.sshService.tu1603.activeSelf);
        // Each tuDou entry shows one bean. Beans 1600 and 1601 are placed, so the first two show
        // and the third does not.
        Assert.Equal(new[] { true, true, false }, pass.sshService.tuDou.Select(d => d.activeSelf));
        Assert.False(pass.sshService.prop1604.activeInHierarchy);
        UseKeepingChoice(1602, pass.sshService.useprop);
        Assert.True(Host.RunUntil(() => pass.sshService.prop1604.activeInHierarchy, 3), "the charm");
        Assert.False(pass.sshService.tu.activeSelf);
        // All four items are used up once the charm appears.
        Assert.False(Holds(1600) || Holds(1601) || Holds(1602) || Holds(1603));

        // once open, the board and the bird's hint are no longer offered
        Tap(pass.sshService.returnObj);
        Place(pass, "Enter_qipan");
        Place(pass, "Enter_tishi");
        Assert.False(pass.qipanService.mainObj.activeSelf || pass.tishiService.mainObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Holds the Pairs table against wrong taps: a wrong pair leaves the round and its frames
    /// hidden. Round 0 is completed here by a tap sequence the test fixes card by card.
    /// </summary>
    [Fact]
    public void A_round_of_cards_goes_on_only_with_its_pair()
    {
        Enter();
        Gather();
        OpenLock();
        FillBoard();
        GiveCharm();
        Pass16jiao jiao = pass.jiaoService;
        // None of the taps 0, 1, 2 completes round 0. After 2 s jiaoLV is still 0 and the frame on
        // card 2 is not left shown.
        Card(0);
        Card(1);
        Card(2);
        Host.Run(2);
        Assert.Equal(0, pass.data.jiaoLV);
        Assert.False(jiao.kuang.GetChild(2).gameObject.activeSelf);
        Card(1);
        Assert.False(jiao.kuang.GetChild(1).gameObject.activeSelf);
        Card(3);
        // sprites[0] turning to "xie1" marks the second round as dealt. All four frames are hidden
        // again at that point.
        Assert.True(Host.RunUntil(() => jiao.sprites[0].spriteName == "xie1", 5), "round 2 dealt");
        Assert.Equal(1, pass.data.jiaoLV);
        Assert.All(Enumerable.Range(0, 4), i => Assert.False(jiao.kuang.GetChild(i).gameObject.activeSelf));
        Card(2);
        Card(1);
        Assert.True(Host.RunUntil(() => pass.data.jiaoLV == 2, 5));
        Host.Run(1.5f);
        Card(3);
        Card(0);
        Assert.True(Host.RunUntil(() => pass.npcService.jiemi.activeInHierarchy && !jiao.mainObj.activeSelf, 5), "the signal");
        Assert.True(pass.data.isJiao);
        // After the cards, dsyState[2] shows and the spell button is gone.
        Assert.True(pass.npcService.dsyState[2].activeSelf);
        Assert.False(SpellButton().activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_signal_counts_only_a_match_and_waits_for_its_wave()
    {
        Enter();
        Gather();
        OpenLock();
        FillBoard();
        GiveCharm();
        SolveCards();
        UIButton bt = pass.npcService.shixianBT;
        Assert.True(Host.RunUntil(() => bt.isEnabled, 3));

        // a press that is no match leaves the count; a match holds the button until its wave has moved
        Random.InitState(16);
        int misses = 0;
        while (!pass.data.isShixian)
        {
            int count = pass.data.shixianCount;
            Tap(bt.gameObject, 0.1f);
            // A button still enabled after the tap means a miss, and the count must be unchanged.
            // A disabled button means a match: the count rose by one, and a second tap while it is
            // disabled must not add another.
            if (bt.isEnabled)
            {
                Assert.Equal(count, pass.data.shixianCount);
                misses++;
                continue;
            }
            Assert.Equal(count + 1, pass.data.shixianCount);
            if (pass.data.isShixian) break;
            Tap(bt.gameObject, 0.1f);
            Assert.Equal(count + 1, pass.data.shixianCount);
            Assert.True(Host.RunUntil(() => bt.isEnabled, 3));
        }
        // At least one miss must have happened, and exactly three matches end the game.
        Assert.True(misses > 0);
        Assert.Equal(3, pass.data.shixianCount);
        Assert.True(pass.npcService.dsyState[3].activeSelf);
        Assert.False(pass.npcService.returnObj.activeSelf);
        Assert.True(Host.RunUntil(() => pass.hua.transform.GetChild(0).gameObject.activeSelf, 8), "the painting after the window closes");
        Assert.False(pass.npcService.mainObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_level_left_half_way_reopens_as_it_was_saved()
    {
        string save = TestGame.NewSaveFolder();
        Enter(save);
        Gather();
        OpenLock();
        // Leaves with 1600 and 1603 on the board and 1601 and 1602 still held.
        UseKeepingChoice(1600, pass.sshService.useprop);
        UseKeepingChoice(1603, pass.sshService.useprop);
        Tap(pass.sshService.returnObj);
        LeaveToMenu(5);

        Enter(save);
        Assert.False(SceneService.instance.getPassCommonService().mainObj.activeSelf);
        // On reopening, every prop button except the charm's is hidden, because all of those props
        // were already picked.
        Assert.All(pass.propButtonServices.Where(p => p.propId != 1604), p => Assert.False(p.mainObj.activeSelf));
        Assert.True(Holds(1601) && Holds(1602));
        Assert.False(Holds(1600) || Holds(1603));
        Place(pass, "Enter_hua");
        // The flower view does not open again once its bean has been taken.
        Assert.False(pass.huaService.mainObj.activeSelf);
        Place(pass, "Enter_ssh");
        Assert.True(pass.sshService.openObj.activeInHierarchy);
        Assert.False(pass.sshService.jiemiObj.activeSelf);
        // Only the first tuDou shows, which matches bean 1600 being the one bean placed before
        // leaving.
        Assert.Equal(new[] { true, false, false }, pass.sshService.tuDou.Select(d => d.activeSelf));
        Assert.True(pass.sshService.tu1603.activeSelf);
        UseKeepingChoice(1601, pass.sshService.useprop);
        UseKeepingChoice(1602, pass.sshService.useprop);
        Assert.True(Host.RunUntil(() => pass.sshService.prop1604.activeInHierarchy, 3), "the charm");
        Assert.Empty(Host.Errors);
    }
}
