using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using VacuumShaders.CurvedWorld;

/// <summary>
/// The traversal objects, traps, switches, doors and pickups each level holds, past the enemies'
/// first stand (EnemyScene.FirstX). Every level has the same first stretch: a pressure plate with
/// the door it opens, a lift up to a ledge with spikes, a bounce pad, coins overhead, a hanging
/// ring, and eight lollipops on the way; nothing solid stands within 20 left of a boss arena, where
/// its boss flies in. After it each level but a boss map (whose arena stands there) holds one of
/// three groups (guanID % 3): traversal (cactus, vine, slope, swing bar, a lift up to a physics box
/// and its kerb, ball), the traps on a gallery its own lift reaches, or lifts and switches (falling
/// lift, turntable, organ lift with its plate and camera view, lever and door, checkpoint and a
/// pit's zone to jump, treasure, the Curved World runner pieces). Ground top is y = 0. Up to the
/// pit, a hero who only walks right meets nothing that scores, hurts or bars the way for good:
/// pickups hang overhead, traps and the box stand up high.
/// </summary>
public static class LevelObjectsScene
{
    public const float PlateX = 21, DoorX = 24, LiftX = 27.5f, LedgeX = 32.5f, LedgeY = 4.5f, ThornX = 33.5f, PadX = 37,
        CoinsX = 47, CoinsY = 2.7f, RingX = 54, RingY = 3.6f, GroupX = 58, GalleryY = 4;
    public const int CoinScore = 50, LollipopScore = 50;

    public static void Add(LevelScene.Level level)
    {
        var items = level.items;
        // The coin that flies to the HUD, as the obj pool's dropped coins (CoinPrefabs) have it.
        var fly = level.objPool.prefabs[0].GetComponent<GoldAI2>().fly_coin;
        var pickups = items.m_shouJiParent;
        var organs = items.jiguanParent.transform;

        var door = Door2(organs, DoorX);
        Plate(organs, PlateX, door.gameObject);
        Lift(organs, LiftX, 0.2f, new Vector2(0, 4));
        LevelScene.Solid(level.map, "ledge", LedgeX, LedgeY - 0.25f, 4, 0.5f);
        Thorn(organs, ThornX, LedgeY);
        Pad(organs, PadX);
        for (int i = 0; i < 5; i++) Pickup(pickups, "coin", CoinsX + i, CoinsY, fly, ScoreItem.ItemType.score, FlyItem.CoinType.jinbi, CoinScore);
        Ring(items.DiaohuanParent.transform, RingX, RingY);
        var lollipops = new[] { new Vector2(LiftX, 5.2f), new Vector2(LedgeX - 1.2f, LedgeY + 0.6f), new Vector2(LedgeX - 0.2f, LedgeY + 0.6f),
            new Vector2(CoinsX + 5.2f, CoinsY), new Vector2(RingX, 2.6f), new Vector2(RingX + 1.8f, CoinsY), new Vector2(RingX + 2.6f, CoinsY), new Vector2(RingX + 3.4f, CoinsY) };
        foreach (var p in lollipops)
            Pickup(pickups, "bangbangtang", p.x, p.y, fly, ScoreItem.ItemType.collect, FlyItem.CoinType.bangbangtang, LollipopScore);

        if (items.enemyParent.Find("bossArena") != null) return;
        switch (level.guanID % 3)
        {
            case 0: Traversal(level); break;
            case 1: Traps(level); break;
            default: LiftsAndSwitches(level); break;
        }
    }

    // ---------------- the groups ----------------

    static void Traversal(LevelScene.Level level)
    {
        var items = level.items;
        Cactus(items.jiguanParent.transform, GroupX + 1);
        Vine(items.tengwanParent.transform, GroupX + 5, RingY);
        Slope(items.jiguanParent.transform, GroupX + 12);
        Bar(items.hauganParent.transform, GroupX + 19, RingY);
        Lift(items.jiguanParent.transform, GroupX + 23, 0.2f, new Vector2(0, 4)).name = "boxLift";
        LevelScene.Solid(level.map, "boxLedge", GroupX + 28, LedgeY - 0.25f, 5, 0.5f);
        LevelScene.Solid(level.map, "kerb", GroupX + 30.25f, LedgeY + 0.075f, 0.5f, 0.15f);
        PhysicBox(items.jiguanParent.transform, GroupX + 26.5f, LedgeY);
        Ball(items.jiguanParent.transform, GroupX + 29.5f);
    }

