/*
 * Drives the game's end-of-level screens through the test host. Each test boots from the title,
 * sets the server switches, guide progress and owned heroes, and enters a level. It then walks the
 * hero into the portal or kills him. Input goes through Player commands (axis, click) and timed
 * waits. Results are read back from UI objects under the Canvas, from GameData and GameBean, and
 * from the call logs kept for billing and analytics.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EndTests
{
    /// <summary>
    /// Every UI path below is relative to the Canvas root and gets this prefix.
    /// </summary>
    const string C = "Canvas/";

    /// <summary>Past the guide, with the server's switches in, into level guanID with hero 0 and the
    /// other owned heroes; the gold grab and the lottery switched as given.</summary>
    static Player Level(int guanID, bool grab, bool lottery, string save = null, params int[] owned)
    {
        var p = TestGame.Title(save);
        // Fails the test if kaiguan_11 never reads 1 while waiting on the server; only then are
        // the switches set, the lottery one being kaiguan_11 itself.
        Assert.True(p.UntilServer(() => GameData.kaiguan_11 == 1));
        GameData.kaiguan_qiangjinbi_20 = grab ? 1 : 0;
        GameData.kaiguan_11 = lottery ? 1 : 0;
        GameData.guideProgress = 1000;
        // Heroes 1 to 4 are owned just when listed: owned {1} gives yongyou 1 to hero 1 and 0 to
        // heroes 2, 3 and 4; hero 0 is left as it is.
        for (int i = 1; i < 5; i++) GameBean.heroBean[i].yongyou = owned.Contains(i) ? 1 : 0;
        return p.EnterLevel(guanID);
    }

    /// <summary>
    /// Read anew on each use, since the current controller changes when a dead hero is replaced by
    /// the next one.
    /// </summary>
    static Bear0Controller Pig => GameManager.CurPigController;
    /// <summary>
    /// activeInHierarchy, so an object counts as shown only when all its parents are active too.
    /// </summary>
    static bool Active(string path) => Player.Find(C + path).activeInHierarchy;
    static string Text(string path) => TestGame.Get<UnityEngine.UI.Text>(C + path).text;
    /// <summary>
    /// The host must answer a click with an empty reply; any other reply fails the test.
    /// </summary>
    static void Click(Player p, string path) => Assert.Equal("", p.Run("click " + C + path));
    static string LastBill => PublicSDKAndroid.Instance.Calls.Last();

    /// <summary>Runs right along the level into the portal.</summary>
    static void WalkIntoPortal(Player p)
    {
        p.Run("axis Horizontal 1");
        // Holds right until the state machine reaches WIN, failing after 30 seconds, then releases
        // the axis.
        Assert.True(p.Until(() => Pig.FSM.CurrentStateName == U_STATE.WIN, 30));
        p.Run("axis Horizontal 0");
    }

    /// <summary>Kills the current hero as an enemy's hit does and lets the death play out.</summary>
    static void Die(Player p)
    {
        p.Wait(2.6f);
        // Damage equal to the current HP makes the blow lethal whatever the HP was; the state must
        // be DIE at once.
        Pig.UnderAttack(Pig.Props.HP);
        Assert.Equal(U_STATE.DIE, Pig.FSM.CurrentStateName);
        p.Wait(1.5f);
    }

    /// <summary>Always draws the top of the range, so the tables' last rows come up.</summary>
    class Top : System.Random
    {
        /// <summary>
        /// Only this two-argument overload changes: Next(0, 10) gives 9, Next(3, 4) gives 3.
        /// </summary>
        public override int Next(int minValue, int maxValue) => maxValue - 1;
    }

    [Fact]
    public void TheWinPaysTheGoalsAndCoinsSavesTheStarsAndOpensTheNextLevel()
    {
        string save = TestGame.NewSave();
        var p = Level(1, false, false, save);
        // The 3000 given here must show in the first task line of the win panel checked below.
        GameHUDControl.Instance.setMubiao(2, 3000);
        int gold = GameData.gold, diamond = GameData.diamond;
        WalkIntoPortal(p);
        // The win pose plays at once; the panel appears only between 1.9 and 2.1 seconds later.
        Assert.Equal("zhuzhuxia_zhaopai", Pig.m_animation.Playing);
        p.Wait(1.9f);
        Assert.False(Active("winPanel"));
        p.Wait(0.2f);
        Assert.True(Active("winPanel"));
        Assert.Equal("得分达到3000/300以上", Text("winPanel/info/renwu1/info"));
        p.Wait(2);
        // Two seconds on, all three stars are lit and gold has risen by 640: 120 + 220 + 300, the
        // last being the 300 the panel shows.
        Assert.True(Enumerable.Range(0, 3).All(i => Active("winPanel/star" + i)));
        Assert.Equal("300", Text("winPanel/info/gold"));
        Assert.Equal(gold + 120 + 220 + 300, GameData.gold);
        Assert.Equal(diamond + 5, GameData.diamond);
        Assert.Equal(4, GameBean.levelBean[1].star);
        Assert.Equal(1, GameBean.levelBean[2].star);
        Assert.Contains("OnCompleted 1", TalkingDataGA.Calls);

        Click(p, "winPanel/jixuyouxi");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("MapHUD")));
        // Restarting from the same save reads the stars back, so they were written out; level 3 is
        // still at 0.
        TestGame.Start(save);
        Assert.Equal(4, GameBean.levelBean[1].star);
        Assert.Equal(1, GameBean.levelBean[2].star);
        Assert.Equal(0, GameBean.levelBean[3].star);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReplayingAClearedLevelKeepsItsBestStarsAndStartsTheRunAfresh()
    {
        var p = Level(1, false, false);
        // Stored stars are set beforehand; after the win they must still read 4 and 3.
        GameBean.levelBean[1].star = 4;
        GameBean.levelBean[2].star = 3;
        GameRunSetting.setNum_Score(500);
        GameRunSetting.setBossDead(true);
        WalkIntoPortal(p);
        p.Wait(2.1f);
        Assert.True(Active("winPanel"));
        Assert.Equal(4, GameBean.levelBean[1].star);
        Assert.Equal(3, GameBean.levelBean[2].star);
        Click(p, "winPanel/chongxinkaishi");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("GameHUD") && Pig.FSM.CurrentStateName == U_STATE.IDLE));
        Assert.False(Active("winPanel"));
        // The restart clears the run: score back to 0, map id 1.
        Assert.Equal((0, 1), (GameRunSetting.getNum_Score(), GameRunSetting.getMapId()));
        Die(p);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheGoldGrabPaysTheTapsAndFastTappingGoesThroughTheUnpaidOffer(bool fast)
    {
        var p = Level(1, true, false);
        int before = GameData.gold;
        WalkIntoPortal(p);
        p.Wait(2.1f);
        Assert.True(Active("goldPanel"));
        Assert.False(Active("winPanel"));
        for (int i = 0; i < 3; i++)
        {
            Click(p, "goldPanel/lingqu");
            // Taps 0.1 s apart end on x36000 with str3 shown, taps 2 s apart on x150 without it.
            p.Wait(fast ? 0.1f : 2);
        }
        // Its result is not asserted; the checks that follow fail if the confirm button never
        // shows.
        p.Until(() => Active("goldPanel/queding"), 5);
        Assert.Equal(fast ? "x36000" : "x150", Text("goldPanel/goldNum"));
        Assert.Equal(fast, Active("goldPanel/str3"));
        int bills = PublicSDKAndroid.Instance.Calls.Count;
        Click(p, "goldPanel/queding");
        Assert.Equal("金币+150", TestGame.Tip());
        // Confirming pays 150 gold either way; only after fast tapping is a billing call recorded,
        // number 3.
        Assert.Equal(fast ? bills + 1 : bills, PublicSDKAndroid.Instance.Calls.Count);
        if (fast) Assert.Equal("doBilling_YD 3", LastBill);
        // Leaving the grab opens the win, whose pass goal pays its 120 once.
        Assert.Equal(before + 150 + 120, GameData.gold);
        Assert.False(Active("goldPanel"));
        Assert.True(Active("winPanel"));
    }

    /// <summary>Draws the third of a range (or its top), so the first lottery card is stamina.</summary>
    class Third : System.Random
    {
        /// <summary>
        /// Next(0, 10) gives 2; a narrower range gives its top, e.g. Next(0, 2) gives 1.
        /// </summary>
        public override int Next(int minValue, int maxValue) => System.Math.Min(minValue + 2, maxValue - 1);
    }

    [Fact]
    public void TheLotterysStaminaCardRaisesStaminaAndTheWinFollows()
    {
        var p = Level(1, false, true);
        GameData.tili = 20;
        WalkIntoPortal(p);
        p.Wait(4.1f);
        // Set after the wait and before the card is turned, so the pick draws from Third.
        GameHUDControl.Instance.rand = new Third();
        Click(p, "choujiangPanel/xipai/0");
        Assert.Equal("体力2", TestGame.Tip());
        // Stamina 20 plus the card's 2 gives 22, shown out of 30.
        Assert.Equal((22, "22/30"), (GameData.tili, Text("topPanel/tili")));
        p.Wait(2.1f);
        Click(p, "choujiangPanel/close");
        Assert.True(Active("winPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheLotteryPaysThePickedCardAndBuyAllAnswersUnpaid()
    {
        var p = Level(1, false, true);
        WalkIntoPortal(p);
        p.Wait(2.1f);
        Assert.True(Active("choujiangPanel"));
        GameHUDControl.Instance.rand = new Top();
        int life = GameData.itemNum[(int)EConsumableType.Invincible];
        Click(p, "choujiangPanel/xipai/0");
        // A card turned this early does nothing; after 2 s the same click picks it and marks it.
        Assert.False(Active("choujiangPanel/huangse0"));
        p.Wait(2);
        Click(p, "choujiangPanel/xipai/0");
        Assert.True(Active("choujiangPanel/huangse0"));
        Assert.Equal(life + 1, GameData.itemNum[(int)EConsumableType.Invincible]);
        Assert.Equal("生命守护1", TestGame.Tip());
        Click(p, "choujiangPanel/xipai/1");
        Assert.False(Active("choujiangPanel/huangse1"));
        p.Wait(2.1f);
        Assert.Equal("choujiangIcon4", TestGame.Get<UnityEngine.UI.Image>(C + "choujiangPanel/icon0").sprite.name);
        Assert.Equal("choujiangIcon8", TestGame.Get<UnityEngine.UI.Image>(C + "choujiangPanel/icon5").sprite.name);
        Assert.Equal("x1", Text("choujiangPanel/icon3/num"));

        Click(p, "choujiangPanel/buy");
        // Buying all records billing call 14 and tips a failure, giving nothing: hero 4 stays
        // unowned and the invincible count keeps only the picked card.
        Assert.Equal("doBilling_YD 14", LastBill);
        Assert.Equal("支付失败", TestGame.Tip());
        Assert.Equal(0, GameBean.heroBean[4].yongyou);
        Assert.Equal(life + 1, GameData.itemNum[(int)EConsumableType.Invincible]);
        Click(p, "choujiangPanel/close");
        Assert.False(Active("choujiangPanel"));
        Assert.True(Active("winPanel"));
    }

    [Fact]
    public void ADeadHeroPassesOnAndTheLastOneRevivesFor200DiamondsOrOpensTheDiamondPack()
    {
        // Hero 1 is owned besides hero 0, so the first death passes play to Pig_1 and only the
        // second opens the revive panel.
        var p = Level(1, false, false, null, 1);
        Die(p);
        Assert.Equal("Pig_1", Pig.name);
        Assert.Equal(U_STATE.IDLE, Pig.FSM.CurrentStateName);
        Assert.False(Active("fuhuoPanel"));
        Die(p);
        Assert.True(Active("fuhuoPanel"));

        // setDiamond adds its argument, so this leaves exactly 199, one short of the 200 a revive
        // costs.
        Diamond.Instance.setDiamond(199 - GameData.diamond);
        Click(p, "fuhuoPanel/fuhuoObj/fuhuo");
        // Short of diamonds, the revive opens the diamond pack and changes nothing else: panel
        // open, 199 diamonds, hero dead.
        Assert.True(Active("libaoPlane/libao1"));
        Assert.True(Active("fuhuoPanel"));
        Assert.Equal(199, GameData.diamond);
        Assert.False(Pig.IsAlive);
        Click(p, "libaoPlane/libao1/close");

        Diamond.Instance.setDiamond(1);
        // Copied first, since itemNum is compared afterwards against these counts.
        int[] items = (int[])GameData.itemNum.Clone();
        Click(p, "fuhuoPanel/fuhuoObj/fuhuo");
        p.Wait(0.5f);
        Assert.Equal(0, GameData.diamond);
        // The revive adds 2 to each item count; the array must hold exactly these two.
        Assert.Equal(new[] { items[0] + 2, items[1] + 2 }, GameData.itemNum);
        Assert.False(Active("fuhuoPanel"));
        Assert.False(Active("losePanel"));
        Assert.True(Pig.IsAlive);
        Assert.Equal(Pig.Props.MaxHP, Pig.Props.HP);
        p.Run("axis Horizontal 1");
        p.Wait(0.5f);
        Assert.Equal(U_STATE.RUN, Pig.FSM.CurrentStateName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ClosingTheReviveWithEveryHeroDeadOpensTheLosePanel()
    {
        var p = Level(1, false, false, null, 1);
        GameData.kaiguan_12 = 1;
        Die(p);
        Die(p);
        Click(p, "fuhuoPanel/fuhuoObj/close");
        p.Wait(0.5f);
        Assert.False(Active("fuhuoPanel"));
        Assert.True(Active("losePanel"));
        // Closing the revive with no hero left opens the lose panel and logs the failure to
        // analytics.
        Assert.Contains("OnFailed 1 角色死亡", TalkingDataGA.Calls);
        p.Wait(1);
        Assert.True(Active("losePanel/info/item2"));
        Assert.Equal(GameData.Instance.heroObj.dataArray[2].Name, Text("losePanel/info/item2/heroName"));

        // Leaves exactly 100 diamonds, which the first offer spends in full for 5 of itemNum[1].
        Diamond.Instance.setDiamond(100 - GameData.diamond);
        int shield = GameData.itemNum[1];
        Click(p, "losePanel/info/item0/buy");
        Assert.Equal(0, GameData.diamond);
        Assert.Equal(shield + 5, GameData.itemNum[1]);
        Assert.Equal("已拥有" + (shield + 5) + "个", Text("losePanel/info/item0/num"));
        // With 0 diamonds the second offer opens the diamond pack instead.
        Click(p, "losePanel/info/item1/buy");
        Assert.True(Active("libaoPlane/libao1"));
        Click(p, "libaoPlane/libao1/close");

        Click(p, "losePanel/info/item2/buy");
        // The hero offer records billing call 16 but leaves hero 2 unowned.
        Assert.Equal("doBilling_YD 16", LastBill);
        Assert.Equal(0, GameBean.heroBean[2].yongyou);
        Click(p, "losePanel/info/back");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("MapHUD")));
    }
}
