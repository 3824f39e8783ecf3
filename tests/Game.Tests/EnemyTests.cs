/*
 * Tests the levels' enemies and bosses through the test host. Each test enters a map with a chosen
 * hero and usually cuts the enemy parent down to one enemy or the boss arena. The hero is then
 * moved with axis and key commands, or the enemies' damage methods are called directly. Results
 * are read from enemy HP and animation, the run's kill and score counters, HUD texts and the coins
 * lying in the scene. Bosses are reached by walking into the arena and waiting for the boss's HP
 * bar; then fights, skills, gates, camera and time scale are checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    /// <summary>Boots, picks the map as the map screen does (run reset, map id) and enters its level.</summary>
    static Player Level(int map, int hero = 0)
    {
        var p = TestGame.Title();
        GameData.guideProgress = 100;
        return p.EnterLevel(map, hero);
    }

    static Bear0Controller Pig => GameManager.CurPigController;
    static Transform Enemies => ItemSceneController.Instance.enemyParent;
    /// <summary>
    /// Only active objects named drop_ count, so coins already picked up or hidden are left out.
    /// </summary>
    static GameObject[] Coins => Engine.AllObjects().Where(g => g.name.StartsWith("drop_") && g.activeInHierarchy).ToArray();

    /// <summary>Leaves only the first enemy, or only the boss arena.</summary>
    static void ClearAllBut(string keep)
    {
        // Children sharing keep's name stay; every other child of the enemy parent is destroyed.
        foreach (Transform t in Enemies) if (t.name != keep) Object.Destroy(t.gameObject);
    }

    static void WalkTo(Player p, float x, float seconds = 6)
    {
        // Heads +1 or -1 toward x. Arrival means within 0.3, but the wait is not asserted, so
        // after seconds the axis is released wherever the hero stands.
        p.Run("axis Horizontal " + (x > Pig.transform.position.x ? 1 : -1));
        p.Until(() => Mathf.Abs(Pig.transform.position.x - x) < 0.3f, seconds);
        p.Run("axis Horizontal 0");
    }

    /// <summary>The hero walks up to the enemy, turns to it and attacks, until it dies.</summary>
    static void Beat(Player p, MyEnemy e)
    {
        // Up to 40 rounds while the enemy lives: wait for IDLE, close in if more than 1.4 away,
        // tap the axis toward it to face it, press K, wait 0.4 s.
        for (int i = 0; i < 40 && e.hp > 0; i++)
        {
            p.Until(() => Pig.FSM.CurrentStateName == U_STATE.IDLE, 3);
            float dx = e.transform.position.x - Pig.transform.position.x;
            // Stops one unit short on the hero's side: with the enemy at 10 and the hero at 7, dx
            // is 3 and he walks to 9.
            if (Mathf.Abs(dx) > 1.4f) WalkTo(p, e.transform.position.x - Mathf.Sign(dx), 2);
            p.Run("axis Horizontal " + Mathf.Sign(e.transform.position.x - Pig.transform.position.x));
            p.Run("axis Horizontal 0");
            p.Run("key K");
            p.Wait(0.4f);
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void EachEnemySeesAndHurtsTheHeroAndDiesToItsHitsForAKillAndCoins(int kind)
    {
        // Level `kind` has that kind of enemy first.
        var p = Level(kind);
        var holder = Enemies.GetChild(0);
        var e = holder.GetComponentInChildren<MyEnemy>();
        ClearAllBut(holder.name);
        // Stopping 1 short of the first enemy, then waiting up to 20 s for HP to drop, shows the
        // enemy noticed and hit the hero.
        WalkTo(p, EnemyScene.FirstX - 1);
        Assert.True(p.Until(() => Pig.Props.HP < Pig.Props.MaxHP, 20));

        // HP cut to the hero's ATK so one blow should kill; with score_JiLv at 100 the coin checks
        // below expect a drop.
        e.hp = Pig.Props.ATK;
        e.score_JiLv = 100;
        Beat(p, e);
        Assert.Equal(0, e.hp);
        Assert.Equal(1, GameRunSetting.getNum_killEnemy());
        Assert.Equal(1, GameHUDControl.Instance.jishaNum);
        // A destroyed object compares equal to null under Unity's ==, so this waits for the
        // holder's removal.
        Assert.True(p.Until(() => holder == null, 5));
        // The bat's drop counts its task, but drops no coins.
        if (e is Enemy14) { Assert.Empty(Coins); return; }
        // The coins (worth the enemy's score) lie about; the hero walks over them.
        float x = Pig.transform.position.x;
        // Sweeps 5 left and then 5 right of where the kill ended, passing over the coins so all
        // get picked up.
        WalkTo(p, x - 5, 2);
        WalkTo(p, x + 5, 3);
        Assert.Empty(Coins);
        p.Wait(1);
        // A second later the score counter and its text equal the enemy's score.
        Assert.Equal(e.score, gameUiScript.Instance.count);
        Assert.Equal("分数 " + e.score, TestGame.Get<Text>("Canvas/topPanel/count").text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Enemy13ChasesTheHeroHurtsByContactAndFallsToFiveBlowsWithoutAKill()
    {
        var p = Level(7);
        var holder = Enemies.GetChild(0);
        var e = holder.GetComponentInChildren<Enemy_13>();
        ClearAllBut(holder.name);
        // Seven short, so the enemy must run past FirstX - 1 toward the hero before contact hurts
        // him.
        WalkTo(p, EnemyScene.FirstX - 7);
        Assert.True(p.Until(() => e.playerAnimation.Playing == "En13_Run" && e.transform.position.x < EnemyScene.FirstX - 1, 5));
        Assert.True(p.Until(() => Pig.Props.HP < Pig.Props.MaxHP, 5));
        // Five K presses; after each but the last the enemy plays its hurt clip, after the fifth
        // its death clip.
        for (int i = 0; i < 5; i++)
        {
            if (i > 0) Assert.Equal("En13_UnderAttack", e.playerAnimation.Playing);
            p.Until(() => Pig.FSM.CurrentStateName == U_STATE.IDLE, 3);
            p.Run("key K");
            p.Wait(0.3f);
        }
        Assert.Equal("En13_Die", e.playerAnimation.Playing);
        Assert.True(p.Until(() => holder == null, 5));
        Assert.Equal(0, GameRunSetting.getNum_killEnemy());
    }

    [Fact]
    public void DaidaisShellHurtsATuShuGuaiEightAway()
    {
        var p = Level(0, 3);
        var holder = Enemies.GetChild(0);
        var e = holder.GetComponentInChildren<Enemy_0_tuShuGuai>();
        ClearAllBut(holder.name);
        // Eight short with hero 3; a single K press must lower the enemy's HP within a second.
        WalkTo(p, EnemyScene.FirstX - 8);
        int hp = e.hp;
        p.Run("key K");
        Assert.True(p.Until(() => e.hp < hp, 1));
    }

    [Fact]
    public void ALevelHoldsEnoughEnemiesAwayFromTheStartForItsKillGoal()
    {
        var p = Level(24);
        // true includes inactive enemies, so all 8 count whether woken or not.
        var enemies = Enemies.GetComponentsInChildren<MyEnemy>(true);
        Assert.Equal(8, enemies.Length);
        Assert.All(enemies, e => Assert.True(e.transform.position.x >= EnemyScene.FirstX));
        // Each is killed by an undirected hit of its full HP; one frame later the goal reads 8/8
        // and its check mark shows.
        foreach (var e in enemies) e.UnderAttack(e.hp, 999, Vector2.zero, false);
        p.Frames(1);
        Assert.Equal("击杀怪物数量8/8个", TestGame.Get<Text>("Canvas/leftPanel/mubiao1/text").text);
        Assert.True(Player.Find("Canvas/leftPanel/mubiao1/xx").activeSelf);
    }

    [Fact]
    public void ADirectionalHitLandsOnlyFromAHeroFacingTheEnemy()
    {
        Level(24);
        // The bat and the snake take any blow; the others ask the hero to face them.
        var enemies = Enemies.GetComponentsInChildren<MyEnemy>(true).Where(e => !(e is Enemy14 || e is Enemy_6_snake)).ToArray();
        Assert.Equal(6, enemies.Length);
        foreach (var e in enemies)
        {
            int hp = e.hp;
            // Facing -1 the directional hit must be ignored; facing +1 it takes 1 HP.
            Pig.setDir(-1);
            e.UnderAttack(1, 999, Vector2.zero, true);
            Assert.Equal(hp, e.hp);
            Pig.setDir(1);
            e.UnderAttack(1, 999, Vector2.zero, true);
            Assert.Equal(hp - 1, e.hp);
        }
    }

    [Theory]
    [InlineData(5)]
    [InlineData(6)]
    public void TheBatAndTheSnakeAreListedOnceForTheHeroSwitch(int kind)
    {
        var p = Level(kind);
        var e = Enemies.GetChild(0).GetComponentInChildren<MyEnemy>();
        p.Wait(1);
        // After a second the enemy must appear exactly once in the manager's list.
        Assert.Single(GameManager.Instance.myEnemyList, x => x == e);
    }

    /// <summary>
    /// Six kinds times three ways, less the snake's skill: 17 cases.
    /// </summary>
    public static IEnumerable<object[]> FireAndSkillKills() =>
        from kind in new[] { 0, 2, 3, 4, 5, 6 }
        from way in new[] { "fire", "skill", "skillDamage" }
        // The snake's skill only knocks it up.
        where !(kind == 6 && way == "skill")
        select new object[] { kind, way };

    [Theory]
    [MemberData(nameof(FireAndSkillKills))]
    public void AKillByFireOrSkillCountsAndDropsAsABlowDoes(int kind, string way)
    {
        var p = Level(kind);
        var holder = Enemies.GetChild(0);
        var e = holder.GetComponentInChildren<MyEnemy>();
        ClearAllBut(holder.name);
        e.score_JiLv = 100;
        // The bat is struck on its patrol.
        if (e is Enemy14 bat) Assert.True(p.Until(() => bat.state == Enemy14.StateName.Run, 8));
        p.Wait(0.5f);
        // fire and skillDamage deal the enemy's full HP; skill passes no damage.
        if (way == "fire") e.fireAtt(e.hp);
        else if (way == "skill") e.UnderAttackBySkill();
        else e.UnderAttackBySkill(e.hp);
        // Checked straight after the call, so the kill must be counted in the same step.
        Assert.Equal(1, GameRunSetting.getNum_killEnemy());
        Assert.Equal(1, GameHUDControl.Instance.jishaNum);
        float x = e.transform.position.x;
        p.Wait(0.5f);
        // The bat's corpse falls where it was hit and drops no coins.
        if (e is Enemy14) Assert.Equal(x, e.transform.position.x);
        else Assert.NotEmpty(Coins);
    }

    [Theory]
    [InlineData(5, typeof(Boss_0_KaLunGuai))]
    [InlineData(11, typeof(Boss_1_ShiXiangGui))]
    [InlineData(17, typeof(Boss2_shuren))]
    public void BossArenaLocksTheBossFightsAndItsDeathOpensTheGates(int map, System.Type bossType)
    {
        var p = Level(map);
        ClearAllBut("bossArena");
        var cam = BearCameraController.Instance;
        var ui = gameUiScript.Instance;
        var behind = Player.Find("ItemSceneController/enemys/bossArena/gateBehind").GetComponent<Animator>();
        var ahead = Player.Find("ItemSceneController/enemys/bossArena/gateAhead/left").GetComponent<BoxCollider>();
        // Before the arena: back gate open, front gate's collider on.
        Assert.True(behind.GetBool("isOpen") && ahead.enabled);
        WalkTo(p, EnemyScene.ArenaX, 15);
        // Entering the arena starts the camera's boss fight and shuts the back gate.
        Assert.True(cam.isBossWar);
        Assert.False(behind.GetBool("isOpen"));
        // The arrival banner shows with the level paused, then gives way to the HP bar at
        // 1000/1000 with the pause lifted.
        Assert.True(p.Until(() => ui.bossCome.activeSelf && LevelControl._Instance.isPause, 6));
        Assert.True(p.Until(() => ui.bossHpObj.activeSelf, 6));
        Assert.False(ui.bossCome.activeSelf || LevelControl._Instance.isPause);
        Assert.Equal("1000/1000", ui.bossHpText.text);

        var boss = (MyEnemy)Object.FindObjectOfType(bossType);
        Assert.True(p.Until(() => Pig.Props.HP < Pig.Props.MaxHP, 20));
        boss.hp = Pig.Props.ATK;
        Beat(p, boss);
        Assert.Equal("0/1000", ui.bossHpText.text);
        Assert.True(GameRunSetting.getBossDead() && cam.isLookBossDead);
        // After the death, time slows below 0.5 within 2 s, the gates open, coins drop, and the
        // camera leaves the fight with time scale back at 1.
        Assert.True(p.Until(() => Time.timeScale < 0.5f, 2));
        Assert.True(p.Until(() => !ahead.enabled && behind.GetBool("isOpen"), 10));
        Assert.True(p.Until(() => Coins.Length > 0, 10));
        Assert.True(p.Until(() => !cam.isBossWar && Time.timeScale == 1, 20));
    }

    /// <summary>Walks into the level's boss arena and waits until the boss's bar shows.</summary>
    static MyEnemy Boss(Player p, System.Type bossType)
    {
        ClearAllBut("bossArena");
        WalkTo(p, EnemyScene.ArenaX, 15);
        Assert.True(p.Until(() => gameUiScript.Instance.bossHpObj.activeSelf, 12));
        return (MyEnemy)Object.FindObjectOfType(bossType);
    }

    [Theory]
    [InlineData(5, typeof(Boss_0_KaLunGuai), "skill")]
    [InlineData(5, typeof(Boss_0_KaLunGuai), "fire")]
    [InlineData(5, typeof(Boss_0_KaLunGuai), "skillShare")]
    [InlineData(11, typeof(Boss_1_ShiXiangGui), "skill")]
    [InlineData(11, typeof(Boss_1_ShiXiangGui), "fire")]
    [InlineData(17, typeof(Boss2_shuren), "skill")]
    [InlineData(17, typeof(Boss2_shuren), "box")]
    public void ABossHurtBySkillFireOrBoxShowsItOnTheBarAndItsDeathCounts(int map, System.Type bossType, string how)
    {
        var p = Level(map);
        var boss = Boss(p, bossType);
        var ui = gameUiScript.Instance;
        // One Action<int> shape serves every way; for skillShare the damage is ignored and
        // UnderAttackBySkill() gets no argument.
        System.Action<int> hit = how switch
        {
            "skill" => boss.UnderAttackBySkill,
            "fire" => boss.fireAtt,
            "box" => d => boss.UnderAttack(d, MyActor.AttackType.Box),
            _ => d => boss.UnderAttackBySkill(),
        };
        // skillShare skips the 100 step, so its single no-argument call must take the boss from
        // 1000 to 0.
        if (how != "skillShare")
        {
            hit(100);
            Assert.Equal("900/1000", ui.bossHpText.text);
        }
        // 1000 against the 900 left must stop at 0, not -100.
        hit(1000);
        Assert.Equal(0, boss.hp);
        Assert.Equal("0/1000", ui.bossHpText.text);
        Assert.True(GameRunSetting.getBossDead());
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(5, typeof(Boss_0_KaLunGuai))]
    [InlineData(11, typeof(Boss_1_ShiXiangGui))]
    public void ADirectionalHitLandsWhenTheHeroFacesTheBoss(int map, System.Type bossType)
    {
        var p = Level(map);
        var boss = Boss(p, bossType);
        // side is +1 or -1 toward the boss; a 0.2 s press turns the hero that way.
        float side = Mathf.Sign(boss.transform.position.x - Pig.transform.position.x);
        p.Run("axis Horizontal " + side);
        p.Wait(0.2f);
        p.Run("axis Horizontal 0");
        boss.UnderAttack(100, 99, Vector2.zero, true);
        Assert.Equal(900, boss.hp);
        p.Run("axis Horizontal " + -side);
        p.Wait(0.2f);
        p.Run("axis Horizontal 0");
        // Turned away, the same 100 must leave 900.
        boss.UnderAttack(100, 99, Vector2.zero, true);
        Assert.Equal(900, boss.hp);
    }

    [Fact]
    public void ShuRenDyingAtTenFramesASecondStillShowersCoinsAndOpensTheGates()
    {
        var p = Level(17);
        var boss = (Boss2_shuren)Boss(p, typeof(Boss2_shuren));
        var ahead = Player.Find("ItemSceneController/enemys/bossArena/gateAhead/left").GetComponent<BoxCollider>();
        Assert.True(p.Until(() => boss.state != Boss2_shuren.StateName.Wait, 5));
        boss.UnderAttack(boss.hp, 999, Vector2.zero, false);
        bool coins = false;
        // Up to 300 steps of 0.1 s, 30 s of play at ten frames a second. coins stays true once
        // seen, since drops may be picked up later. The loop ends once the boss is gone, coins
        // were seen and the front gate is open.
        for (int i = 0; i < 300 && !(boss == null && coins && !ahead.enabled); i++)
        {
            Engine.Step(0.1f);
            coins |= Coins.Length > 0;
        }
        Assert.True(boss == null && coins && !ahead.enabled);
    }

    [Fact]
    public void ShiXiangGuiDashesAllTheWayToAMarkAwayFromTheHero()
    {
        var p = Level(11);
        var boss = (Boss_1_ShiXiangGui)Boss(p, typeof(Boss_1_ShiXiangGui));
        // Camera x is read once as the reference for the marks.
        float cam = BearCameraController.Instance.gameCam.transform.position.x;
        // The hero stands well left of the left mark, so every dash from there leads away from him.
        WalkTo(p, cam - 16);
        for (int dash = 0; dash < 2; dash++)
        {
            Assert.True(p.Until(() => boss.state == Boss_1_ShiXiangGui.StateName.shixiangguai_idle, 10));
            // With this seed the next skill picked is a dash.
            Random.InitState(1);
            Assert.True(p.Until(() => boss.state == Boss_1_ShiXiangGui.StateName.shixiangguai_chongci, 10));
            float from = boss.transform.position.x;
            Assert.True(p.Until(() => boss.state != Boss_1_ShiXiangGui.StateName.shixiangguai_chongci, 5));
            // The first dash goes to the left mark, the second back to the middle or right one.
            float to = boss.transform.position.x;
            // The first dash must end within 0.5 of cam - 9; the second must move more than 8 to
            // the right.
            if (dash == 0) Assert.True(Mathf.Abs(to - (cam - 9)) < 0.5f);
            else Assert.True(to - from > 8);
        }
    }

    /// <summary>Each skill, fired as its clip's event fires it, with the boss itself held still.</summary>
    [Theory]
    [InlineData(5, typeof(Boss_0_KaLunGuai), "doEvent_DaoDan")]
    [InlineData(5, typeof(Boss_0_KaLunGuai), "doEvent_ZhaoHuan")]
    [InlineData(11, typeof(Boss_1_ShiXiangGui), "doEvent_PaoDan")]
    [InlineData(17, typeof(Boss2_shuren), "skill2Fire")]
    [InlineData(17, typeof(Boss2_shuren), "skill3ReadyBall skill3Shoot")]
    public void BossSkillsHitTheHero(int map, System.Type bossType, string events)
    {
        var p = Level(map);
        var boss = Boss(p, bossType);
        // Disabled so only the sent events act.
        boss.enabled = false;
        p.Wait(Bear0Controller.PRT_TIME);
        int hp = Pig.Props.HP;
        // Space-separated names are sent in order, e.g. skill3ReadyBall then skill3Shoot.
        foreach (var e in events.Split(' ')) boss.SendMessage(e);
        // HP must drop by exactly the boss's att within 5 s.
        Assert.True(p.Until(() => Pig.Props.HP == hp - boss.att, 5));
        // The summoned fireball lands and a 杰克怪 stands where it fell.
        if (events == "doEvent_ZhaoHuan")
            Assert.True(p.Until(() => Object.FindObjectOfType<Enemy_1_JieKeGuai>() != null, 5));
        Assert.Empty(Engine.Errors);
    }
}