    /// <summary>The traps stand on a gallery (its floor top GalleryY, its objects under "gallery"),
    /// reached by a lift; a walker passes under them.</summary>
    static void Traps(LevelScene.Level level)
    {
        Lift(level.items.jiguanParent.transform, GroupX + 1.5f, 0.2f, new Vector2(0, GalleryY)).name = "galleryLift";
        LevelScene.Solid(level.map, "galleryFloor", GroupX + 17.5f, GalleryY - 0.25f, 27, 0.5f);
        var t = Builder.Obj("gallery", level.items.jiguanParent.transform, 0, GalleryY).transform;
        Axe(t, GroupX + 5);
        Fire(t, GroupX + 7.5f);
        FireBox(t, GroupX + 10);
        Sunkens(t, GroupX + 12.5f);
        var thorn2 = Thorn(t, GroupX + 15, 0);
        thorn2.name = "dici2";
        thorn2.isContinue = true;
        thorn2.gameObject.AddComponent<Thorn2Control>();
        Boom(t, GroupX + 17.5f);
        Bomb(t, GroupX + 20);
        Stone(t, GroupX + 22.5f);
        RotateGear(t, GroupX + 26);
        Electric(t, GroupX + 29.5f);
        MovingGear(t, GroupX + 30.5f);
    }

    static void LiftsAndSwitches(LevelScene.Level level)
    {
        var t = level.items.jiguanParent.transform;
        FallingLift(t, GroupX + 2, 2.6f);
        Turntable(t, GroupX + 8, 5.8f);
        var lift = OrganLift(t, GroupX + 17, 2.4f);
        var plate = Plate(t, GroupX + 14, lift.gameObject);
        plate.name = "lookPlate";
        plate.isLook = true;
        plate.showTarget = Builder.Obj("lookLift", t, GroupX + 17, 4, -8).transform;
        plate.showTarget.gameObject.AddComponent<LookOrganControl>();
        Builder.Obj("tips", plate.showTarget);
        var door = Door(t, GroupX + 21.5f);
        Lever(t, GroupX + 20, door.gameObject);
        var checkpoint = Builder.Obj("checkpoint", t, GroupX + 23, 0);
        Builder.Box(checkpoint, new Vector3(1, 3, 2), true, new Vector3(0, 1.5f, 0));
        checkpoint.AddComponent<Checkpoint>();
        var hole = Builder.Obj("hole", t, GroupX + 26, 0);
        Builder.Box(hole, new Vector3(2, 0.5f, 2), true, new Vector3(0, 0.25f, 0));
        hole.AddComponent<Hole>();
        var treasure = Builder.Obj("treasure", level.items.m_shouJiParent, GroupX + 29, 0.6f);
        Builder.Box(treasure, new Vector3(0.8f, 0.8f, 0.8f), true);
        treasure.AddComponent<Treasure>();
        Runner(GroupX, 30);
    }

    // ---------------- pickups ----------------

    /// <summary>A coin or lollipop floating at (x, y): a trigger with a still rigidbody.</summary>
    static ScoreItem Pickup(Transform parent, string name, float x, float y, FlyItem fly, ScoreItem.ItemType type, FlyItem.CoinType coin, int score)
    {
        var go = Builder.Obj(name, parent, x, y);
        Builder.Box(go, new Vector3(0.6f, 0.6f, 0.6f), true);
        go.AddComponent<Rigidbody>().useGravity = false;
        var item = go.AddComponent<ScoreItem>();
        item.type = type;
        item.coinType = coin;
        item.score = score;
        item.fly_coin = fly;
        if (type == ScoreItem.ItemType.score) go.AddComponent<goldItem>();
        return item;
    }

    // ---------------- traversal ----------------

    /// <summary>A bounce pad on the ground: its trigger throws the hero up by JumpForce.</summary>
    static JumpBed Pad(Transform parent, float x)
    {
        var go = Builder.Obj("jumpBed", parent, x, 0);
        Builder.Box(go, new Vector3(1.6f, 0.4f, 2), true, new Vector3(0, 0.2f, 0));
        Builder.Clip(go.AddComponent<Animation>(), "bounce", 0.5f);
        var bed = go.AddComponent<JumpBed>();
        bed.JumpForce = new Vector2(0, 14);
        return bed;
    }

