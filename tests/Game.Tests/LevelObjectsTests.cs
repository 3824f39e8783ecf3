/*
 * Drives a running game with scripted input to check the level props: hanging, sliding and pushing
 * objects, crates, lifts, traps, doors and switches, pickups, pits and runner pieces. Every test
 * begins with the Level helper, which boots, enters the given level and destroys its enemies, so
 * only the hero and the props act. The small properties read the current hero, its state-machine
 * state and objects under ItemSceneController, and Stand teleports the hero. Each test then sends
 * axis, key or click commands, steps frames or seconds, and asserts on positions, states, score
 * and the engine's error list.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelObjectsTests
{
    /// <summary>Boots and enters a level as the map does (run counters reset, map id set), its enemies
    /// cleared away; group = guanID % 3.</summary>
    static Player Level(int guanID)
    {
        // The StartHUD scene must be loaded before the guide progress is written, so EnterLevel
        // runs with progress 100; LevelTests shows that a low value such as 2 stops the hero
        // leaving a level.
        var p = TestGame.Start();
        p.Until(() => SceneManager.LoadedNames.Contains("StartHUD"));
        GameData.guideProgress = 100;
        p.EnterLevel(guanID);
        // Destroy takes effect at the end of the frame, so the loop still visits every child, and
        // the enemies are gone from the next frame on.
        foreach (Transform t in ItemSceneController.Instance.enemyParent) Object.Destroy(t.gameObject);
        return p;
    }

    static Bear0Controller Pig => GameManager.CurPigController;
    static U_STATE State => Pig.FSM.CurrentStateName;
    /// <summary>
    /// Because of the null-conditional, a missing object gives null instead of throwing, and the
    /// first member access on it in a test then fails.
    /// </summary>
    static Transform Item(string path) => Player.Find("ItemSceneController/" + path)?.transform;
    /// <summary>
    /// Sets the position directly with no physics step; z is always 0 and y defaults to 0, the
    /// ground height the landing asserts use.
    /// </summary>
    static void Stand(float x, float y = 0) => Pig.transform.position = new Vector3(x, y, 0);

    /// <summary>
    /// Each row pairs an object with the state the hero must enter when walking into it; the
    /// physics box is approached along the ledge and expects plain RUN while pushing.
    /// </summary>
    [Theory]
    [InlineData("diaohuan/diaohuan", U_STATE.DIAOHUAN)]
    [InlineData("tengwan/tengwan", U_STATE.TENGWAN)]
    [InlineData("huagan/huagan", U_STATE.HUAPO)]
    [InlineData("jiguan/huapo", U_STATE.HUAPO)]
    [InlineData("jiguan/jumpBed", U_STATE.JUMP)]
    [InlineData("jiguan/ball", U_STATE.PUSH)]
    [InlineData("jiguan/physicBox", U_STATE.RUN)]
    public void EachTraversalObjectTakesTheHeroAsItsScriptSays(string path, U_STATE state)
    {
        var p = Level(0);
        var obj = Item(path);
        Vector3 at = obj.position;
        // Ledge rows start 1 unit left of the object at ledge height, the others 2 units left on
        // the ground; an object at x 10 gives a ground start of x 8, y 0.
        bool onLedge = state == U_STATE.RUN;
        Stand(at.x - (onLedge ? 1 : 2), onLedge ? LevelObjectsScene.LedgeY : 0);
        p.Frames(3);
        p.Run("axis Horizontal 1");
        // Objects higher than 2 cannot be reached on foot, so a jump is added; on the ledge no
        // jump is added.
        if (at.y > 2 && !onLedge) p.Run("key Jump");
        Assert.True(p.Until(() => State == state, 2));
        // Both positions are taken at the moment the state is entered, so the half-second
        // displacement below counts only what the object does.
        Vector3 from = Pig.transform.position, objFrom = obj.position;
        p.Wait(0.5f);
        Vector3 to = Pig.transform.position;
        switch (path)
        {
            case "diaohuan/diaohuan":
                // The ring holds the hero exactly one unit below its centre.
                Assert.Equal(new Vector3(at.x, at.y - 1, 0), to);
                // TrimEnd removes every trailing 0 or 1, so numbered variants of the idle clip all
                // match the base name.
                Assert.Equal("zhuzhuxia_diaohuan_idle", Pig.m_animation.Playing.TrimEnd('0', '1'));
                p.Run("key Jump");
                Assert.Equal(U_STATE.JUMP, State);
                break;
            case "tengwan/tengwan":
                // Vine: the hero stays 0.9 to 1.1 below the vine while being carried more than
                // half a unit forward.
                Assert.InRange(to.y, at.y - 1.1f, at.y - 0.9f);
                Assert.True(to.x > from.x + 0.5f);
                break;
            case "huagan/huagan":
                Assert.Equal(from.y, to.y, 3);
                // Bar: height unchanged to three decimals, and travel over 0.5 s equals speed ×
                // 0.5 within 0.1; a speed of 6 must give 2.9 to 3.1 units.
                Assert.InRange(to.x - from.x, Pig.speed * 0.5f - 0.1f, Pig.speed * 0.5f + 0.1f);
                // The bar ride ends in a jump that carries the hero more than 3 units past the
                // bar.
                Assert.True(p.Until(() => State == U_STATE.JUMP, 2));
                Assert.True(Pig.transform.position.x > at.x + 3);
                break;
            case "jiguan/huapo":
                Assert.True(to.x > from.x + 4, "slides faster than a run");
                break;
            case "jiguan/jumpBed":
                Assert.True(to.y > 4, "higher than a jump");
                break;
            default:
                // The ball row (PUSH) expects IsPushing false and the box row (RUN) expects it
                // true; in both the object must move half a unit within 2 s.
                Assert.Equal(state == U_STATE.RUN, Pig.IsPushing);
                Assert.True(p.Until(() => obj.position.x > objFrom.x + 0.5f, 2));
                break;
        }
        // Any error the engine recorded during the run fails the test.
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Leaving a ball, vine or bar ends only the state it gave: a jump off the pushed ball
    /// goes on, and a hero who dies hanging stays dead.</summary>
    [Theory]
    [InlineData("jiguan/ball")]
    [InlineData("tengwan/tengwan")]
    [InlineData("huagan/huagan")]
    public void LeavingAnObjectEndsOnlyTheStateItGave(string path)
    {
        var p = Level(0);
        var obj = Item(path);
        Stand(obj.position.x - 2);
        p.Frames(3);
        p.Run("axis Horizontal 1");
        if (obj.position.y > 2) p.Run("key Jump");
        // Any of the three attaching states is accepted, because one body serves all three rows.
        Assert.True(p.Until(() => State == U_STATE.PUSH || State == U_STATE.TENGWAN || State == U_STATE.HUAPO, 2));
        if (path == "jiguan/ball")
        {
            // Ball: jumping off must give a JUMP still above 1 after 0.3 s, not one cut short when
            // the push ends.
            p.Run("key Jump");
            p.Wait(0.3f);
            Assert.Equal(U_STATE.JUMP, State);
            Assert.True(Pig.transform.position.y > 1);
        }
        else
        {
            // Vine or bar: lethal damage while hanging must still read DIE 0.6 s later, not be
            // replaced as the hanging state ends.
            Pig.UnderAttack(1000);
            p.Wait(0.6f);
            Assert.Equal(U_STATE.DIE, State);
        }
    }

    [Fact]
    public void ASwingOrAShotAtThePhysicsBoxIsNoHeroLeaningOnIt()
    {
        var p = Level(0);
        var box = Item("jiguan/physicBox");
        // Starts 1.6 units left of the box on the ledge; a swing there must leave IsPushing false.
        Stand(box.position.x - 1.6f, LevelObjectsScene.LedgeY);
        p.Frames(3);
        p.Run("key K");
        p.Wait(0.6f);
        Assert.False(Pig.IsPushing);
        // A small kinematic body is placed on the box for two frames and then lifted 3 units, so
        // the box sees contact begin and end; neither may log an error.
        var shot = new GameObject("shot");
        shot.transform.position = box.position;
        Builder.Box(shot, new Vector3(0.3f, 0.3f, 0.3f), true);
        shot.AddComponent<Rigidbody>().isKinematic = true;
        p.Frames(2);
        shot.transform.position += new Vector3(0, 3, 0);
        p.Frames(2);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A crate that breaks beside a wall comes back and lands whole.</summary>
    [Fact]
    public void ACrateRespawningBesideAWallLands()
    {
        var p = Level(0);
        var crate = Item("box");
        // A tall wall one unit left of the crate, centred 3 units up, so the crate breaks and
        // comes back touching it.
        var wall = new GameObject("wall");
        wall.transform.position = crate.position + new Vector3(-1, 0, 0);
        Builder.Box(wall, new Vector3(0.5f, 6, 2), false, new Vector3(0, 3, 0));
        Stand(crate.position.x + 2);
        // Two frames of left input turn the hero toward the crate before input stops and the swing
        // follows.
        p.Run("axis Horizontal -1");
        p.Frames(2);
        p.Run("axis Horizontal 0");
        p.Run("key K");
        // The mesh going inactive marks the break and active again marks the respawn; 1.5 s later
        // it must still be shown and rest at y 0 to one decimal.
        Assert.True(p.Until(() => !crate.GetComponent<BoxController>().BoxMesh.activeSelf, 1));
        Assert.True(p.Until(() => crate.GetComponent<BoxController>().BoxMesh.activeSelf, 2));
        p.Wait(1.5f);
        Assert.True(crate.GetComponent<BoxController>().BoxMesh.activeSelf);
        Assert.Equal(0, crate.position.y, 1);
    }

    [Fact]
    public void LiftsCarryTheirRiders()
    {
        var p = Level(0);
        var lift = Item("jiguan/lift");
        // Waits one full cycle, above 1 then back under 0.21, so the hero is placed while the lift
        // is at its lowest; the second wait runs only if the first succeeds.
        Assert.True(p.Until(() => lift.position.y > 1, 5) && p.Until(() => lift.position.y < 0.21f, 5));
        Stand(lift.position.x, 1);
        p.Wait(0.5f);
        // Riding works by parenting: the hero's transform becomes a child of the lift.
        Assert.Equal(lift, Pig.transform.parent);
        Assert.True(p.Until(() => lift.position.y > 4.1f, 4));
        // The rider sits 0.25 above the lift's origin, checked to one decimal.
        Assert.Equal(lift.position.y + 0.25f, Pig.transform.position.y, 1);
        p.Run("axis Horizontal 1");
        p.Run("key Jump");
        Assert.True(p.Until(() => State == U_STATE.RUN, 2));
        p.Run("axis Horizontal 0");
        p.Wait(0.2f);
        // After jumping off to the right the hero stands at 4.5 and has no parent.
        Assert.Equal(4.5f, Pig.transform.position.y, 2);
        Assert.Null(Pig.transform.parent);

        p = Level(2);
        // Of the four seats on lift3 the lowest is chosen.
        var seat = Enumerable.Range(0, 4).Select(i => Item("jiguan/lift3/seat" + i)).OrderBy(s => s.position.y).First();
        Stand(seat.position.x, seat.position.y + 0.5f);
        p.Wait(0.5f);
        Assert.Equal(seat, Pig.transform.parent);
        // The hero's offset from the seat, taken at boarding, must hold within 0.05 after 2 s
        // while the seat itself moves more than 0.5.
        Vector3 rel = Pig.transform.position - seat.position, seatFrom = seat.position;
        p.Wait(2);
        Assert.True(Vector3.Distance(seatFrom, seat.position) > 0.5f);
        Assert.True(Vector3.Distance(rel, Pig.transform.position - seat.position) < 0.05f);

        var lift2 = Item("jiguan/lift2");
        Vector3 start = lift2.position;
        // Standing on lift2 sinks it below -2 and leaves the hero on the ground; the lift must
        // then come back to its start position and unit scale.
        Stand(start.x, start.y + 1);
        p.Wait(2.5f);
        Assert.True(lift2.position.y < -2);
        Assert.Equal(0, Pig.transform.position.y, 2);
        Assert.True(p.Until(() => lift2.position == start && lift2.localScale == Vector3.one, 5));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The spikes on the ledge, then each trap of the gallery, stood on.</summary>
    [Theory]
    [InlineData("dici")]
    [InlineData("gallery/axe")]
    [InlineData("gallery/fire")]
    [InlineData("gallery/fireBox")]
    [InlineData("gallery/sunkens")]
    [InlineData("gallery/dici2")]
    [InlineData("gallery/boom")]
    [InlineData("gallery/bomb")]
    [InlineData("gallery/stone")]
    [InlineData("gallery/rotateGear")]
    [InlineData("gallery/electricGenerator")]
    [InlineData("gallery/movingGear")]
    public void ATrapHurtsByTheOrganTableAndCountsTowardTheTrapGoal(string trap)
    {
        var p = Level(1);
        var t = Item("jiguan/" + trap);
        // The expected damage is the bomb's own att for the bomb and row 1 of the organ table for
        // every other trap.
        int hp = Pig.Props.HP, att = trap.EndsWith("bomb") ? t.GetComponent<BombController>().att : PigData.instance.OrganData.dataArray[1].Att;
        // The moving gear is met 2 units left of its position; the spikes sit on the ledge and
        // every other trap on the gallery floor.
        Stand(t.position.x - (trap.EndsWith("movingGear") ? 2 : 0), trap == "dici" ? LevelObjectsScene.LedgeY : LevelObjectsScene.GalleryY);
        Assert.True(p.Until(() => Pig.Props.HP < hp, 5));
        Assert.Equal(hp - att, Pig.Props.HP);
        // The run counter of trap hits must have counted this hit.
        Assert.True(GameRunSetting.getNum_XianJingHit() >= 1);
        Assert.Equal(U_STATE.HITED, State);
        // Exploding traps destroy themselves within a second; Unity's overloaded == makes a
        // destroyed transform compare equal to null.
        if (trap.EndsWith("boom") || trap.EndsWith("bomb")) Assert.True(p.Until(() => t == null, 1));
    }

    [Fact]
    public void ElectricAreaRestsSwitchedOffBetweenSteps()
    {
        var p = Level(1);
        var area = Item("jiguan/gallery/electricGenerator/center").GetComponentInChildren<AreaGear>();
        // Once the collider switches off, the area must keep scale 3 for half a second; after it
        // switches on again it must shrink below 3 within a second.
        Assert.True(p.Until(() => !area.GetComponent<Collider>().enabled, 4));
        Assert.Equal(3, area.transform.localScale.x, 2);
        p.Wait(0.5f);
        Assert.Equal(3, area.transform.localScale.x, 2);
        Assert.True(p.Until(() => area.GetComponent<Collider>().enabled, 1));
        p.Wait(1);
        Assert.True(area.transform.localScale.x < 3);
    }

    [Fact]
    public void APlateOpensItsDoorAndALeverOrALookingPlateTheirs()
    {
        var p = Level(0);
        // Walking right from 1.5 units before the door stops at DoorX - 1, where the closed door
        // blocks.
        Stand(LevelObjectsScene.DoorX - 1.5f);
        p.Run("axis Horizontal 1");
        p.Wait(0.5f);
        Assert.Equal(LevelObjectsScene.DoorX - 1, Pig.transform.position.x, 2);
        // Walking back left for half a second must disable the door's left collider, and the hero
        // can then pass DoorX + 1.
        p.Run("axis Horizontal -1");
        p.Wait(0.5f);
        Assert.False(Item("jiguan/door2/left").GetComponent<BoxCollider>().enabled);
        p.Run("axis Horizontal 1");
        Assert.True(p.Until(() => Pig.transform.position.x > LevelObjectsScene.DoorX + 1, 2));

        p = Level(2);
        // In level 2 the closed door stops a hero coming from the right at doorX + 0.75.
        float doorX = Item("jiguan/door").position.x;
        Stand(doorX + 1.5f);
        p.Run("axis Horizontal -1");
        p.Wait(0.5f);
        Assert.Equal(doorX + 0.75f, Pig.transform.position.x, 2);
        // Walking right from 1.5 units left of the lever lock3 must get the hero past the door.
        Stand(Item("jiguan/lock3").position.x - 1.5f);
        p.Run("axis Horizontal 1");
        Assert.True(p.Until(() => Pig.transform.position.x > doorX + 1, 2));

        var lift = Item("jiguan/fireBoxLift");
        // The look plate freezes the hero, moves the camera exactly onto lookLift, releases the
        // hero, and fireBoxLift rises above 3.
        Stand(Item("jiguan/lookPlate").position.x);
        p.Wait(0.5f);
        Assert.True(GameRunSetting.getPigMoveStop());
        Assert.True(p.Until(() => BearCameraController.Instance.transform.position == Item("jiguan/lookLift").position, 3));
        Assert.True(p.Until(() => !GameRunSetting.getPigMoveStop(), 5));
        Assert.True(p.Until(() => lift.position.y > 3, 5));
    }

    /// <summary>A plate that lets go when empty does so when what pressed it is destroyed; a lever on
    /// a timer that showed its door switches it off again, shown the same way.</summary>
    [Fact]
    public void TimedSwitchesLetGoOfTheirTargets()
    {
        var p = Level(0);
        var plate = Item("jiguan/lock1").GetComponent<Lock1Control>();
        // Forced to the Out type, the plate lets go once nothing presses it.
        plate.myType = Lock1Control.Type.Out;
        // Tagged SnowBall and held still by a kinematic body half a unit above the plate.
        var snowball = new GameObject("snowball");
        snowball.tag = "SnowBall";
        snowball.transform.position = plate.transform.position + new Vector3(0, 0.5f, 0);
        Builder.Box(snowball, new Vector3(0.8f, 0.8f, 0.8f));
        snowball.AddComponent<Rigidbody>().isKinematic = true;
        Assert.True(p.Until(() => plate.isActivation, 1));
        // Destroying the presser must release the plate, and its moving part settles back at local
        // y 0.17.
        Object.Destroy(snowball);
        Assert.True(p.Until(() => !plate.isActivation, 1));
        p.Wait(0.5f);
        Assert.Equal(0.17f, plate.item.localPosition.y, 2);
        Assert.Empty(Engine.Errors);

        p = Level(2);
        var lever = Item("jiguan/lock3").GetComponent<Lock3Control>();
        var door = Item("jiguan/door").GetComponent<DoorControl>();
        // Made a countdown lever that shows lookLift when it fires.
        lever.myType = Lock3Control.Type.Countdown;
        lever.isLook = true;
        lever.showTarget = Item("jiguan/lookLift");
        Stand(lever.transform.position.x - 1.5f);
        p.Run("axis Horizontal 1");
        // Ten frames of walking reach the lever, then input stops.
        p.Frames(10);
        p.Run("axis Horizontal 0");
        Assert.True(p.Until(() => door.isActivation, 5));
        // The door must close again within 15 s, and the hero must be free to move afterwards.
        Assert.True(p.Until(() => !door.isActivation, 15));
        Assert.True(p.Until(() => !GameRunSetting.getPigMoveStop(), 5));
    }

    [Fact]
    public void ALookingPlateWhoseViewCannotBeShownLeavesTheHeroFree()
    {
        var p = Level(2);
        var plate = Item("jiguan/lookPlate").GetComponent<Lock1Control>();
        // With the checkpoint as its target the plate has no view to show, so the hero must not be
        // frozen and walks past within a second.
        plate.showTarget = Item("jiguan/checkpoint");
        Stand(plate.transform.position.x);
        p.Wait(0.5f);
        Assert.False(GameRunSetting.getPigMoveStop());
        p.Run("axis Horizontal 1");
        Assert.True(p.Until(() => Pig.transform.position.x > plate.transform.position.x + 1, 1));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A spike paused and played again sinks with its tween alone and waits there.</summary>
    [Fact]
    public void ASpikePlayedAgainSinksSteadily()
    {
        var p = Level(1);
        var thorn = Item("jiguan/gallery/sunkens/thorn").GetComponent<SunkensThorn>();
        float baseY = Item("jiguan/gallery/sunkens").position.y;
        // Paused for 0.2 s and played again; 1.2 s later the thorn must sit 1.5 below its parent,
        // to two decimals.
        thorn.setPause();
        p.Wait(0.2f);
        thorn.setPlay();
        p.Wait(1.2f);
        Assert.Equal(baseY - 1.5f, thorn.transform.position.y, 2);
    }

    /// <summary>A hero who reaches the portal in the air falls to the ground and poses.</summary>
    [Fact]
    public void AHeroWinningInTheAirLandsAndPoses()
    {
        var p = Level(1);
        // Running first puts the hero in RUN; the teleport then puts it in the air 1.2 before the
        // portal, and WIN must come while it is still above 1.
        Stand(LevelScene.PortalX - 4);
        p.Wait(1.5f);
        p.Run("axis Horizontal 1");
        Assert.True(p.Until(() => State == U_STATE.RUN, 1));
        Stand(LevelScene.PortalX - 1.2f, 1.5f);
        Assert.True(p.Until(() => State == U_STATE.WIN, 1));
        Assert.True(Pig.transform.position.y > 1);
        p.Wait(1);
        // The win pose lands on the ground, between 0 and 0.2, and plays heroName followed by
        // zhaopai.
        Assert.InRange(Pig.transform.position.y, 0, 0.2f);
        Assert.Equal(Pig.heroName + "zhaopai", Pig.m_animation.Playing);
    }

    [Fact]
    public void WalkingOnARisingLiftKeepsTheHeroOnIt()
    {
        var p = Level(2);
        var lift = Item("jiguan/fireBoxLift");
        // The lift is started directly rather than through the look plate.
        lift.GetComponent<FireBoxLiftControl>().setActivation();
        Stand(lift.position.x, lift.position.y + 0.2f);
        Assert.True(p.Until(() => lift.position.y > 3, 5));
        p.Run("axis Horizontal -1");
        p.Frames(5);
        // Five frames of walking left on the raised lift keep the hero within a unit of its centre
        // and 0.2 above it.
        Assert.True(Pig.transform.position.x > lift.position.x - 1);
        Assert.Equal(lift.position.y + 0.2f, Pig.transform.position.y, 1);
    }

    [Fact]
    public void PickupsRaiseTheScoreShown()
    {
        var p = Level(0);
        Stand(LevelObjectsScene.CoinsX - 1);
        p.Run("axis Horizontal 1");
        p.Run("key Jump");
        p.Wait(0.8f);
        p.Run("axis Horizontal 0");
        // Five coins are collected; the shown text is compared with 250, which matches 5 ×
        // CoinScore only when CoinScore is 50.
        Assert.Equal(5 * LevelObjectsScene.CoinScore, GameRunSetting.getNum_Score());
        // 25 frames are stepped before the text is read, as in the HUD test.
        p.Frames(25);
        Assert.Equal("分数 250", TestGame.Get<Text>("Canvas/topPanel/count").text);

        Stand(LevelObjectsScene.RingX + 1);
        p.Run("axis Horizontal 1");
        p.Run("key Jump");
        p.Wait(0.5f);
        // A jump through the ring collects three lollipops, each adding LollipopScore.
        Assert.Equal(3, GameRunSetting.getNum_BangBangTang());
        Assert.Equal(250 + 3 * LevelObjectsScene.LollipopScore, GameRunSetting.getNum_Score());

        var cactus = Item("jiguan/cacti");
        Stand(cactus.position.x - 1.5f);
        p.Run("axis Horizontal 0");
        p.Wait(1);
        p.Run("key K");
        Assert.True(p.Until(() => cactus == null, 1));
        // Breaking the cactus leaves four children under the pool manager.
        Assert.Equal(4, Player.Find("Obj_poolManager").transform.childCount);
        p.Wait(1);
        Stand(LevelObjectsScene.GroupX - 3);
        p.Run("axis Horizontal 1");
        p.Wait(1.7f);
        // Walking into the group brings the total score to 450.
        Assert.Equal(450, GameRunSetting.getNum_Score());
    }

    [Fact]
    public void APitHurtsAndPutsTheHeroBackOnTheLastCheckpoint()
    {
        var p = Level(2);
        var checkpoint = Item("jiguan/checkpoint");
        Stand(checkpoint.position.x);
        p.Frames(2);
        int hp = Pig.Props.HP;
        Stand(Item("jiguan/hole").position.x);
        p.Frames(2);
        // A pit costs exactly 20 HP and raises the camera's drop flag; within 1.1 s the hero is
        // back at the checkpoint's x and the flag is cleared.
        Assert.Equal(hp - 20, Pig.Props.HP);
        Assert.True(BearCameraController.Instance.isPigDropInHole);
        p.Wait(1.1f);
        Assert.Equal(checkpoint.position.x, Pig.transform.position.x, 1);
        Assert.False(BearCameraController.Instance.isPigDropInHole);
    }

    [Fact]
    public void RunnerPiecesMoveAndAreHandedBackToBeDestroyed()
    {
        var p = Level(2);
        var chunk = Player.Find("Runner/chunk").transform;
        // Chunks move toward negative z; the car is destroyed by itself within 3 s, and a chunk
        // moved to z -99.99 is destroyed within a second.
        float z = chunk.position.z;
        p.Wait(0.5f);
        Assert.True(chunk.position.z < z);
        Assert.True(p.Until(() => Player.Find("Runner/car") == null, 3));
        chunk.position = new Vector3(0, 0, -99.99f);
        Assert.True(p.Until(() => chunk == null, 1));
    }
}
