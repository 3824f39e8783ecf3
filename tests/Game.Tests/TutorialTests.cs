/*
 * Drives the game through a scripted test player to check the scenario dialogs and the tutorial
 * guide, from the first level through the lobby upgrade. TapThrough reads the shared scenario
 * canvas and taps each dialog line, and most tests enter the level through Tutorial first.
 * Progress is read from the static GameData.guideProgress and compared after each step. Tests also
 * set or change shared statics directly: server switches, hero ownership, registered resources and
 * saves. Most tests end by asserting that Engine.Errors stayed empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Path prefix for the scenario canvas. Every dialog and pointer lookup below is built from it.
    /// </summary>
    const string G = "FrameworkInit/ScenarioManager/ScenarioCanvas/";

    /// <summary>
    /// These properties read the scene each time they are used, so a wait can poll them until the
    /// dialog changes.
    /// </summary>
    static bool Open => Player.Find(G + "dialog").activeInHierarchy;
    static bool Pointing => Player.Find(G + "click").activeInHierarchy;
    static string Line => TestGame.Get<Text>(G + "dialog/dialogBox").text;
    /// <summary>
    /// Tested with activeSelf rather than activeInHierarchy, so it still reads true while the
    /// dialog itself is hidden. Callers therefore also check Open.
    /// </summary>
    static bool Finished => Player.Find(G + "dialog/next").activeSelf;

    /// <summary>Taps through the dialog that opens next: each line once it is written out.
    /// Returns "speaker|portrait|line" for every line shown.</summary>
    static List<string> TapThrough(Player p)
    {
        var shown = new List<string>();
        Assert.True(p.Until(() => Open));
        while (Open)
        {
            // Stops waiting either when the current line is done or when the dialog has closed
            // after the previous tap. The break below handles the second case.
            Assert.True(p.Until(() => Finished || !Open));
            if (!Open) break;
            p.Wait(0.3f);
            shown.Add(TestGame.Get<Text>(G + "dialog/name").text + "|" + TestGame.Get<Image>(G + "dialog/head").sprite.name + "|" + Line);
            // After the tap, two frames pass so the next line or the dialog's closing shows before
            // the loop checks Open again.
            p.Run("key Mouse0");
            p.Frames(2);
        }
        return shown;
    }

    /// <summary>From the title into the tutorial level; past its two opening dialogs if asked.</summary>
    static Player Tutorial(bool pastOpening = false)
    {
        var p = TestGame.Title();
        // the server's gold grab and lottery, which come before the win panel, switched off
        Assert.True(p.UntilServer(() => GameData.kaiguan_11 == 1));
        GameData.kaiguan_qiangjinbi_20 = GameData.kaiguan_11 = 0;
        p.Run("click Canvas/bottomPanel/yiyueduBox");
        p.Run("click Canvas/bottomPanel/enter");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("GameHUD")));
        if (pastOpening)
        {
            // The level opens with two dialogs in a row. The first is checked in detail by the
            // opening-dialog test.
            TapThrough(p);
            TapThrough(p);
        }
        return p;
    }

    /// <summary>
    /// Holds the horizontal axis at dir (1 walks right, -1 left) until done returns true, waiting
    /// up to seconds, then releases it. If the wait fails, the assert throws before the axis is
    /// reset.
    /// </summary>
    static void WalkUntil(Player p, float dir, System.Func<bool> done, float seconds = 8)
    {
        p.Run("axis Horizontal " + dir);
        Assert.True(p.Until(done, seconds));
        p.Run("axis Horizontal 0");
    }

    [Fact]
    public void OpeningDialogShowsItsLinesOneTapAtATimeThenRunsItsCallback()
    {
        var p = Tutorial();
        Assert.True(p.Until(() => Open, 5));
        Assert.True(LevelControl._Instance.isPause);
        // A tap while a line is being written fills it in and stays on it.
        p.Frames(3);
        Assert.NotEqual("哈哈哈！猪猪城的宝贝归我啦！", Line);
        p.Run("key Mouse0");
        Assert.Equal("哈哈哈！猪猪城的宝贝归我啦！", Line);
        Assert.Equal(new[]
        {
            "卡伦怪|kalunguai|哈哈哈！猪猪城的宝贝归我啦！", "卡伦怪|kalunguai|有本事就来追我呀！",
            "猪猪侠|zhuzhuxia|卡伦怪，站住！", "猪猪侠|zhuzhuxia|快把宝贝还回来！",
        }, TapThrough(p));
        Assert.Equal(1, GameData.guideProgress);
        Assert.False(LevelControl._Instance.isPause);
        Assert.True(p.Until(() => Player.Find("ItemSceneController/kalunguai") == null, 3));
        // Once the enemy has left the scene, a further dialog opens by itself.
        Assert.Equal("猪猪侠|zhuzhuxia|它往前面跑了！", TapThrough(p)[0]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AScenarioSavedWithWindowsLineEndsKeepsItsHyphensBlocksAndFields()
    {
        string text = File.ReadAllText(Path.Combine(Resources.Root, "Scenario.txt"));
        // Adds a hyphen inside a line and turns every newline into CR LF. The registered asset
        // replaces the file for this test, and the finally block removes it so other tests load
        // the original.
        Resources.Registered["Scenario"] = new TextAsset(text.Replace("宝贝归我啦", "宝贝-归我啦").Replace("\n", "\r\n"));
        try
        {
            var list = new LoadScenarioContent().SciList();
            // Scenario ids must run 0, 1, 2 … in file order, with no gaps.
            Assert.Equal(Enumerable.Range(0, list.Count), list.Select(s => s.id));
            Assert.Equal("开场", list[0].explain);
            Assert.Equal("kalunguai", list[0].contentList[0].audioClip);
            Assert.Equal("卡伦怪|kalunguai|哈哈哈！猪猪城的宝贝-归我啦！", TapThrough(Tutorial())[0]);
        }
        finally
        {
            Resources.Registered.Remove("Scenario");
        }
    }

    [Fact]
    public void TutorialTipsWaitForTheAttackAndJumpButtonsAndTheWinTakesBackTheLentHeroes()
    {
        var p = Tutorial(true);
        // During the tutorial every hero is marked owned. The checks after the win show that only
        // the first is kept.
        Assert.True(GameBean.heroBean.All(h => h.yongyou == 1));

        WalkUntil(p, 1, () => Open);
        Assert.EndsWith("点一下攻击键，打倒它！", TapThrough(p).Last());
        Assert.True(Pointing && LevelControl._Instance.isPause);
        // Pressing the real jump button while the attack tip points leaves progress at 1. Only the
        // pointed attack button moves it to 2.
        p.Run("click Canvas/bottomPanel/jump");
        Assert.Equal(1, GameData.guideProgress);
        p.Run("click " + G + "click/attack");
        Assert.Equal(2, GameData.guideProgress);
        Assert.False(Pointing || LevelControl._Instance.isPause);
        Assert.NotNull(Player.Find("Canvas/bottomPanel/attack"));

        WalkUntil(p, 1, () => Open);
        Assert.EndsWith("点一下跳跃键，跳过去！", TapThrough(p).Last());
        p.Run("click " + G + "click/jump");
        Assert.Equal(3, GameData.guideProgress);
        Assert.Equal(U_STATE.JUMP, GameManager.CurPigController.FSM.CurrentStateName);

        // The walk to the goal gets 30 seconds instead of the default 8, and the wait after it
        // gives the win panel time to appear.
        WalkUntil(p, 1, () => GameManager.CurPigController.FSM.CurrentStateName == U_STATE.WIN, 30);
        p.Wait(2.1f);
        Assert.True(Player.Find("Canvas/winPanel").activeInHierarchy);
        Assert.False(Player.Find("Canvas/winPanel/chongxinkaishi").activeSelf);
        Assert.Equal(100, GameData.guideProgress);
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, GameBean.heroBean.Select(h => h.yongyou));
        p.Run("click Canvas/winPanel/jixuyouxi");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("LobbyHUD")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HintAtTheNetPulsesBobisIconWhileTheHeroIsInside()
    {
        var p = Tutorial(true);
        var mark = Player.Find("Canvas/tabHero/hero2/xuanwo");
        WalkUntil(p, -1, () => mark.activeSelf);
        Assert.Equal("波比能爬网子", TestGame.Get<Text>("ItemSceneController/tips_bobi/tips/plane").text);
        // The scale is sampled twice, 0.2 seconds apart. A different value shows the icon is
        // pulsing, not just shown.
        float scale = mark.transform.localScale.x;
        p.Wait(0.2f);
        Assert.NotEqual(scale, mark.transform.localScale.x);
        WalkUntil(p, 1, () => !mark.activeSelf);
        Assert.Equal(1, GameData.guideProgress);
    }

    [Fact]
    public void LevelThreeLendsBobiThenChaorenqiangWhileTheHeroIsInTheirPrompts()
    {
        string save = TestGame.NewSave();
        // Starts from a save with guideProgress 200 and guanID 3, so level 3's own prompts run
        // instead of the first tutorial.
        File.WriteAllText(Path.Combine(save, "PlayerPrefs.txt"), "guideProgress\ti200\nguanID\ti3\n");
        var p = TestGame.Title(save);
        LoadLevel.loadLevel("Level_0_3");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("GameHUD")));
        p.Wait(1.5f);

        WalkUntil(p, 1, () => Open);
        Assert.Equal("波比|bobi|这段路让我来帮你！", TapThrough(p)[0]);
        Assert.Equal(210, GameData.guideProgress);
        Assert.Equal(2, GameManager.CurPigController.HeroID);
        p.Wait(0.5f);
        // While Bobi is lent, the hero tab bar sits lowered at -250.
        Assert.Equal(-250, ((RectTransform)Player.Find("Canvas/tabHero").transform).anchoredPosition.y);
        WalkUntil(p, 1, () => GameManager.CurPigController.HeroID == 0);
        WalkUntil(p, 1, () => Open);
        TapThrough(p);
        Assert.Equal(220, GameData.guideProgress);
        Assert.Equal(4, GameManager.CurPigController.HeroID);
        // Hero 4 is in use but still marked unowned, so it is lent and not given.
        Assert.Equal(0, GameBean.heroBean[4].yongyou);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LobbyGuideShowsDialogFiveThenForcesTheUpgradeAndReachesTwoHundred()
    {
        var p = TestGame.Title();
        // A progress of 100, the value left after the tutorial win, makes the lobby start its
        // guide.
        GameData.guideProgress = 100;
        LoadLevel.loadLevel("LobbyHUD");
        Assert.Equal("菲菲|feifei|用金币给英雄升级吧，点升级按钮！", TapThrough(p).Last());
        Assert.Equal(101, GameData.guideProgress);
        Assert.True(Pointing);
        p.Run("click " + G + "click/up");
        Assert.Equal(1, GameBean.heroBean[0].lv);
        Assert.NotNull(Player.Find("UICamera/Canvas/rightPanel/up"));
        Assert.Equal("菲菲|feifei|点开始游戏，去追卡伦怪吧！", TapThrough(p).Last());
        Assert.Equal(200, GameData.guideProgress);

        // A restart keeps the finished guide: progress under 106 would start the tutorial again.
        p = TestGame.Title(Application.persistentDataPath);
        Assert.Equal(200, GameData.guideProgress);
        Assert.Empty(Engine.Errors);
    }
}