    /// <summary>A ring overhead that a jumping hero hangs from.</summary>
    static DiaohuanController Ring(Transform parent, float x, float y)
    {
        var go = Builder.Obj("diaohuan", parent, x, y);
        Builder.Box(go, new Vector3(0.6f, 0.6f, 2), true);
        return go.AddComponent<DiaohuanController>();
    }

    /// <summary>A vine overhead, 6 long, that a jumping hero hangs from and moves along; its pieces below.</summary>
    static TengWanController Vine(Transform parent, float x, float y)
    {
        var go = Builder.Obj("tengwan", parent, x, y);
        Builder.Box(go, new Vector3(6, 0.6f, 2), true);
        for (int i = 0; i < 2; i++)
        {
            var piece = Builder.Obj("item" + i, go.transform, -1.5f + 3 * i, 0);
            Builder.Box(piece, new Vector3(3, 0.6f, 2), true);
            piece.AddComponent<TengWanItem>().ID = i;
        }
        return go.AddComponent<TengWanController>();
    }

    /// <summary>A slope zone tilted 30 degrees down to the right: the hero slides through it.</summary>
    static HuapoController Slope(Transform parent, float x)
    {
        var go = Builder.Obj("huapo", parent, x, 1.5f);
        go.transform.rotation = Quaternion.Euler(0, 0, -30);
        Builder.Box(go, new Vector3(6, 1, 2), true);
        return go.AddComponent<HuapoController>();
    }

    /// <summary>A swing bar overhead, 6 long, slid along to the right by a hero who jumps to it.</summary>
    static HuagansController Bar(Transform parent, float x, float y)
    {
        var go = Builder.Obj("huagan", parent, x, y);
        go.tag = TagLayerManager.Tag_Scene_HuaGan;
        Builder.Box(go, new Vector3(6, 0.6f, 2), true);
        return go.AddComponent<HuagansController>();
    }

    /// <summary>A ball on the ground that a running hero pushes ahead.</summary>
    static PlayerBall Ball(Transform parent, float x)
    {
        var go = Builder.Obj("ball", parent, x, 0.5f);
        go.AddComponent<SphereCollider>();
        Builder.Box(go, new Vector3(1.6f, 1, 1), true);
        go.AddComponent<Rigidbody>();
        return go.AddComponent<PlayerBall>();
    }

    /// <summary>A box with a rigidbody that moves away from a hero leaning on it. Its trigger, wider than
    /// the box, starts above the floor, so a low kerb stops the box without touching the trigger.</summary>
    static Physic_box PhysicBox(Transform parent, float x, float y)
    {
        var go = Builder.Obj("physicBox", parent, x, y + 0.5f);
        Builder.Box(go, Vector3.one);
        Builder.Box(go, new Vector3(2, 0.8f, 1), true, new Vector3(0, 0.1f, 0));
        var rb = go.AddComponent<Rigidbody>();
        rb.drag = 5;
        rb.freezeRotation = true;
        return go.AddComponent<Physic_box>();
    }

    /// <summary>A shuttle lift: the solid top first (its top above the pivot, as the script's ride
    /// check wants), then the trigger on it that carries the rider.</summary>
    static LiftController Lift(Transform parent, float x, float y, Vector2 offset)
    {
        var go = Builder.Obj("lift", parent, x, y);
        Builder.Box(go, new Vector3(3, 0.4f, 2), false, new Vector3(0, 0.05f, 0));
        Builder.Box(go, new Vector3(3, 0.4f, 2), true, new Vector3(0, 0.45f, 0));
        var lift = go.AddComponent<LiftController>();
        lift.Offset = offset;
        lift.liftTime = 2;
        return lift;
    }

    /// <summary>A platform that drops away 20 down once stood on, then comes back: solid first, trigger on top.</summary>
    static Lift2Controller FallingLift(Transform parent, float x, float y)
    {
        var go = Builder.Obj("lift2", parent, x, y);
        Builder.Box(go, new Vector3(2.5f, 0.4f, 2));
        var lift = go.AddComponent<Lift2Controller>();
        lift.liftBox2 = Builder.Box(go, new Vector3(2.5f, 0.4f, 2), true, new Vector3(0, 0.4f, 0));
        return lift;
    }

