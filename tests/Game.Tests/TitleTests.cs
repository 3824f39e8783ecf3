/*
 * Tests the title screen: a sign-in claim read back after a restart, the agreement panel that
 * opens only on a save's first run, the enter button's need for the agreement tick and its choice
 * between tutorial and lobby by guide progress, and once-per-day sign-in that reopens after the
 * server date is fetched again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void AClaimMadeAtOnceIsReadBackAfterARestart()
    {
        string save = TestGame.NewSave();
        var p = TestGame.Start(save);
        // lingqu is called before the server has answered, and the one second wait comes before
        // the game restarts on the same folder.
        qiandao.Instance.lingqu();
        int gold = GameData.gold;
        p.Run("wait 1");

        TestGame.Title(save);
        Assert.Equal(gold, GameData.gold);
        Assert.Equal((1, 1), (GameData.qiandaoNum, GameData.jinriqiandao));
        Assert.False(Player.Find("Canvas/qiandaoPanel/qiandaoObj/day0/lingqu").activeSelf);
    }

    [Fact]
    public void AgreementOpensOnTheFirstRunOnly()
    {
        string save = TestGame.NewSave();
        var p = TestGame.Title(save);
        // After 7.5 s the agreement panel is open and the bottom bar rests at y 240.
        p.Run("wait 7.5");
        Assert.True(Player.Find("Canvas/xieyiPanel").activeSelf);
        Assert.Equal(240, ((RectTransform)Player.Find("Canvas/bottomPanel").transform).anchoredPosition.y, 1);
        p.Run("click Canvas/xieyiPanel/close");
        Assert.False(Player.Find("Canvas/xieyiPanel").activeSelf);

        p = TestGame.Title(save);
        // The second run on the same save waits 7.2 s and the panel stays closed.
        p.Run("wait 7.2");
        Assert.False(Player.Find("Canvas/xieyiPanel").activeSelf);
    }

    [Fact]
    public void EnterNeedsTheTickThenGoesToTheTutorialOrTheLobby()
    {
        var p = TestGame.Title();
        p.Run("click Canvas/bottomPanel/enter");
        Assert.Equal("请先同意用户协议", TestGame.Tip());
        Assert.Contains("StartHUD", SceneManager.LoadedNames);

        p.Run("click Canvas/bottomPanel/yiyueduBox");
        p.Run("click Canvas/bottomPanel/enter");
        // With guide progress unchanged, enter sets the tutorial level Level_0_00 and goes through
        // the loading screen.
        Assert.Equal("Level_0_00", LoadLevel.sceneName);
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("LoadingHUD")));

        p = TestGame.Title();
        // At 1000 the title is still loaded after the 1.5 s wait, and the lobby must appear within
        // one more second.
        GameData.guideProgress = 1000;
        p.Run("click Canvas/bottomPanel/yiyueduBox");
        p.Run("click Canvas/bottomPanel/enter");
        p.Run("wait 1.5");
        Assert.Contains("StartHUD", SceneManager.LoadedNames);
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("LobbyHUD"), 1));
    }

    [Fact]
    public void SignInPaysOncePerDay()
    {
        var p = TestGame.Title();
        int gold = GameData.gold;
        int day0 = GameData.Instance.qiandaoObj.dataArray[0].Num;
        p.Run("click Canvas/bottomPanel/qiandao");
        p.Run("click Canvas/qiandaoPanel/qiandaoObj/day0/lingqu");
        Assert.Equal(gold + day0, GameData.gold);

        // Calling lingqu again on the same day only shows a tip and pays nothing.
        qiandao.Instance.lingqu();
        Assert.Equal("今日已领取", TestGame.Tip());
        Assert.Equal(gold + day0, GameData.gold);

        // Resetting severTime and starting GetCS again ends with jinriqiandao back at 0, after
        // which day 1 can be claimed and qiandaoNum reaches 2.
        GameData.severTime = "01/01/2016";
        SdkControl._Instance.StartCoroutine(MyHttp.Instance.GetCS());
        Assert.True(p.UntilServer(() => GameData.jinriqiandao == 0));
        Assert.Equal("", p.Run("click Canvas/qiandaoPanel/qiandaoObj/day1/lingqu"));
        Assert.Equal(2, GameData.qiandaoNum);
    }
}
