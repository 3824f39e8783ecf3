/*
 * Drives the lobby's task, achievement, settings, mail and redeem-code panels through UI commands
 * on a running game, then checks gold, diamonds, saved prefs and which UI objects are showing.
 * Each test starts from EnterLobby, which goes through the title screen only after the local
 * server's first mails and a switch value have arrived, so every test needs that server to answer
 * within ten seconds. Click treats an empty result from the command runner as success. A click on
 * a hidden object instead returns text ending in "is not active", and several tests use that to
 * prove a reward button disappeared after one claim.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyPanelsTests
{
    /// <summary>
    /// Prefix for the lobby canvas; Click, Active and Text prepend it, so their path arguments are
    /// relative to that canvas.
    /// </summary>
    const string C = "UICamera/Canvas/";

    /// <summary>Runs frames, giving the server on this machine real time, until the condition holds.</summary>
    static void Answered(Player p, Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        // Polls real elapsed time rather than game time, because the server answers over the
        // network on its own clock. Each pass runs one frame and sleeps 2 ms, and after 10 s the
        // final assert fails the test instead of looping forever.
        while (!done() && clock.ElapsedMilliseconds < 10000) { p.Frames(1); Thread.Sleep(2); }
        Assert.True(done());
    }

    /// <summary>Past the guide, once the server has answered, from the title screen into the lobby.</summary>
    static Player EnterLobby(string save = null)
    {
        // A null save gives Start a fresh folder, so state carries over only when a caller passes
        // the same folder twice.
        var p = TestGame.Start(save);
        // Waits for both the mails and kaiguan_11 == 1 before touching the title screen, so the
        // lobby opens with server data already in GameData.
        Answered(p, () => GameData.mails.Count > 0 && GameData.kaiguan_11 == 1);
        // A guideProgress of 1000 skips the tutorial branch; TitleTests shows that without it,
        // enter loads Level_0_00 instead of the lobby.
        GameData.guideProgress = 1000;
        // The agreement box must be ticked first, otherwise enter only shows a tip and the game
        // stays on the title screen.
        p.Run("click Canvas/bottomPanel/yiyueduBox");
        p.Run("click Canvas/bottomPanel/enter");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("LobbyHUD")));
        // Half a second of game time passes before tests read or click anything in the lobby.
        p.Wait(0.5f);
        return p;
    }

    static void Click(Player p, string path) => Assert.Equal("", p.Run("click " + C + path));
    static bool Active(string path) => Player.Find(C + path).activeInHierarchy;
    static string Text(string path) => TestGame.Get<Text>(C + path).text;
    static string Tip => TestGame.Get<Text>("FrameworkInit/TipsCanvas/tips/Text").text;

    [Fact]
    public void AFinishedTaskPaysOnceAndRevealsItsFollowUp()
    {
        // Gold set to 1000 completes task 0, whose goal text then reads 1000/1000, and lights the
        // red dot on the task tab while list entry 8 is still hidden.
        var p = EnterLobby();
        Gold.Instance.setGold(1000);
        Assert.Equal("1000/1000", Text("chengjiuPanel/renwu/list/0/mubiao"));
        Assert.True(Active("chengjiuPanel/renwu/hongdian"));
        Assert.False(Active("chengjiuPanel/renwu/list/8"));

        int gold = GameData.gold;
        // Claiming pays 200 gold and 10 activity points, stores renwuLingqu0 = 1, clears the dot
        // and reveals entry 8, whose progress starts at 200 of 5000.
        Click(p, "chengjiuPanel/renwu/list/0/lingqu");
        Assert.Equal(gold + 200, GameData.gold);
        Assert.Equal(10, GameData.huoyuedu);
        Assert.Equal(1, PlayerPrefs.GetInt("renwuLingqu0"));
        Assert.False(Active("chengjiuPanel/renwu/hongdian"));
        Assert.True(Active("chengjiuPanel/renwu/list/8"));
        Assert.Equal("200/5000", Text("chengjiuPanel/renwu/list/8/mubiao"));
        // The second click finds the claim button hidden, so gold stays at the first +200; this is
        // the pays-once check.
        Assert.EndsWith("is not active", p.Run("click " + C + "chengjiuPanel/renwu/list/0/lingqu"));
        Assert.Equal(gold + 200, GameData.gold);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ChestsOpenAtTheirPointsOnceAcrossARestartAndAnAchievementPaysOnce()
    {
        string save = TestGame.NewSave();
        var p = EnterLobby(save);
        // 39 points is one short of the 40 that later opens huoyue1, so clicking it only lists its
        // rewards in downTips and leaves huoyueLingqu[1] at 0.
        GameData.huoyuedu = 39;
        int gold = GameData.gold;
        Click(p, "chengjiuPanel/huoyue1");
        Assert.Equal(0, GameData.huoyueLingqu[1]);
        Assert.Equal("金币+1000\n生命守护+1\n", TestGame.Get<Text>("FrameworkInit/TipsCanvas/downTips/Text").text);
        // Clicked twice, the first chest pays 500 gold only once and shows its tick, while the
        // second chest stays unticked.
        Click(p, "chengjiuPanel/huoyue0");
        Click(p, "chengjiuPanel/huoyue0");
        Assert.Equal(gold + 500, GameData.gold);
        Assert.True(Active("chengjiuPanel/huoyue0/duihao"));
        Assert.False(Active("chengjiuPanel/huoyue1/duihao"));

        // 10000 gold completes achievement 2, which pays 1000 once and then shows its claimed mark
        // in place of the button.
        Gold.Instance.setGold(10000);
        gold = GameData.gold;
        Assert.True(Active("chengjiuPanel/chengjiu/hongdian"));
        Click(p, "chengjiuPanel/chengjiu/list/2/lingqu");
        Assert.Equal(gold + 1000, GameData.gold);
        Assert.True(Active("chengjiuPanel/chengjiu/list/2/yilingqu"));
        Assert.EndsWith("is not active", p.Run("click " + C + "chengjiuPanel/chengjiu/list/2/lingqu"));
        Assert.Equal(gold + 1000, GameData.gold);

        // At 40 points the second chest opens; gold and item 0 are read after that payout, as the
        // baseline for the restart check.
        GameData.huoyuedu = 40;
        Click(p, "chengjiuPanel/huoyue1");
        (gold, int item) = (GameData.gold, GameData.itemNum[0]);
        // Re-entering with the same save folder starts the game again from disk, and clicking both
        // chests must change neither gold nor item 0.
        p = EnterLobby(save);
        Click(p, "chengjiuPanel/huoyue0");
        Click(p, "chengjiuPanel/huoyue1");
        Assert.Equal((gold, item), (GameData.gold, GameData.itemNum[0]));
    }

    [Fact]
    public void TheMusicToggleIsSavedAcrossARestart()
    {
        string save = TestGame.NewSave();
        var p = EnterLobby(save);
        // The settings button opens the panel that holds the music and sound toggles.
        Click(p, "bottomPanel/shezhi");
        // The toggle command returns the new state, and switching music off sets yinyue to 0.
        Assert.Equal("isOn=False", p.Run("toggle " + C + "shezhiPanel/shezhiObj/yinyue"));
        Assert.Equal(0, GameData.yinyue);

        // A second entry on the same save reloads yinyue and the music toggle as off, while the
        // sound-effects toggle stays on.
        EnterLobby(save);
        Assert.Equal(0, GameData.yinyue);
        Assert.False(TestGame.Get<Toggle>(C + "shezhiPanel/shezhiObj/yinyue").isOn);
        Assert.True(TestGame.Get<Toggle>(C + "shezhiPanel/shezhiObj/yinxiao").isOn);
    }

    [Fact]
    public void AMailsAttachmentIsPaidOnceWhenItClosesAndShowsNoSlotOfTheMailBefore()
    {
        var p = EnterLobby();
        // Adds mail id 3 after the server's mails. The list slots follow list order, so slot 1 is
        // the server's compensation mail and slot 2 is this one, whose attachment string gives one
        // slot showing x2.
        GameData.mails.Add(new MailData { id = 3, type = 1, title = "奖励", fromName = "管理员", context = "奖励", createDate = 1765670400000, fujian = "4,2" });
        Click(p, "bottomPanel/shezhi");
        Assert.Equal("标题：补偿", Text("shezhiPanel/shezhiObj/youjian/1/title"));
        Click(p, "shezhiPanel/shezhiObj/youjian/1/open");
        Assert.Equal("发件人：管理员", Text("openmailPanel/openmailObj/info/fromName"));
        Assert.Equal("x20", Text("openmailPanel/openmailObj/fujian/fujian1/num"));
        int gold = GameData.gold, diamond = GameData.diamond;
        // Closing the open mail with wozhidaole pays its attachments, 500 gold and 20 diamonds,
        // and records the mail's id as "2" in oldMailIDs.
        Click(p, "openmailPanel/openmailObj/wozhidaole");
        Assert.Equal(gold + 500, GameData.gold);
        Assert.Equal(diamond + 20, GameData.diamond);
        Assert.Equal("2", PlayerPrefs.GetString("oldMailIDs"));

        // Half a second of game time passes before the mail is opened again.
        p.Wait(0.5f);
        Click(p, "shezhiPanel/shezhiObj/youjian/1/open");
        // Reopening the mail and pressing lingqu pays nothing more, and the list marks the slot as
        // read.
        Click(p, "openmailPanel/openmailObj/lingqu");
        Assert.Equal(gold + 500, GameData.gold);
        Assert.True(Active("shezhiPanel/shezhiObj/youjian/1/yidu"));

        p.Wait(0.5f);
        // The next mail has a single attachment, so the second attachment slot left visible by the
        // previous mail must be hidden again.
        Click(p, "shezhiPanel/shezhiObj/youjian/2/open");
        Assert.Equal("x2", Text("openmailPanel/openmailObj/fujian/fujian0/num"));
        Assert.False(Active("openmailPanel/openmailObj/fujian/fujian1"));
    }

    [Fact]
    public void AnEmptyCodeIsRefusedAndAValidOneRedeemedOnce()
    {
        var p = EnterLobby();
        Click(p, "bottomPanel/shezhi");
        Click(p, "shezhiPanel/shezhiObj/duihuanButton");
        // With the input empty, redeem is refused with a tip before anything is sent.
        Click(p, "duihuanPanel/duihuanObj/duihuan");
        Assert.Equal("请输入兑换码！", Tip);

        int diamond = GameData.diamond;
        // type fills the input field; the redeem request then goes to the server, so its result is
        // awaited in real time.
        p.Run("type " + C + "duihuanPanel/duihuanObj/input GEM100");
        Click(p, "duihuanPanel/duihuanObj/duihuan");
        Answered(p, () => GameData.diamond == diamond + 100);
        Assert.Equal("钻石+100", Tip);
        // Redeeming the same code again brings the server's used-code tip and no second 100
        // diamonds.
        Click(p, "duihuanPanel/duihuanObj/duihuan");
        Answered(p, () => Tip == "兑换码已使用");
        Assert.Equal(diamond + 100, GameData.diamond);
    }
}
