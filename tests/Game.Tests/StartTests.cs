/*
 * Checks the path from FrameworkInit to the title scene, the cover hero's run, jump and win
 * sequence within game-time limits, and the loading screen, which shows a tip and fills its bar
 * before the target scene replaces it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void FrameworkInitLeadsToTheStartScene()
    {
        var p = TestGame.Start();
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("StartHUD")));
        Assert.Contains("Root", SceneManager.LoadedNames);
        Assert.NotNull(Player.Find("FrameworkInit/GameData"));
        Assert.NotNull(Player.Find("Canvas/bottomPanel/enter"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCoverHeroRunsJumpsAndLandsOnTheTitle()
    {
        var p = TestGame.Start();
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("StartHUD")));
        var hero = TestGame.Get<Animation>("coverHero");
        // The limits of 5, 3 and 3 seconds are game time counted in frame steps, and each one
        // starts after the previous animation was seen.
        Assert.True(p.Until(() => hero.Playing == "run", 5));
        Assert.True(p.Until(() => hero.Playing == "jump", 3));
        Assert.True(p.Until(() => hero.Playing == "Win", 3));
        Assert.Equal(1, hero.transform.position.y, 2);
    }

    [Fact]
    public void LoadingScreenShowsATipAndFillsUntilTheTargetIsIn()
    {
        var p = TestGame.Start();
        p.Until(() => SceneManager.LoadedNames.Contains("StartHUD"));
        // Reloading StartHUD itself still passes through LoadingHUD, so the loading bar can be
        // watched.
        LoadLevel.loadLevel(LoadLevel.SceneName.StartHUD.ToString());
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("LoadingHUD")));
        p.Frames(1);
        var tip = TestGame.Get<Text>("Canvas/Tips").text;
        Assert.StartsWith("温馨提示：", tip);
        var bar = TestGame.Get<Image>("Canvas/jindutiao");
        float first = bar.fillAmount;
        p.Frames(2);
        // The fill has grown two frames later, and once StartHUD is in, LoadingHUD is no longer
        // loaded.
        Assert.True(bar.fillAmount > first);
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("StartHUD")));
        Assert.DoesNotContain("LoadingHUD", SceneManager.LoadedNames);
    }
}