    /// <summary>A turntable with four upright seats 3 from its centre that carry whoever stands on them.</summary>
    static Lift3Control Turntable(Transform parent, float x, float y)
    {
        var go = Builder.Obj("lift3", parent, x, y);
        var table = go.AddComponent<Lift3Control>();
        var at = new[] { new Vector2(0, -3), new Vector2(3, 0), new Vector2(0, 3), new Vector2(-3, 0) };
        for (int i = 0; i < at.Length; i++)
        {
            var seat = Builder.Obj("seat" + i, go.transform, at[i].x, at[i].y);
            Builder.Box(seat, new Vector3(2, 0.3f, 2));
            Builder.Box(seat, new Vector3(2, 0.4f, 2), true, new Vector3(0, 0.35f, 0));
            seat.AddComponent<Lift3ItemControl>();
        }
        return table;
    }

    /// <summary>A lift that waits for its switch, then shuttles 4 up.</summary>
    static FireBoxLiftControl OrganLift(Transform parent, float x, float y)
    {
        var go = Builder.Obj("fireBoxLift", parent, x, y);
        Builder.Box(go, new Vector3(2.5f, 0.4f, 2));
        var lift = go.AddComponent<FireBoxLiftControl>();
        lift.liftType = FireBoxLiftControl.LiftType.organ;
        lift.Offset = new Vector2(0, 4);
        lift.liftTime = 2;
        lift.items = new OrganBase[0];
        return lift;
    }

    // ---------------- switches and doors ----------------

    /// <summary>A pressure plate on the ground: its top (item) sinks when pressed and switches the targets on.</summary>
    static Lock1Control Plate(Transform parent, float x, params GameObject[] targets)
    {
        var go = Builder.Obj("lock1", parent, x, 0);
        Builder.Box(go, new Vector3(1.5f, 0.4f, 2), true, new Vector3(0, 0.2f, 0));
        var plate = go.AddComponent<Lock1Control>();
        plate.item = Builder.Obj("item", go.transform, 0, 0.17f).transform;
        plate.target = targets;
        return plate;
    }

    /// <summary>A lever the hero turns by walking into it; it switches the targets on.</summary>
    static Lock3Control Lever(Transform parent, float x, params GameObject[] targets)
    {
        var go = Builder.Obj("lock3", parent, x, 0);
        Builder.Box(go, new Vector3(1, 2, 2), true, new Vector3(0, 1, 0));
        var lever = go.AddComponent<Lock3Control>();
        lever.item = Builder.Obj("item", go.transform, 0, 0.5f).transform;
        lever.item.localRotation = Quaternion.Euler(0, 0, 23);
        lever.target = targets;
        return lever;
    }

    /// <summary>A double door across the way: two solid hinged halves, closed until switched on.</summary>
    static Door2Control Door2(Transform parent, float x)
    {
        var go = Builder.Obj("door2", parent, x, 0);
        var half = new HingeJoint[2];
        for (int i = 0; i < 2; i++)
        {
            var h = Builder.Obj(i == 0 ? "left" : "right", go.transform, i == 0 ? -0.25f : 0.25f, 0);
            Builder.Box(h, new Vector3(0.5f, 6, 4), false, new Vector3(0, 3, 0));
            half[i] = h.AddComponent<HingeJoint>();
        }
        var door = go.AddComponent<Door2Control>();
        door.leftItem = half[0];
        door.rightItem = half[1];
        return door;
    }

    /// <summary>A door its animator opens (isOpen): its solid leaf bars the way until isOpen hides it.</summary>
    public static DoorControl Door(Transform parent, float x)
    {
        var go = Builder.Obj("door", parent, x, 0);
        Builder.Box(Builder.Obj("leaf", go.transform), new Vector3(0.5f, 6, 4), false, new Vector3(0, 3, 0));
        var door = go.AddComponent<DoorControl>();
        door.anim = go.AddComponent<Animator>();
        door.anim.hides["isOpen"] = "leaf";
        return door;
    }

    /// <summary>A cactus that an attack breaks into dropped coins.</summary>
    static CactiItem Cactus(Transform parent, float x)
    {
        var go = Builder.Obj("cacti", parent, x, 0);
        Builder.Box(go, new Vector3(1, 2, 2), true, new Vector3(0, 1, 0));
        var cactus = go.AddComponent<CactiItem>();
        cactus.m_meshRenderer = go.AddComponent<MeshRenderer>();
        cactus.m_suile = Builder.Obj("suilie", go.transform).AddComponent<ParticleSystem>();
        return cactus;
    }

