using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>Boots, sets what the map sets, loads the level through the loading scene and waits for the entrance to end.</summary>
    static Player Level(int heroID = 0, int guanID = 0, bool ownAll = true)
    {
        var p = TestGame.Title();
        GameData.guideProgress = 100;
        // Heroes 1 to 4 are owned when ownAll is true, otherwise only the chosen one; hero 0 is
        // left as it is by the loop.
        for (int i = 1; i < 5; i++) GameBean.heroBean[i].yongyou = ownAll || i == heroID ? 1 : 0;
        return p.EnterLevel(guanID, heroID);
    }

    static Bear0Controller Pig => GameManager.CurPigController;
    static U_STATE State => Pig.FSM.CurrentStateName;
    static string Text(string path) => TestGame.Get<Text>(path).text;
    static bool Active(string path) => Player.Find(path).activeInHierarchy;
    static bool Playing(string effect) => Pig.EffectPlayer.transform.Find(effect).GetComponent<ParticleSystem>().isPlaying;

    /// <summary>Stands in for an enemy: counts the damage it is dealt.</summary>
    class Target : MyEnemy
    {
        /// <summary>
        /// Sum of every bearAtk received; the base method is not called, so only this sum changes.
        /// </summary>
        public int taken;
        public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir) { taken += bearAtk; }
    }

    static Target EnemyAt(float dx)
    {
        var go = new GameObject("target");
        go.transform.position = Pig.transform.position + new Vector3(dx, 0, 0);
        // A CharacterController, centred one unit up, gives the target a collider at hero height
        // for attacks to hit.
        go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        return go.AddComponent<Target>();
    }

    [Fact]
    public void LevelStartPlacesTheChosenHeroWithItsEntranceAndLaysOutTheHud()
    {
        var p = TestGame.Title();
        GameData.guideProgress = 100;
        // Hero 2 is chosen and owned, then Level_0_0 is loaded directly instead of through the
        // helper.
        GameData.heroID = 2;
        GameBean.heroBean[2].yongyou = 1;
        LoadLevel.loadLevel("Level_0_0");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("GameHUD")));
        p.Wait(0.6f);
        // After 0.6 s hero 2 stands at startPoint in RUCHANG with exactly one hero object active,
        // and then it must go IDLE.
        Assert.Equal("Pig_2", Pig.name);
        Assert.Equal(Player.Find("startPoint").transform.position, Pig.transform.position);
        Assert.Equal(U_STATE.RUCHANG, State);
        Assert.Equal("bobi_zhaopai", Pig.m_animation.Playing);
        Assert.Single(GameManager.Instance.PigControllers, c => c.gameObject.activeSelf);
        Assert.True(p.Until(() => State == U_STATE.IDLE));

        Assert.Equal("等级 1", Text("Canvas/topPanel/heroLv"));
        Assert.Equal("分数 0", Text("Canvas/topPanel/count"));
        var row = GameData.Instance.heroObj.dataArray[2];
        // HP bar fill is Hp[0] over the last Hp entry, times Hpmax; Hp of 100 … 200 with Hpmax 1
        // gives 0.5.
        Assert.Equal((float)row.Hp[0] / row.Hp[row.Hp.Length - 1] * row.Hpmax, TestGame.Get<Image>("Canvas/topPanel/heroHp").fillAmount, 2);
        Assert.Equal("击杀怪物数量0/3个", Text("Canvas/leftPanel/mubiao1/text"));
        // The current hero's tab is at full scale, and hero1's tab is not plain white.
        Assert.Equal(1, Player.Find("Canvas/tabHero/hero2").transform.localScale.x);
        Assert.NotEqual(Color.white, TestGame.Get<Image>("Canvas/tabHero/hero1").color);
        // setMubiao(2, 40) shows a score of 40 once 25 frames have passed.
        GameHUDControl.Instance.setMubiao(2, 40);
        p.Frames(25);
        Assert.Equal("分数 40", Text("Canvas/topPanel/count"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachSkillIdOpensItsOwnPanel()
    {
        Level(0);
        var hud = GameHUDControl.Instance;
        // Three dummy panels replace the skill list; openSkill(id) activates skill[id] and leaves
        // the others as they are, so opening 1 after 2 leaves both active.
        hud.skill = new[] { new GameObject("zhadan"), new GameObject("gedang"), new GameObject("jisika") };
        foreach (var s in hud.skill) s.SetActive(false);
        hud.openSkill(2);
        Assert.Equal(new[] { false, false, true }, hud.skill.Select(s => s.activeSelf));
        hud.openSkill(1);
        Assert.Equal(new[] { false, true, true }, hud.skill.Select(s => s.activeSelf));
    }

    /// <summary>
    /// Heroes 0 and 4 strike with the attack1 effect and their weapon; heroes 1 to 3 fire the named
    /// projectile, which must appear ahead of the hero.
    /// </summary>
    [Theory]
    [InlineData(0, "attack1")]
    [InlineData(1, "ChongjiBo(Clone)")]
    [InlineData(2, "FeiDao(Clone)")]
    [InlineData(3, "PaoDan(Clone)")]
    [InlineData(4, "attack1")]
    public void EachHeroRunsJumpsAndAttacks(int hero, string attack)
    {
        var p = Level(hero);
        p.Run("axis Horizontal 1");
        p.Wait(0.5f);
        Assert.Equal(U_STATE.RUN, State);
        // Half a second of running from the start passes x 2.5 and keeps the hero on the ground.
        Assert.True(Pig.transform.position.x > 2.5f);
        Assert.Equal(0, Pig.transform.position.y, 2);
        p.Run("axis Horizontal 0");
        p.Run("key Jump");
        p.Wait(0.3f);
        Assert.Equal(U_STATE.JUMP, State);
        Assert.True(Pig.transform.position.y > 1);
        Assert.True(p.Until(() => State == U_STATE.IDLE, 2));
        p.Frames(2);
        Assert.Equal(0, Pig.transform.position.y, 2);

        // The on-screen attack button enters ATTACK at once, playing a clip ending in _attack1.
        p.Run("click Canvas/bottomPanel/attack");
        Assert.Equal(U_STATE.ATTACK, State);
        Assert.EndsWith("_attack1", Pig.m_animation.Playing);
        p.Wait(0.2f);
        if (attack == "attack1") Assert.True(Playing(attack) && Pig.Weapon.activeSelf);
        else Assert.Contains(Engine.AllObjects(), g => g.name == attack && g.transform.position.x > Pig.transform.position.x);
        Assert.True(p.Until(() => State == U_STATE.IDLE, 2));
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(4)]
    public void FourHitCombo(int hero)
    {
        var p = Level(hero);
        var target = EnemyAt(1.2f);
        // Presses K every 0.1 s, at most 12 times, stopping as soon as the attack4 clip plays.
        for (int i = 0; i < 12 && Pig.m_animation.Playing != Pig.heroName + "attack4"; i++) { p.Run("key K"); p.Wait(0.1f); }
        Assert.Equal(Pig.heroName + "attack4", Pig.m_animation.Playing);
        Assert.True(Playing("attack4"));
        // Each of the four swings strikes once, and a single press after the combo swings once.
        Assert.True(p.Until(() => State == U_STATE.IDLE, 1));
        Assert.Equal(4 * Pig.Props.ATK, target.taken);
        p.Run("key K");
        Assert.True(p.Until(() => State == U_STATE.IDLE, 2));
        Assert.Equal(5 * Pig.Props.ATK, target.taken);
    }

    [Fact]
    public void MeleeHitsAndShotsDamageAnEnemy()
    {
        var p = Level(0);
        var target = EnemyAt(1.2f);
        p.Run("key K");
        p.Wait(0.3f);
        // One melee swing at 1.2 units deals exactly ATK.
        Assert.Equal(Pig.Props.ATK, target.taken);

        p.Run("click Canvas/tabHero/hero3");
        p.Until(() => State == U_STATE.IDLE);
        // The target is moved 4 units ahead and its count reset, so the next check counts only
        // hero 3's shot.
        target.transform.position = Pig.transform.position + new Vector3(4, 0, 0);
        target.taken = 0;
        p.Run("key K");
        // The shot must have dealt exactly 2 within a second, and two frames later no PaoDan
        // projectile is left.
        Assert.True(p.Until(() => target.taken == 2, 1));
        p.Frames(2);
        Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "PaoDan(Clone)");
    }

    [Fact]
    public void FeifeiHoversOnFuelAndShootsInTheAir()
    {
        var p = Level(1);
        p.Run("key Jump");
        p.Wait(0.3f);
        p.Run("hold Jump");
        p.Wait(0.6f);
        // The jump state object is fetched to read its fuel.
        var jump = (StateFeiFeiJump)Pig.FSM.GetState(U_STATE.JUMP);
        float y = Pig.transform.position.y;
        p.Wait(0.5f);
        Assert.True(Pig.transform.position.y > y);
        // Holding jump keeps the hero rising, burns fuel below 4.6 and shows the flying effect.
        Assert.True(jump.fuel < 4.6f);
        Assert.True(Pig.EffectPlayer.FeifeiFly.activeSelf);
        p.Run("key K");
        Assert.Equal(U_STATE.JUMP_ATTACK, State);
        p.Wait(0.3f);
        Assert.Contains(Engine.AllObjects(), g => g.name == "ChongjiBo(Clone)");
        p.Run("release Jump");
        Assert.True(p.Until(() => State == U_STATE.IDLE, 5));
        // After landing the fuel is back at exactly 5.
        Assert.Equal(5, jump.fuel);
    }

    [Fact]
    public void BobiTripleJumpsDashesAndClimbsTheNet()
    {
        var p = Level(2);
        // Three taps of the jump button; the third must lift the hero more than 0.5 above the
        // height after the second.
        p.Run("click Canvas/bottomPanel/jump"); p.Wait(0.3f);
        p.Run("click Canvas/bottomPanel/jump"); p.Wait(0.3f);
        float y = Pig.transform.position.y;
        p.Run("click Canvas/bottomPanel/jump"); p.Wait(0.2f);
        Assert.True(Pig.transform.position.y > y + 0.5f);
        p.Run("key K");
        Assert.Equal(U_STATE.JUMP_ATTACK, State);
        Assert.True(Playing("BobiChongci"));
        float x = Pig.transform.position.x;
        p.Wait(0.2f);
        // The air dash covers more than 3 units in 0.2 s.
        Assert.True(Pig.transform.position.x > x + 3);
        Assert.True(p.Until(() => State == U_STATE.IDLE, 5));

        p.Run("axis Horizontal -1");
        // Running left past -10 reaches the net; a jump there enters CLIMB, settles at y 3.5 and
        // shows the climb tip.
        Assert.True(p.Until(() => Pig.transform.position.x < -10, 5));
        p.Run("axis Horizontal 0");
        p.Run("key Jump");
        Assert.True(p.Until(() => State == U_STATE.CLIMB, 1));
        p.Wait(0.3f);
        Assert.Equal(3.5f, Pig.transform.position.y, 1);
        Assert.True(Active("ItemSceneController/climbTips/tips/tips2"));
        p.Run("axis Horizontal 1");
        p.Wait(0.3f);
        Assert.Equal("bobi_pawang1", Pig.m_animation.Playing);
        Assert.True(p.Until(() => State != U_STATE.CLIMB, 5));
    }

    [Fact]
    public void ChaorenqiangSlamsLiftsThrowsAndBreaksTheWall()
    {
        var p = Level(4);
        p.Run("key Jump"); p.Wait(0.2f);
        p.Run("key K");
        // The jump attack plays its start effect, then the attack2 clip with its end effect.
        Assert.True(Playing("jumpAtkStart"));
        Assert.True(p.Until(() => Pig.m_animation.Playing == "chaorenqiang_jump_attack2", 1));
        Assert.True(Playing("jumpAtkEnd"));
        Assert.True(p.Until(() => State == U_STATE.IDLE, 2));

        var box = Player.Find("ItemSceneController/box").transform;
        // Walking left into the box gives PUSH; K then enters RAISE, and after 0.6 s the box is a
        // child of the hero.
        p.Run("axis Horizontal -1");
        Assert.True(p.Until(() => State == U_STATE.PUSH, 2));
        p.Run("key K");
        Assert.Equal(U_STATE.RAISE, State);
        p.Wait(0.6f);
        Assert.Equal(Pig.transform, box.parent);
        p.Run("axis Horizontal 1");
        p.Wait(0.3f);
        Assert.Equal("chaorenqiang_juxiangzi_run", Pig.m_animation.Playing);
        // The second K throws: the box has no parent and lies over 2 units ahead, and RAISE has
        // ended.
        p.Run("key K");
        p.Wait(0.5f);
        Assert.Null(box.parent);
        Assert.True(box.position.x > Pig.transform.position.x + 2);
        Assert.NotEqual(U_STATE.RAISE, State);

        p.Run("axis Horizontal -1");
        // Walks left until the controller reports a side hit past x -13, that is, against the
        // wall.
        Assert.True(p.Until(() => Pig.characterController.collisionFlags.HasFlag(CollisionFlags.Sides) && Pig.transform.position.x < -13, 5));
        p.Run("axis Horizontal 0");
        p.Run("key K");
        p.Wait(0.1f);
        // One swing disables the wall collider and counts one found area; the wall group is
        // destroyed within 3 s.
        Assert.False(TestGame.Get<BoxCollider>("ItemSceneController/wallGroup/wall").enabled);
        Assert.Equal(1, GameRunSetting.getNum_findWeiZhiQuYu());
        Assert.True(p.Until(() => Player.Find("ItemSceneController/wallGroup") == null, 3));
    }

    [Fact]
    public void SwitchingKeepsPlaceAndStateAndProtects()
    {
        // With only hero 0 owned, tab 3 opens the libao4 panel instead of switching.
        var p = Level(0, 0, false);
        p.Run("click Canvas/tabHero/hero3");
        Assert.True(Active("Canvas/libaoPlane/libao4"));
        Assert.Equal("Pig_0", Pig.name);
        p.Run("click Canvas/libaoPlane/libao4/close");

        GameBean.heroBean[3].yongyou = 1;
        p.Run("axis Horizontal 1");
        p.Wait(0.3f);
        var at = Pig.transform.position;
        // Switching in the middle of a run keeps RUN and the x position to the whole unit, and
        // hides hero 0.
        p.Run("click Canvas/tabHero/hero3");
        Assert.Equal("Pig_3", Pig.name);
        Assert.Equal(U_STATE.RUN, State);
        Assert.Equal(at.x, Pig.transform.position.x, 0);
        Assert.False(GameManager.Instance.PigControllers[0].gameObject.activeSelf);
        Assert.Equal(1, Player.Find("Canvas/tabHero/hero3").transform.localScale.x);
        // The first 10-point hit leaves 80 HP; a second one, 2.5 s later, leaves 70.
        Pig.UnderAttack(10);
        Assert.Equal(80, Pig.Props.HP);
        p.Wait(2.5f);
        Pig.UnderAttack(10);
        Assert.Equal(70, Pig.Props.HP);
    }

    [Fact]
    public void ADeadHeroIsSwitchedOutAndOpensReviveWhenPicked()
    {
        var p = Level(0);
        // Lethal damage gives DIE and marks tab 0; within 3 s hero 1 takes over.
        Pig.UnderAttack(1000);
        Assert.Equal(U_STATE.DIE, State);
        Assert.True(Active("Canvas/tabHero/hero0/zhenwang"));
        Assert.True(p.Until(() => Pig.name == "Pig_1", 3));
        // Clicking the dead hero's tab opens the revive panel and pauses, with hero 1 still in
        // play.
        p.Run("click Canvas/tabHero/hero0");
        Assert.True(Active("Canvas/fuhuoPanel"));
        Assert.True(LevelControl._Instance.isPause);
        Assert.Equal("Pig_1", Pig.name);
    }

    [Fact]
    public void ItemsHealAndShieldAndOfferMoreWhenGone()
    {
        var p = Level(0);
        // One of each item; after 60 damage, item0 heals to 100, the bar fills further and its
        // count shows 0.
        GameData.itemNum[0] = 1;
        GameData.itemNum[1] = 1;
        Pig.UnderAttack(60);
        p.Wait(0.3f);
        float bar = TestGame.Get<Image>("Canvas/topPanel/heroHp").fillAmount;
        p.Run("click Canvas/rightPanel/item0");
        Assert.Equal(100, Pig.Props.HP);
        p.Wait(0.3f);
        Assert.True(TestGame.Get<Image>("Canvas/topPanel/heroHp").fillAmount > bar);
        Assert.Equal("0", Text("Canvas/rightPanel/item0/num"));

        // The shield plays HudunStart and a 30-point hit costs nothing; after 10 s HudunEnd plays
        // and the next 30 lands.
        p.Wait(1.5f);
        p.Run("click Canvas/rightPanel/item1");
        Assert.True(Playing("HudunStart"));
        Pig.UnderAttack(30);
        Assert.Equal(100, Pig.Props.HP);
        p.Wait(10);
        Assert.True(Playing("HudunEnd"));
        Pig.UnderAttack(30);
        Assert.Equal(70, Pig.Props.HP);

        // Item0 is now empty and shows a tip; with kaiguan_10 set, clicking the emptied item1
        // opens libao6.
        p.Run("click Canvas/rightPanel/item0");
        Assert.Equal("道具已用完", TestGame.Tip());
        GameData.kaiguan_10 = 1;
        p.Run("click Canvas/rightPanel/item1");
        Assert.True(Active("Canvas/libaoPlane/libao6"));
    }

    [Fact]
    public void PauseStopsPlayAndTheTimerUntilClosed()
    {
        // Level 2 has a time goal, shown in mubiao2 and copied into the pause panel.
        var p = Level(0, 2);
        p.Wait(1.1f);
        Assert.StartsWith("限时", Text("Canvas/leftPanel/mubiao2/text"));
        p.Run("click Canvas/topPanel/pause");
        Assert.True(Active("Canvas/pausePanel"));
        Assert.Equal(Text("Canvas/leftPanel/mubiao2/text"), Text("Canvas/pausePanel/pauseObj/mubiao2/text"));
        // While paused, 2 s of right input moves nothing and timeNum stays the same.
        int time = GameHUDControl.Instance.timeNum;
        p.Run("axis Horizontal 1");
        p.Wait(2);
        Assert.Equal(0, Pig.transform.position.x, 2);
        Assert.Equal(time, GameHUDControl.Instance.timeNum);
        // Toggling yinyue writes 0 to GameData.yinyue.
        p.Run("toggle Canvas/pausePanel/pauseObj/yinyue");
        Assert.Equal(0, GameData.yinyue);
        p.Run("click Canvas/pausePanel/pauseObj/close");
        p.Wait(0.5f);
        Assert.False(Active("Canvas/pausePanel"));
        p.Wait(1.2f);
        Assert.True(Pig.transform.position.x > 3);
        // After closing, the hero moves and timeNum grows, so the timer counts up.
        Assert.True(GameHUDControl.Instance.timeNum > time);
    }

    [Fact]
    public void BackLeavesForTheMapButNotDuringTheFirstGuide()
    {
        var p = Level(0);
        // Guide progress 2 blocks leaving with a tip and the HUD stays loaded; with guanID set to
        // 3 the same button loads MapHUD through LoadingHUD.
        GameData.guideProgress = 2;
        p.Run("click Canvas/topPanel/pause");
        p.Run("click Canvas/pausePanel/pauseObj/back");
        Assert.Equal("正在进行新手引导，无法退出游戏", TestGame.Tip());
        Assert.Contains("GameHUD", SceneManager.LoadedNames);
        GameData.guanID = 3;
        p.Run("click Canvas/pausePanel/pauseObj/back");
        Assert.True(p.Until(() => SceneManager.LoadedNames.Contains("LoadingHUD")));
        Assert.Equal("MapHUD", LoadLevel.sceneName);
    }

    [Fact]
    public void CameraFollowsShakesAndPullsBackInFarZones()
    {
        var p = Level(0);
        var cam = BearCameraController.Instance;
        var items = ItemSceneController.Instance;
        p.Wait(1.2f);
        Assert.False(Active("ItemSceneController/Portal"));
        p.Run("axis Horizontal 1");
        // Past x 27 cameraZ is -10 and the camera follows past 25; past x 40 cameraZ is 0.
        Assert.True(p.Until(() => Pig.transform.position.x > 27, 6));
        Assert.Equal(-10, cam.cameraZ);
        Assert.True(cam.transform.position.x > 25);
        Assert.True(p.Until(() => Pig.transform.position.x > 40, 6));
        Assert.Equal(0, cam.cameraZ);
        p.Run("axis Horizontal 0");
        p.Wait(2);
        for (int i = 0; i < 4; i++)
            Assert.Equal(5 * i + (cam.transform.position.x - items.Left.position.x) * items.offse[i].x, items.backPoint[i].position.x, 1);
        cam.shakeCam();
        p.Wait(0.1f);
        // shakeCam moves the inner camera off zero, and it is back at zero within 0.6 s.
        Assert.NotEqual(Vector3.zero, cam.gameCam.transform.localPosition);
        p.Wait(0.5f);
        Assert.Equal(Vector3.zero, cam.gameCam.transform.localPosition);
        p.Run("axis Horizontal 1");
        Assert.True(p.Until(() => Pig.transform.position.x > 60, 6));
        p.Wait(1);
        // The portal, hidden at the start, is shown once the hero is past x 60.
        Assert.True(Active("ItemSceneController/Portal"));
    }

    [Fact]
    public void TheFallingStoneShakesTheCameraAsItLands()
    {
        var p = Level(0, 1);
        var stone = Player.Find("ItemSceneController/jiguan/gallery/stone").transform;
        var cam = BearCameraController.Instance.gameCam.transform;
        // The hero is placed under the stone on the gallery floor; the camera shakes when the
        // stone lands, by then below GalleryY + 1.
        Pig.transform.position = new Vector3(stone.position.x, LevelObjectsScene.GalleryY, 0);
        Assert.True(p.Until(() => cam.localPosition != Vector3.zero, 3));
        Assert.True(stone.position.y < LevelObjectsScene.GalleryY + 1);
    }
}
