/*
 * Checks the level map reached from the lobby's start button: the markers and position indicator,
 * which levels a tap may open, the item shop in the level panel, starting a level, and the star
 * chests. Map reuses LobbyTests.Enter, so each test sets saved stars, stamina, diamonds or owned
 * heroes as pref lines, with LevelStarN keyed by level N. Marker N lives at Map/x_N, while panel
 * controls sit under Canvas.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    const string Panel = "Canvas/levelInfoPanel";

    static Player Map(string prefs = "")
    {
        var p = LobbyTests.Enter(prefs);
        p.Run("click UICamera/Canvas/bottomPanel/start");
        p.Until(() => SceneManager.LoadedNames.Contains("MapHUD"));
        // Two extra frames run after MapHUD loads, before any marker is read.
        p.Frames(2);
        return p;
    }

    static bool Active(string path) => Player.Find(path).activeInHierarchy;

    [Fact]
    public void MarkersShowTheSavedStarsAndTheIndicatorStandsOnTheLastReached()
    {
        // Stars are saved for levels 0 to 2. Marker 2 is the last one reached, so the indicator
        // stands there, and marker 3 is locked with no stars shown.
        var p = Map("LevelStar0\ti4\nLevelStar1\ti2\nLevelStar2\ti1\n");
        Assert.True(Active("Map/x_0/tongguan"));
        Assert.True(Active("Map/x_2/kai"));
        Assert.True(Active("Map/x_3/suo"));
        Assert.False(Active("Map/x_3/star"));
        var lit = Enumerable.Range(0, 3).Select(j => Player.Find("Map/x_1/star/star" + j).GetComponent<MeshRenderer>().material.name);
        Assert.Equal(new[] { "star1", "star2", "star2" }, lit);
        Assert.Equal(Player.Find("Map/x_2").transform.position, Player.Find("Map/current").transform.position);
        Assert.Equal("4", TestGame.Get<Text>("Canvas/buttomPanel/yihuodeStar").text);

        p.Run("click Canvas/topPanel/back");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("LobbyHUD")));
    }

    [Fact]
    public void TapRefusesLevelsPastTheLastReachedAndOpensTheOthersPanel()
    {
        var p = Map("LevelStar1\ti1\n");
        // Only level 1 has stars, so marker 2 lies past the last one reached: the tap shows a tip
        // and leaves the panel closed.
        p.Run("tap Map/x_2");
        Assert.False(Active(Panel));
        Assert.Equal("请先通关第2关", TestGame.Tip());

        // Tapping marker 1 sets guanID and the map id to 1. The panel numbers levels from one, so
        // index 1 appears as 第2关.
        p.Run("tap Map/x_1");
        Assert.True(Active(Panel));
        Assert.Equal((1, 1), (GameData.guanID, GameRunSetting.getMapId()));
        Assert.Equal("第2关", TestGame.Get<Text>(Panel + "/levelInfoObj/guanqia").text);
        Assert.Equal("得分到达300以上", TestGame.Get<Text>(Panel + "/levelInfoObj/renwu1/mubiao").text);
        Assert.Equal("220", TestGame.Get<Text>(Panel + "/levelInfoObj/renwu1/num").text);
    }

    [Fact]
    public void PanelSellsItemsForDiamondsAndBillsTheNextHerosOwnId()
    {
        var p = Map("Diamond\ti150\nheroYongyou1\ti1\n");
        // Item 0 costs 100 diamonds (150 down to 50) and adds 5 to itemNum[1]. Item 1 is not
        // bought with 50 left, so itemNum[0] stays 0 and pack libao1 opens.
        p.Run("click Canvas/mapScrollView/0");
        p.Run("click " + Panel + "/levelInfoObj/item0/buy");
        Assert.Equal((50, 5), (GameData.diamond, GameData.itemNum[1]));
        p.Run("click " + Panel + "/levelInfoObj/item1/buy");
        Assert.Equal((50, 0), (GameData.diamond, GameData.itemNum[0]));
        Assert.True(Active("Canvas/libaoPlane/libao1"));
        p.Run("click Canvas/libaoPlane/libao1/close");

        // buyItem(2) bills product 16, the same id the lobby's hero 2 purchase uses, and while
        // unpaid hero 2 stays unowned.
        LevelScript.Instance.buyItem(2);
        Assert.Equal("doBilling_YD 16", PublicSDKAndroid.Instance.Calls.Last());
        Assert.Equal(0, GameBean.heroBean[2].yongyou);
    }

    [Fact]
    public void StartSpendsOneStaminaAndAsksForTheLevel()
    {
        var p = Map("LevelStar1\ti1\n");
        p.Run("tap Map/x_1");
        // Starting costs one stamina (30 down to 29), advances achievement 4 and sets the next
        // scene to Level_0_ followed by the level index.
        p.Run("click " + Panel + "/levelInfoObj/start");
        p.Wait(1.5f);
        Assert.Equal(29, GameData.tili);
        Assert.Equal(1, GameBean.chengjiuBean[4].jindu);
        Assert.Equal("Level_0_1", LoadLevel.sceneName);
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("Level_0_1")));
    }

    [Fact]
    public void StartWithoutStaminaOpensTheStaminaShop()
    {
        // With stamina at 0, start opens the stamina shop and the next scene name stays MapHUD.
        var p = Map("Tili\ti0\n");
        p.Run("tap Map/x_0");
        p.Run("click " + Panel + "/levelInfoObj/start");
        p.Wait(1.5f);
        Assert.True(Active("Canvas/tiliPlane"));
        Assert.Equal((0, "MapHUD"), (GameData.tili, LoadLevel.sceneName));
    }

    [Fact]
    public void StarChestPaysOnce()
    {
        // Builds 18 pref lines that give levels 0 to 17 three stars each, 54 stars in all.
        var p = Map(string.Concat(Enumerable.Range(0, 18).Select(i => "LevelStar" + i + "\ti3\n")));
        p.Run("click Canvas/buttomPanel/box1");
        Assert.Equal(1000, GameData.gold);
        p.Run("click Canvas/buttomPanel/box0");
        // box0 pays 2000 gold and 20 diamonds once and sets mapJiangli[0] to 1, and its claimed
        // mark then shows.
        Assert.Equal((3000, 20, 1), (GameData.gold, GameData.diamond, GameData.mapJiangli[0]));
        Assert.True(Active("Canvas/buttomPanel/box0/yilingqu"));
        p.Run("click Canvas/buttomPanel/box0");
        Assert.Equal((3000, 20), (GameData.gold, GameData.diamond));
    }
}