    // ---------------- traps ----------------

    /// <summary>Spikes on the floor at height y.</summary>
    static ThornControl Thorn(Transform parent, float x, float y)
    {
        var go = Builder.Obj("dici", parent, x, y);
        Builder.Box(go, new Vector3(2, 0.5f, 2), true, new Vector3(0, 0.25f, 0));
        return go.AddComponent<ThornControl>();
    }

    /// <summary>An axe hanging over the way, its blade at head height; the animator swings it, the drop model waits hidden.</summary>
    static AxeControl Axe(Transform parent, float x)
    {
        var go = Builder.Obj("axe", parent, x, 0);
        Builder.Box(go, new Vector3(1, 1.5f, 2), true, new Vector3(0, 1.75f, 0));
        go.AddComponent<Rigidbody>().isKinematic = true;
        var axe = go.AddComponent<AxeControl>();
        axe.m_curType = OrganBase.OrganType.Axe;
        axe.m_animator = go.AddComponent<Animator>();
        axe.m_originMesh = go.AddComponent<MeshRenderer>();
        var drop = Builder.Obj("drop", go.transform);
        axe.m_dropModelMesh = drop.AddComponent<SkinnedMeshRenderer>();
        axe.m_dropModelMesh.enabled = false;
        axe.m_dropAnimator = drop.AddComponent<Animator>();
        axe.m_anim = drop.AddComponent<Animation>();
        Builder.Clip(axe.m_anim, "m2_AxeDie", 1);
        return axe;
    }

    /// <summary>A fire on the floor with its animation and flames; its trigger burns while lit.</summary>
    static FireControl Fire(Transform parent, float x)
    {
        var go = Builder.Obj("fire", parent, x, 0);
        var fire = go.AddComponent<FireControl>();
        fire.m_boxCollider = Builder.Box(go, new Vector3(1.5f, 1.5f, 2), true, new Vector3(0, 0.75f, 0));
        fire.m_animation = go.AddComponent<Animation>();
        Builder.Clip(fire.m_animation, "fire", 1, WrapMode.Loop);
        fire.m_particle = Builder.Obj("flame", go.transform).AddComponent<ParticleSystem>();
        fire.m_particle.loop = true;
        return fire;
    }

    /// <summary>A fire box: flames and a trigger that burns while lit.</summary>
    static FireBoxControl FireBox(Transform parent, float x)
    {
        var go = Builder.Obj("fireBox", parent, x, 0);
        var fire = go.AddComponent<FireBoxControl>();
        fire.m_boxCollider = Builder.Box(go, new Vector3(1.5f, 1.5f, 2), true, new Vector3(0, 0.75f, 0));
        fire.m_particle = Builder.Obj("flame", go.transform).AddComponent<ParticleSystem>();
        fire.m_particle.loop = true;
        return fire;
    }

    /// <summary>A spike base with its spike sunk below the floor, rising and sinking in turn.</summary>
    static Sunkens Sunkens(Transform parent, float x)
    {
        var go = Builder.Obj("sunkens", parent, x, 0);
        var sunkens = go.AddComponent<Sunkens>();
        sunkens.m_thorn = Builder.Obj("thorn", go.transform, 0, -1.5f);
        Builder.Box(sunkens.m_thorn, new Vector3(1.4f, 1, 2), true, new Vector3(0, 0.5f, 0));
        sunkens.m_thorn.AddComponent<SunkensThorn>();
        return sunkens;
    }

    /// <summary>A stone 6 up that drops when the hero walks into the zone under it.</summary>
    static StoneController Stone(Transform parent, float x)
    {
        var go = Builder.Obj("stone", parent, x, 6);
        Builder.Box(go, new Vector3(1.5f, 1.5f, 2), true);
        var stone = go.AddComponent<StoneController>();
        var zone = Builder.Obj("stoneZone", parent, x, 0);
        Builder.Box(zone, new Vector3(3, 2, 2), true, new Vector3(0, 1, 0));
        zone.AddComponent<StoneDeathZoneController>().m_stone = stone;
        return stone;
    }

