/*
 * Exercises the lobby screen: the entrance layout and notice, hero selection and model, upgrades,
 * billing through the phone SDK, the stamina purchase, the shop and the packs. Enter writes a
 * PlayerPrefs.txt into a fresh save folder before the game starts, so each test sets its starting
 * diamonds, stamina or owned heroes through extra pref lines; MapTests reuses it. Billing calls
 * are read from PublicSDKAndroid.Instance.Calls. Purchases grant goods only after
 * AnswerPaidForTest; until then the tests see them answered unpaid.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    const string C = "UICamera/Canvas/";

    /// <summary>From the title screen into the lobby, on a save past the tutorial with the given prefs.</summary>
    public static Player Enter(string prefs = "")
    {
        string save = TestGame.NewSave();
        // Each line is a key, a tab and a typed value. The caller's lines follow the guide
        // progress line, so a test can set any pref before the game reads the file.
        File.WriteAllText(Path.Combine(save, "PlayerPrefs.txt"), "guideProgress\ti200\n" + prefs);
        var p = TestGame.Title(save);
        // Waits for the notice list from the server, because the lobby shows it on opening.
        p.UntilServer(() => GameData.noitce.Count > 0);
        p.Run("click Canvas/bottomPanel/yiyueduBox");
        p.Run("click Canvas/bottomPanel/enter");
        p.Until(() => SceneManager.LoadedNames.Contains("LobbyHUD"));
        p.Wait(0.5f);
        return p;
    }

    static bool Active(string path) => Player.Find(C + path).activeInHierarchy;

    [Fact]
    public void LobbySlidesInWithTheNoticeThenStartsTheMapOrOffersTheHerosPack()
    {
        var p = Enter();
        // -42 is the y position of the top bar after it slides in.
        Assert.Equal(-42, ((RectTransform)Player.Find(C + "tobPanel").transform).anchoredPosition.y);
        Assert.StartsWith(GameData.noitce[0], TestGame.Get<Text>(C + "gonggaoPanel/gonggaoObj/text").text);
        p.Run("click " + C + "gonggaoPanel/gonggaoObj/close");
        p.Wait(0.5f);
        Assert.False(Active("gonggaoPanel"));

        // Selecting hero3 makes start open pack libao4 instead of the map. Closing the pack resets
        // heroID to 0, so the second start loads MapHUD.
        p.Run("click " + C + "leftPanel/hero3");
        p.Run("click " + C + "bottomPanel/start");
        Assert.True(Active("libaoPlane/libao4"));
        p.Run("click " + C + "libaoPlane/libao4/close");
        Assert.Equal(0, LobbyHUDControl.Instance.heroID);
        p.Run("click " + C + "bottomPanel/start");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("MapHUD")));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Next always returns the top of the range, max - 1, which fixes the lobby's random pack
    /// choice for the test.
    /// </summary>
    class Last : System.Random { public override int Next(int min, int max) => max - 1; }

    [Fact]
    public void PackOfferReachesTheFourthHero()
    {
        var p = Enter();
        // With kaiguan_moni_17 set and the random pick forced to its highest value, openLibao
        // shows libao5.
        GameData.kaiguan_moni_17 = 1;
        LobbyHUDControl.Instance.rand = new Last();
        zhujiemian.Instance.openLibao();
        Assert.True(Active("libaoPlane/libao5"));
    }

    [Fact]
    public void HeroIconsSwapTheModelAndKeepOnlyAnOwnedChoice()
    {
        // The prefs mark hero 1 as owned but not hero 2. Selecting hero2 swaps the shown model and
        // offers buy, but leaves GameData.heroID at 1.
        var p = Enter("heroYongyou1\ti1\n");
        p.Run("click " + C + "leftPanel/hero1");
        Assert.Equal(1, GameData.heroID);
        p.Run("click " + C + "leftPanel/hero2");
        Assert.Equal(1, GameData.heroID);
        Assert.True(Active("rightPanel/buy"));
        Assert.True(LobbyHUDControl.Instance.heroMoxing[2].activeSelf);
        Assert.False(LobbyHUDControl.Instance.heroMoxing[1].activeSelf);

        var model = LobbyHUDControl.Instance.heroMoxing[2].GetComponent<ClickMe>();
        // Dragging 30 units turns the model to y=330, that is 360 minus 30.
        Assert.Equal("rotation y=330", p.Run("drag UIHero(Clone)/hero2 30"));
        p.Run("tap UIHero(Clone)/hero2");
        p.Run("tap UIHero(Clone)/hero2");
        Assert.Equal("zhaopai", model.GetComponent<Animation>().Playing);
    }

    [Fact]
    public void UpgradePaysGoldBelowNineThenDiamondsAndOpensThePackWhenShort()
    {
        // With 60 diamonds, the first upgrade at level 0 is paid in gold, leaving 700, and moves
        // achievement 7 and task 5 forward by one.
        var p = Enter("Diamond\ti60\n");
        p.Run("click " + C + "rightPanel/up");
        Assert.Equal(1, GameBean.heroBean[0].lv);
        Assert.Equal(700, GameData.gold);
        Assert.Equal(1, GameBean.chengjiuBean[7].jindu);
        Assert.Equal(1, GameBean.renwuBean[5].jindu);

        // From level 9 the upgrade costs 50 diamonds (60 down to 10), reaches level 10 and hides
        // the upgrade button.
        GameBean.heroBean[0].lv = 9;
        p.Run("click " + C + "rightPanel/up");
        Assert.Equal(10, GameBean.heroBean[0].lv);
        Assert.Equal((700, 10), (GameData.gold, GameData.diamond));
        Assert.False(Active("rightPanel/up"));

        // Reselecting hero 0 at level 8 shows the button again. Below level 9 the cost is gold,
        // and 700 is short of it, so the level stays 8 and pack libao0 opens.
        GameBean.heroBean[0].lv = 8;
        p.Run("click " + C + "leftPanel/hero1");
        p.Run("click " + C + "leftPanel/hero0");
        p.Run("click " + C + "rightPanel/up");
        Assert.Equal(8, GameBean.heroBean[0].lv);
        Assert.True(Active("libaoPlane/libao0"));
    }

    [Fact]
    public void InstantMaxLevelAndHeroPurchaseGoThroughBillingAndNeedPayment()
    {
        var p = Enter();
        // yijianmanji bills product 15. Answered unpaid, it shows a failure tip and the level
        // stays 0; after AnswerPaidForTest the same click sets level 10.
        p.Run("click " + C + "rightPanel/yijianmanji");
        Assert.Equal("doBilling_YD 15", PublicSDKAndroid.Instance.Calls.Last());
        Assert.Equal("支付失败", TestGame.Tip());
        Assert.Equal(0, GameBean.heroBean[0].lv);
        PublicSDKAndroid.Instance.AnswerPaidForTest();
        p.Run("click " + C + "rightPanel/yijianmanji");
        Assert.Equal(10, GameBean.heroBean[0].lv);

        p.Run("click " + C + "leftPanel/hero2");
        p.Run("click " + C + "rightPanel/buy");
        // Buying unowned hero 2 bills product 16 and, while unpaid, grants nothing.
        Assert.Equal("doBilling_YD 16", PublicSDKAndroid.Instance.Calls.Last());
        Assert.Equal(0, GameBean.heroBean[2].yongyou);

        // With kaiguan_hero_RmbOrGold at 1 the hero is bought with gold instead: 10000 gold goes
        // to 0, the hero becomes owned and the upgrade button appears.
        GameData.kaiguan_hero_RmbOrGold = 1;
        GameData.gold = 10000;
        p.Run("click " + C + "rightPanel/buy");
        Assert.Equal((1, 0), (GameBean.heroBean[2].yongyou, GameData.gold));
        Assert.True(Active("rightPanel/up"));
    }

    [Fact]
    public void StaminaCostsRisingDiamondsAndCapsAtThirty()
    {
        // Starting at 25 stamina and 500 diamonds, the first buy costs 200, fills stamina to 30,
        // counts one purchase and raises the next price to 220.
        var p = Enter("Tili\ti25\nDiamond\ti500\n");
        p.Run("click " + C + "tobPanel/tili/add");
        Assert.Equal("200", TestGame.Get<Text>(C + "tiliPlane/tiliObj/price").text);
        p.Run("click " + C + "tiliPlane/tiliObj/buy");
        p.Wait(0.5f);
        Assert.Equal((30, 300, 1), (GameData.tili, GameData.diamond, GameData.buyTiliCishu));
        Assert.Equal("30/30", TestGame.Get<Text>(C + "tobPanel/tili").text);
        Assert.Equal("300", TestGame.Get<Text>(C + "tobPanel/diamond").text);
        Assert.Equal("220", TestGame.Get<Text>(C + "tiliPlane/tiliObj/price").text);
        // At 30 stamina the buy is refused with a tip and the diamonds stay at 300.
        p.Run("click " + C + "tiliPlane/tiliObj/buy");
        Assert.Equal(300, GameData.diamond);
        Assert.Equal("体力已满，无需购买", TestGame.Tip());

        // With stamina at 0 and buyTiliCishu at 20, a buy changes neither stamina nor diamonds.
        GameData.tili = 0;
        GameData.buyTiliCishu = 20;
        p.Run("click " + C + "tiliPlane/tiliObj/buy");
        Assert.Equal((0, 300), (GameData.tili, GameData.diamond));
    }

    [Fact]
    public void ShopMoneyItemsAreBilled()
    {
        var p = Enter();
        // diamond/add opens the shop on its diamond tab, and switching tabs hides the diamond
        // plane and then shows it again.
        p.Run("click " + C + "tobPanel/diamond/add");
        Assert.True(Active("shopPlane/diamondPlane"));
        p.Run("toggle " + C + "shopPlane/tabs/gold");
        Assert.False(Active("shopPlane/diamondPlane"));
        p.Run("toggle " + C + "shopPlane/tabs/diamond");
        // diamond2 bills product 6 and adds 240 diamonds only after AnswerPaidForTest.
        p.Run("click " + C + "shopPlane/diamondPlane/diamond2");
        Assert.Equal("doBilling_YD 6", PublicSDKAndroid.Instance.Calls.Last());
        Assert.Equal(0, GameData.diamond);
        PublicSDKAndroid.Instance.AnswerPaidForTest();
        p.Run("click " + C + "shopPlane/diamondPlane/diamond2");
        Assert.Equal(240, GameData.diamond);
    }

    [Fact]
    public void NewbiePackNeedsPaymentAndSellsOnce()
    {
        var p = Enter();
        p.Run("click " + C + "bottomPanel/libao2");
        // Unpaid, the newbie pack's buy leaves xinshoulibao at 0 and gold at 1000, and the pack
        // stays open.
        p.Run("click " + C + "libaoPlane/libao7/buy");
        Assert.Equal((0, 1000), (GameData.xinshoulibao, GameData.gold));
        Assert.True(Active("libaoPlane/libao7"));

        PublicSDKAndroid.Instance.AnswerPaidForTest();
        // Paid, the buy adds 1000 gold, sets xinshoulibao to 1 and hides both the pack and its
        // lobby button.
        p.Run("click " + C + "libaoPlane/libao7/buy");
        Assert.Equal((1, 2000), (GameData.xinshoulibao, GameData.gold));
        Assert.False(Active("bottomPanel/libao2"));
        Assert.False(Active("libaoPlane"));
        // Asking the shop to open pack 3 afterwards adds no billing call.
        int calls = PublicSDKAndroid.Instance.Calls.Count;
        Shop.Instance.openLibao(3);
        Assert.Equal(calls, PublicSDKAndroid.Instance.Calls.Count);
    }

    [Fact]
    public void FreePackIsGrantedWithoutBilling()
    {
        var p = Enter();
        int calls = PublicSDKAndroid.Instance.Calls.Count;
        // Pack 8 gives 100 gold, 10 diamonds and one of each item, makes no billing call and then
        // closes.
        Libao.Instance.openLibao(8);
        p.Run("click " + C + "libaoPlane/libao8/buy");
        Assert.Equal((1100, 10), (GameData.gold, GameData.diamond));
        Assert.Equal(new[] { 1, 1 }, GameData.itemNum);
        Assert.Equal(calls, PublicSDKAndroid.Instance.Calls.Count);
        Assert.False(Active("libaoPlane"));
    }
}
