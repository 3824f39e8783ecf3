/*
 * Covers the game's exchanges with the phone SDK and the server from the title screen: billing
 * answers, the player identity, mails and notices, redeem codes that stay used across a server
 * restart, and the exit request on Escape. PublicSDKAndroid.Instance.Calls records SDK calls as
 * text, and a purchase is answered unpaid unless AnswerPaidForTest was called first.
 */
using System.Linq;
using mygame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PhoneTests
{
    [Fact]
    public void APurchaseAnswersUnpaidAndGrantsNothing()
    {
        var p = TestGame.Title();
        int gold = GameData.gold, shields = GameData.itemNum[1];
        p.Run("click Canvas/bottomPanel/qiandao");
        // quanbulingqu claims every sign-in day at once and goes through billing as product 14;
        // unpaid, neither gold nor item 1 changes.
        p.Run("click Canvas/qiandaoPanel/qiandaoObj/quanbulingqu");
        Assert.Equal("支付失败", TestGame.Tip());
        Assert.Equal(gold, GameData.gold);
        Assert.Equal(shields, GameData.itemNum[1]);
        Assert.Equal("doBilling_YD 14", PublicSDKAndroid.Instance.Calls.Last());
    }

    [Fact]
    public void APaidAnswerGrantsTheGoodsOfItsIndex()
    {
        var p = TestGame.Title();
        int gold = GameData.gold;
        // Sum of the type 0 rewards over the sign-in days, which a paid claim-all adds to gold in
        // one go.
        int all = GameData.Instance.qiandaoObj.dataArray.Where(d => d.Type == 0).Sum(d => d.Num);
        PublicSDKAndroid.Instance.AnswerPaidForTest();
        p.Run("click Canvas/bottomPanel/qiandao");
        p.Run("click Canvas/qiandaoPanel/qiandaoObj/quanbulingqu");
        Assert.Equal(gold + all, GameData.gold);
        Assert.Equal("购买成功", TestGame.Tip());
    }

    [Fact]
    public void IdentityFillsMyDataAndTheServerSendsMailsAndNotices()
    {
        var p = TestGame.Title();
        Assert.Equal("player1", MyData.myUid);
        Assert.Equal("1001", MyData.gameCid);
        Assert.True(p.UntilServer(() => GameData.mails.Count > 0 && GameData.noitce.Count > 0));
        Assert.Equal("补偿", GameData.mails[1].title);
        // getFujian turns the attachment into pairs, and the first pair is type 0 with 500,
        // matching the 500 gold LobbyPanelsTests gets from this mail.
        Assert.Equal(new[] { 0, 500 }, GameData.mails[1].getFujian()[0]);
        Assert.Contains("SetAccount player1", TalkingDataGA.Calls);
    }

    [Fact]
    public void ARedeemCodeIsGrantedOnceThenRefusedAfterARestart()
    {
        string save = TestGame.NewSave();
        var p = TestGame.Title(save);
        int gold = GameData.gold;
        // GetCdkKey is a coroutine, so it is started on SdkControl's instance, and the server's
        // answer adds 1000 gold.
        SdkControl._Instance.StartCoroutine(MyHttp.Instance.GetCdkKey("PIG2026"));
        Assert.True(p.UntilServer(() => GameData.gold == gold + 1000));
        // RestartServer passes the same used-codes file to the new server, so a fresh game on the
        // same save still gets the code refused.
        TestGame.RestartServer();
        p = TestGame.Title(save);
        SdkControl._Instance.StartCoroutine(MyHttp.Instance.GetCdkKey("PIG2026"));
        Assert.True(p.UntilServer(() => TestGame.Tip() == "兑换码已使用"));
        Assert.Equal(gold + 1000, GameData.gold);
    }

    [Fact]
    public void EscapeOnTheTitleScreenAsksThePhoneToExit()
    {
        var p = TestGame.Title();
        p.Run("key Escape");
        p.Run("wait 0.1");
        Assert.Equal("ExitWithUI", PublicSDKAndroid.Instance.Calls.Last());
    }
}