    /// <summary>A fused trap on the floor: its trigger, the fuse clip m4_boom1 and the blast's centre.</summary>
    static GameObject Fused(Transform parent, string name, float x, out Animation fuse, out Transform center)
    {
        var go = Builder.Obj(name, parent, x, 0);
        Builder.Box(go, new Vector3(1.5f, 1, 2), true, new Vector3(0, 0.5f, 0));
        fuse = go.AddComponent<Animation>();
        Builder.Clip(fuse, "m4_boom1", 1);
        center = Builder.Obj("center", go.transform, 0, 0.5f).transform;
        return go;
    }

    static GameObject Blast() => Engine.Prefab("boomEffect", go => go.AddComponent<ParticleSystem>());

    /// <summary>A self-destructing trap: the hero's touch lights its fuse, then it blows up around its centre.</summary>
    static BoomControl Boom(Transform parent, float x)
    {
        var boom = Fused(parent, "boom", x, out var fuse, out var center).AddComponent<BoomControl>();
        boom.animation = fuse;
        boom.centerPosition = center;
        boom.effectBoom = Blast();
        return boom;
    }

    /// <summary>The bomb: the same fuse and blast.</summary>
    static BombController Bomb(Transform parent, float x)
    {
        var bomb = Fused(parent, "bomb", x, out var fuse, out var center).AddComponent<BombController>();
        bomb.animation = fuse;
        bomb.centerPosition = center;
        bomb.effectBoom = Blast();
        return bomb;
    }

    /// <summary>A generator whose electric area (the ElectricGear prefab: gear/area with AreaGear, and
    /// ThornControl for the touch that hurts) grows and shrinks around its first child, resting a
    /// second between.</summary>
    static ElectricGenerator Electric(Transform parent, float x)
    {
        var go = Builder.Obj("electricGenerator", parent, x, 1.5f);
        Builder.Obj("center", go.transform);
        var generator = go.AddComponent<ElectricGenerator>();
        generator.interval = 1;
        generator.isInIntervalDisable = true;
        generator.ElectricGear = Engine.Prefab("ElectricGear", g =>
        {
            var area = Builder.Obj("area", Builder.Obj("gear", g.transform).transform);
            Builder.Box(area, Vector3.one, true);
            area.AddComponent<AreaGear>();
            area.AddComponent<ThornControl>();
        });
        return generator;
    }

    /// <summary>An arm turning half a circle and back about a point 3 up, a toothed gear (ThornControl)
    /// at its end.</summary>
    static RotateGear RotateGear(Transform parent, float x)
    {
        var go = Builder.Obj("rotateGear", parent, x, 3);
        var blade = Builder.Obj("gear", go.transform, 0, -1.8f);
        Builder.Box(blade, new Vector3(0.8f, 0.8f, 2), true);
        blade.AddComponent<ThornControl>();
        return go.AddComponent<RotateGear>();
    }

    /// <summary>A gear (ThornControl) bobbing on its path (the "Path" child, local and relative) while
    /// the whole thing scrolls left with the background.</summary>
    static MovingGear MovingGear(Transform parent, float x)
    {
        var go = Builder.Obj("movingGear", parent, x, 0);
        var path = Builder.Obj("Path", go.transform, 0, 0.6f);
        Builder.Box(path, new Vector3(1, 1, 2), true);
        path.AddComponent<ThornControl>();
        var dt = path.AddComponent<DOTweenPath>();
        dt.wps = new List<Vector3> { new Vector3(0, 1.5f, 0) };
        dt.duration = 1.5f;
        dt.loops = -1;
        dt.loopType = LoopType.Yoyo;
        dt.relative = true;
        dt.isLocal = true;
        return go.AddComponent<MovingGear>();
    }

    /// <summary>The Curved World runner pieces, far behind the level: a chunk moving toward the
    /// camera and a car that places itself, each handed back to the scene manager to be destroyed.</summary>
    static void Runner(float x, float z)
    {
        var runner = Builder.Obj("Runner", null, x, 0, z);
        runner.AddComponent<Runner_SceneManager>();
        Builder.Obj("chunk", runner.transform).AddComponent<Runner_Chunk>();
        var car = Builder.Obj("car", runner.transform);
        car.AddComponent<Rigidbody>();
        car.AddComponent<Runner_Car>();
    }
}
