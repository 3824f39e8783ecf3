using System;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames_FH;

/// <summary>
/// The enemies and bosses each level holds. Along the way stand a few enemies, one every Spacing
/// from FirstX (as many as the level's kill goal asks, at least three); the kinds take turns from
/// level to level. On maps 5, 11 and 17 the boss's arena lies near the end: its trigger box, the
/// camera point, the gates either side and the coin shower, with the boss of that map.
/// Each enemy stands under a holder of its own (the scripts remove the holder when it dies), with
/// its two HP bars and, for those that walk back, its home point. The enemy's own child 0 is its
/// centre and child 1 its mesh; its clips are named as its states.
/// </summary>
public static class EnemyScene
{
    public const float FirstX = 14, Spacing = 6, ArenaX = 70;

    /// <summary>The kinds of enemy, in the order the levels take them.</summary>
    public static readonly Func<Transform, float, GameObject>[] Kinds =
    {
        TuShuGuai, JieKeGuai, HuoXiYi, TieLongGuai, Mushroom, Bat, Snake, Walker,
    };

    public static void Add(LevelScene.Level level)
    {
        Effects(level.effPool);
        CoinPrefabs.Add(level.objPool);
        var parent = level.items.enemyParent;
        int killable = 0, need = Math.Max(3, KillGoal(level.guanID));
        for (int i = 0; killable < need; i++)
        {
            int kind = (level.guanID + i) % Kinds.Length;
            Kinds[kind](parent, FirstX + Spacing * i);
            // The last kind, Enemy_13, counts no kill.
            if (kind != Kinds.Length - 1) killable++;
        }
        switch (level.guanID)
        {
            case 5: Arena(level, 0); break;
            case 11: Arena(level, 1); break;
            case 17: Arena(level, 2); break;
        }
    }

    /// <summary>The kill goal (goal type 1) of the level, 0 when it has none.</summary>
    static int KillGoal(int guanID)
    {
        var row = GameData.Instance.levelObj.dataArray[guanID];
        for (int i = 0; i < row.Mubiaotype.Length; i++)
            if (row.Mubiaotype[i] == 1) return row.Mubiaonum[i];
        return 0;
    }

    /// <summary>The effects Eff_poolManager spawns by name.</summary>
    static void Effects(SpawnPool pool)
    {
        foreach (var name in new[] { "TX_Enemy_tielongguai@Attack", "TX_Enemy_tielongguai@Die", "TX_paodan@baozha", "TX_kalunguai@daodangenzong", "TX_shixiangguai@siwang" })
            pool.prefabs.Add(Engine.Prefab(name, go => go.AddComponent<ParticleSystem>()).transform);
    }

    // ---------------- the enemies ----------------

    /// <summary>土鼠怪: burrows when the hero comes near and thrusts spikes up under a hero close by.</summary>
    public static GameObject TuShuGuai(Transform parent, float x)
    {
        var holder = Holder(parent, "Enemy_0_tuShuGuai", x, 0);
        var e = Body<Enemy_0_tuShuGuai>(holder, 1);
        e.playerAnimation = Clips(e, "", new[] { "Idle0", "Idle1" }, "Die", "UnderAttack0", "UnderAttack1", "Drilling0", "Unthread1");
        Shows(Clip(e.playerAnimation, "Attack1", 0.8f, (0.4f, "doEvent_DiCi")), "diCi", 0.4f, 1);
        e.centerPosition = e.transform.GetChild(0);
        Bars(holder, out e.sliderHp, out e.sliderHp2);
        e.attBox = new Vector3(10, 6, 4);
        e.attackEffect = new[] { Effect(e.transform, "dust", false) };
        var diCi = Builder.Obj("diCi", e.transform);
        var group = diCi.AddComponent<Boss1CiGroup>();
        group.ci = new Boss1Ci[3];
        for (int i = 0; i < 3; i++)
        {
            var ci = Builder.Obj("ci" + i, diCi.transform, 0, 0, 1.2f * (i - 1));
            Builder.Box(ci, new Vector3(1, 1.5f, 1), true, new Vector3(0, 0.75f, 0));
            group.ci[i] = ci.AddComponent<Boss1Ci>();
        }
        e.obj_diCi = group;
        return holder;
    }

    /// <summary>杰克怪: stands and shoots a bullet at a hero in sight.</summary>
    public static GameObject JieKeGuai(Transform parent, float x) => JieKe(parent, x).transform.parent.gameObject;

    static Enemy_1_JieKeGuai JieKe(Transform parent, float x)
    {
        var holder = Holder(parent, "Enemy_1_JieKeGuai", x, 0);
        var e = Body<Enemy_1_JieKeGuai>(holder, 1.6f);
        e.playerAnimation = Clips(e, "", new[] { "Idle" }, "Die", "UnderAttack");
        Clip(e.playerAnimation, "Attack", 0.8f, (0.4f, "doEveny_Bullet"));
        e.centerPosition = e.transform.GetChild(0);
        e.firePosition = Builder.Obj("firePosition", e.transform, 0, 1, 0.8f).transform;
        Bars(holder, out e.sliderHp, out e.sliderHp2);
        e.attBox = new Vector3(12, 4, 4);
        e.attackEffect = new[] { Effect(e.transform, "fire", false) };
        e.bullet = Engine.Prefab("Bullet_JieKe", go =>
        {
            Builder.Box(go, new Vector3(0.5f, 0.5f, 0.5f), true);
            go.AddComponent<Rigidbody>().isKinematic = true;
        }).AddComponent<Bullet_JieKe>();
        return e;
    }

    /// <summary>火蜥蜴: wanders, chases a hero in sight and breathes fire at close range.</summary>
    public static GameObject HuoXiYi(Transform parent, float x)
    {
        var holder = Holder(parent, "Enemy_2_huoXiYi", x, 0);
        var e = Body<Enemy_2_huoXiYi>(holder, 1);
        e.playerAnimation = Clips(e, "", new[] { "Idle", "Run" }, "Die", "UnderAttack");
        var attack = Clip(e.playerAnimation, "Attack", 0.8f);
        Shows(attack, "fire", 0.3f, 0.9f);
        Shows(attack, "attBox", 0.3f, 0.9f);
        e.centerPosition = e.transform.GetChild(0);
        e.oPoint = Home(holder);
        Bars(holder, out e.sliderHp, out e.sliderHp2);
        e.attBox = new Vector3(10, 4, 4);
        e.eff_fire = Effect(e.transform, "fire", false);
        e.enemyAttBox = AttBox(e.transform, "attBox", new Vector3(1, 1, 2), new Vector3(0, 0.5f, 1.5f));
        e.enemyAttBox.gameObject.SetActive(false);
        return holder;
    }

    /// <summary>铁龙怪: stands and launches a homing missile at a hero in sight.</summary>
    public static GameObject TieLongGuai(Transform parent, float x)
    {
        var holder = Holder(parent, "Enemy_3_TieLongGuai", x, 0);
        var e = Body<Enemy_3_TieLongGuai>(holder, 2);
        e.playerAnimation = Clips(e, "", new[] { "Idle" }, "Hit");
        Clip(e.playerAnimation, "Attack", 0.8f, (0.4f, "doEveny_Bullet"));
        Clip(e.playerAnimation, "Die", 0.6f, (0, "doEveny_Die"));
        e.centerPosition = e.transform.GetChild(0);
        e.firePosition = Builder.Obj("firePosition", e.transform, 0, 2, 0.5f).transform;
        Bars(holder, out e.sliderHp, out e.sliderHp2);
        e.attBox = new Vector3(16, 8, 4);
        e.bullet = Missile();
        return holder;
    }

    /// <summary>蘑菇 (Enemy13): wanders and runs into a hero in sight.</summary>
    public static GameObject Mushroom(Transform parent, float x)
    {
        var holder = Holder(parent, "Enemy13", x, 0);
        var e = Body<Enemy13>(holder, 1);
        e.playerAnimation = Clips(e, e.enemyname, new[] { "Idle", "Run" }, "Die", "UnderAttack", "Attack");
        e.centerPosition = e.transform.GetChild(0);
        e.oPoint = Home(holder);
        Bars(holder, out e.sliderHp, out e.sliderHp2);
        e.attBox = new Vector3(10, 4, 4);
        return holder;
    }

    /// <summary>蝙蝠 (Enemy14): flies to and fro along its path and dives at a hero below.</summary>
    public static GameObject Bat(Transform parent, float x)
    {
        var holder = Holder(parent, "Enemy14", x, 3);
        var e = Body<Enemy14>(holder, 1);
        e.playerAnimation = Clips(e, e.enemyname, new[] { "Idle", "Run", "AttReady" }, "Die", "Attack");
        e.centerPosition = e.transform.GetChild(0);
        e.attPos = Builder.Obj("attPos", e.transform, 0, -2, 0).transform;
        e.oPoint = Home(holder);
        e.idlePath = new Transform[3];
        for (int i = 0; i < 3; i++)
            e.idlePath[i] = Builder.Obj("path" + i, holder.transform, 3 * (i - 1), i == 1 ? 0.5f : 0).transform;
        Bars(holder, out e.sliderHp, out e.sliderHp2);
        e.attBox = new Vector3(8, 6, 4);
        return holder;
    }

    /// <summary>蛇: wanders and lunges at a hero in sight.</summary>
    public static GameObject Snake(Transform parent, float x)
    {
        var holder = Holder(parent, "Enemy_6_Snake", x, 0);
        var e = Body<Enemy_6_snake>(holder, 0.8f);
        e.playerAnimation = Clips(e, e.enemyname, new[] { "Idle", "Run" }, "Die", "UnderAttack");
        Clip(e.playerAnimation, e.enemyname + "Attack", 0.8f, (0.2f, "attMoveStart"), (0.6f, "attMoveEnd"));
        e.centerPosition = e.transform.GetChild(0);
        Bars(holder, out e.sliderHp, out e.sliderHp2);
        e.attBox = new Vector3(8, 4, 4);
        e.attSpeed = 5;
        return holder;
    }

    /// <summary>Enemy_13: wanders and runs after a hero in sight, hurting by contact.</summary>
    public static GameObject Walker(Transform parent, float x)
    {
        var holder = Holder(parent, "Enemy_13", x, 0);
        var body = Body<Enemy_13>(holder, 1);
        body.playerAnimation = Clips(body, body.enemyname, new[] { "Idle", "Run" }, "Die", "UnderAttack", "Attack");
        body.centerPosition = body.transform.GetChild(0);
        AttBox(body.transform, "attBox", new Vector3(1.4f, 1, 1.4f), new Vector3(0, 0.5f, 0)).att = 2;
        return holder;
    }

    // ---------------- the bosses ----------------

    /// <summary>The arena near the end of a boss map: the trigger box at its entrance, the camera
    /// point, the gate behind (DoorControl, open until the fight, left of where its boss flies in) and
    /// the gate ahead (Door2Control, closed until the boss dies), the coin shower, and the boss of that map.</summary>
    static void Arena(LevelScene.Level level, int boss)
    {
        var parent = level.items.enemyParent;
        var arena = Builder.Obj("bossArena", parent, ArenaX, 0).transform;
        var cam = Builder.Obj("camPoint", arena, 0, 4, -25);
        var gates = new OrganBase[] { GateBehind(arena, -30), GateAhead(arena, 12) };
        var money = Builder.Obj("BossMoney", arena).AddComponent<BossMoney>();
        money.moneyPoint = new Transform[4];
        for (int i = 0; i < 4; i++) money.moneyPoint[i] = Builder.Obj("moneyPoint" + i, money.transform, 4 * i - 6, 3).transform;
        var box = Builder.Obj("bossBox", arena, -3, 2);
        Builder.Box(box, new Vector3(2, 4, 4), true);
        switch (boss)
        {
            case 0:
                var box0 = box.AddComponent<Boss_0_kaLunGuai_Box>();
                box0.boss_kaLun = KaLunGuai();
                box0.organBs = gates;
                box0.LockOnCamera = cam.transform.position;
                break;
            case 1:
                var box1 = box.AddComponent<Boss_1_ShiXiangGui_Box>();
                box1.boss = ShiXiangGui(arena, 5);
                box1.obj = cam;
                box1.organBs = gates;
                break;
            case 2:
                var box2 = box.AddComponent<Boss_2_Shureni_Box>();
                box2.boss = ShuRen(arena, 5);
                box2.obj = cam;
                box2.organBs = gates;
                break;
        }
    }

    static OrganBase GateBehind(Transform arena, float x)
    {
        var door = LevelObjectsScene.Door(arena, x);
        door.name = "gateBehind";
        door.state = DoorControl.State.open;
        return door;
    }

    static OrganBase GateAhead(Transform arena, float x)
    {
        var go = Builder.Obj("gateAhead", arena, x, 0);
        var door = go.AddComponent<Door2Control>();
        door.leftItem = Leaf(go.transform, "left", 1.5f);
        door.rightItem = Leaf(go.transform, "right", 4.5f);
        return door;
    }

    static HingeJoint Leaf(Transform gate, string name, float y)
    {
        var go = Builder.Obj(name, gate, 0, y);
        Builder.Box(go, new Vector3(1, 3, 4));
        return go.AddComponent<HingeJoint>();
    }

    /// <summary>卡伦怪 (map 5): the prefab the arena box spawns; it flies in from the left.</summary>
    static GameObject KaLunGuai()
    {
        return Engine.Prefab("Boss_0_KaLunGuai", holder =>
        {
            // The box takes the boss as the prefab's child 1.
            var home = Home(holder);
            var e = Body<Boss_0_KaLunGuai>(holder, 3);
            e.gameObject.AddComponent<BossDeadControl>();
            e.playerAnimation = Clips(e, "kalunguai_", new[] { "Idle", "Run", "Fly", "Attack4_run", "Attack4_end" },
                "Die", "UnderAttack", "FlyUnderAttack", "Attack1");
            Shows(Clip(e.playerAnimation, "kalunguai_Attack0", 0.8f), "attBox", 0.3f, 0.7f);
            Clip(e.playerAnimation, "kalunguai_Attack2", 0.8f, (0.5f, "doEvent_ZaDi"));
            Clip(e.playerAnimation, "kalunguai_Attack3", 0.8f, (0.5f, "doEvent_ZhaoHuan"));
            Clip(e.playerAnimation, "kalunguai_Attack4_start", 0.5f);
            Clip(e.playerAnimation, "kalunguai_Attack5", 0.8f, (0.5f, "doEvent_DaoDan"));
            e.centerPosition = e.transform.GetChild(0);
            e.oPoint = home;
            e.firePosition = Builder.Obj("firePosition", e.transform, 0, 2.5f, 1).transform;
            e.attRadius = 2.5f;
            e.attBody = 2;
            e.enemyAttBox = AttBox(e.transform, "attBox", new Vector3(1, 2, 2), new Vector3(0, 1, 2));
            e.enemyAttBox.gameObject.SetActive(false);
            e.att_feitui = AttBox(e.transform, "feitui", new Vector3(2, 2, 3), new Vector3(0, 1.5f, 0)).gameObject;
            e.att_feitui.SetActive(false);
            e.eff_Attack_0 = Effect(e.transform, "eff_Attack_0", false);
            e.eff_Attack_1 = Effect(e.transform, "eff_Attack_1", false);
            e.eff_Attack_2 = Effect(e.transform, "eff_Attack_2", false);
            e.eff_Attack_3 = Effect(e.transform, "eff_Attack_3", false);
            e.eff_Attack_4_run = Effect(e.transform, "eff_Attack_4_run", false);
            e.eff_Attack_4_end = Effect(e.transform, "eff_Attack_4_end", false);
            e.bullet = Missile();
            // The summoned fireball lands and a 杰克怪 stands where it fell.
            e.obj_huoqiu = Engine.Prefab("Bullet_ZhaoHuanHuoQiu", go =>
            {
                Builder.Box(go, new Vector3(0.8f, 0.8f, 0.8f), true);
                go.AddComponent<Rigidbody>().isKinematic = true;
                var fireball = go.AddComponent<Bullet_ZhaoHuanHuoQiu>();
                fireball.obj_zhaohuan = JieKeGuai(null, 0);
            }).GetComponent<Bullet_ZhaoHuanHuoQiu>();
        });
    }

    /// <summary>石像鬼 (map 11): stands in the arena until the box starts its entrance.</summary>
    static Boss_1_ShiXiangGui ShiXiangGui(Transform arena, float x)
    {
        var holder = Holder(arena, "Boss_1_ShiXiangGui", x, 0);
        var e = Body<Boss_1_ShiXiangGui>(holder, 3);
        e.gameObject.AddComponent<BossDeadControl>();
        e.playerAnimation = Clips(e, "", new[] { "shixiangguai_idle", "shixiangguai_fly", "shixiangguai_chongci" },
            "shixiangguai_Die", "shixiangguai_luoxia", "shixianggui_chuchang");
        Clip(e.playerAnimation, "shixianggu_attack1", 0.8f, (0.5f, "doEvent_PaoDan"));
        Shows(Clip(e.playerAnimation, "shixianggu_attack2", 1.2f), "jiGuang", 0.3f, 0.9f);
        e.centerPosition = e.transform.GetChild(0);
        e.firePosition = Builder.Obj("firePosition", e.transform, 0, 2, 1).transform;
        e.attBody = 2;
        e.eff_ChongCi = Effect(e.transform, "eff_ChongCi", false);
        e.eff_Attack_1 = Effect(e.transform, "eff_Attack_1", false);
        e.enemyJiGuangAttBox = AttBox(e.transform, "jiGuang", new Vector3(1, 1, 8), new Vector3(0, 1, 5));
        e.enemyJiGuangAttBox.gameObject.SetActive(false);
        e.obj_paoDan = Engine.Prefab("Bullet_ShiXiangGui", go =>
        {
            Builder.Box(go, new Vector3(0.6f, 0.6f, 0.6f), true);
            go.AddComponent<Rigidbody>().isKinematic = true;
        }).AddComponent<Bullet_ShiXiangGui>();
        return e;
    }

    /// <summary>树人 (map 17): waits in the arena until the box starts its entrance.</summary>
    static Boss2_shuren ShuRen(Transform arena, float x)
    {
        var holder = Holder(arena, "Boss2_shuren", x, 0);
        var e = Body<Boss2_shuren>(holder, 3);
        e.gameObject.AddComponent<BossDeadControl>();
        e.playerAnimation = Clips(e, e.enemyname, new[] { "Idle", "Run", "MoveBack", "Wait", "UnderAttackByPetSkill" },
            "Die", "UnderAttack", "Attack", "Skill1", "ShowAttack");
        Clip(e.playerAnimation, e.enemyname + "Skill2", 0.8f, (0.5f, "skill2Fire"));
        Clip(e.playerAnimation, e.enemyname + "Skill3", 1, (0.2f, "skill3SavePlayerPos"), (0.4f, "skill3ReadyBall"), (0.7f, "skill3Shoot"));
        e.m_mesh = e.transform.GetChild(1).gameObject;
        e.centerPosition = e.transform.GetChild(0);
        // The hands sit on the model's bones, scaled down as the model's are.
        var bones = Builder.Obj("bones", e.transform).transform;
        bones.localScale = Vector3.one * 0.02f;
        e.leftHandPos = Builder.Obj("leftHand", bones, 0, 75, 75).transform;
        e.rightHandPos = Builder.Obj("rightHand", bones, 0, 25, 90).transform;
        e.skill3Pos = Builder.Obj("skill3Pos", bones, 0, 150, 25).transform;
        e.skill2Pos = Builder.Obj("skill2Pos", e.transform, 0, 0, 3).transform;
        e.nearAttZone = new Vector3(6, 4, 4);
        e.attOrder = new[] { 0, 1, 2 };
        e.skill2Ci = Engine.Prefab("Boss1CiGroup", go =>
        {
            var group = go.AddComponent<Boss1CiGroup>();
            group.ci = new Boss1Ci[3];
            for (int i = 0; i < 3; i++)
            {
                var ci = Builder.Obj("ci" + i, go.transform, 1.5f * i, 0);
                Builder.Box(ci, new Vector3(1, 1.5f, 1), true, new Vector3(0, 0.75f, 0));
                group.ci[i] = ci.AddComponent<Boss1Ci>();
            }
        });
        e.skill3Ball = Engine.Prefab("Boss2Ball", go =>
        {
            Builder.Box(go, new Vector3(1, 1, 1), true);
            go.AddComponent<Rigidbody>().isKinematic = true;
            var ball = go.AddComponent<Boss2Ball>();
            ball.centerPosition = Builder.Obj("center", go.transform).transform;
            ball.dustEffect = Engine.Prefab("dust", d => d.AddComponent<ParticleSystem>());
        });
        return e;
    }

    /// <summary>The HUD's boss parts: the "boss is coming" banner (one picture per boss) and the
    /// boss bar with the boss's head, name, HP fill and HP text, both hidden until the fight.</summary>
    public static void BossHud(Transform canvas, gameUiScript ui)
    {
        ui.bossCome = Builder.UI("bossCome", canvas, false);
        ui.bossComeObj = new GameObject[3];
        for (int i = 0; i < 3; i++) ui.bossComeObj[i] = Builder.Image(ui.bossCome.transform, "boss" + i, false).gameObject;
        ui.bossHpObj = Builder.UI("bossHpBar", canvas, false);
        ui.bossHead = Builder.Image(ui.bossHpObj.transform, "head");
        ui.bossName = Builder.Image(ui.bossHpObj.transform, "name");
        ui.bossHp = Builder.Image(ui.bossHpObj.transform, "hp");
        ui.bossHpText = Builder.Text(ui.bossHpObj.transform, "hpText");
        ui.bossHeadSprite = Builder.Sprites("bossHead", 3);
        ui.bossNameSprite = Builder.Sprites("bossName", 3);
    }

    // ---------------- parts ----------------

    /// <summary>The holder at x, y, kept or hidden by its distance to the camera (NearItem).</summary>
    static GameObject Holder(Transform parent, string name, float x, float y)
    {
        var holder = Builder.Obj(name, parent, x, y);
        holder.AddComponent<NearItem>();
        return holder;
    }

    /// <summary>The point the enemy goes back to: where it stands at first.</summary>
    static Transform Home(GameObject holder) => Builder.Obj("oPoint", holder.transform).transform;

    /// <summary>The enemy of a holder, its feet at the holder: its character controller of the
    /// given height, its clips; child 0 its centre, child 1 its mesh.</summary>
    static T Body<T>(GameObject holder, float height) where T : MonoBehaviour
    {
        var go = Builder.Obj(typeof(T).Name, holder.transform);
        go.tag = "Enemy";
        go.layer = LayerMask.NameToLayer("Enemy");
        var cc = go.AddComponent<CharacterController>();
        cc.height = height;
        cc.radius = Mathf.Min(0.5f * height, 1);
        cc.center = new Vector3(0, height / 2, 0);
        go.AddComponent<Animation>();
        Builder.Obj("center", go.transform, 0, height / 2);
        Builder.Obj("mesh", go.transform).AddComponent<MeshRenderer>();
        return go.AddComponent<T>();
    }

    /// <summary>The enemy's clips, named prefix + state: the looping ones those it holds while it
    /// waits or moves, the others played once.</summary>
    static Animation Clips(Component e, string prefix, string[] loops, params string[] once)
    {
        var anim = e.GetComponent<Animation>();
        foreach (var name in loops) Builder.Clip(anim, prefix + name, 1, WrapMode.Loop);
        foreach (var name in once) Builder.Clip(anim, prefix + name, 0.6f, WrapMode.Once);
        return anim;
    }

    /// <summary>A clip played once, with its events at fractions of its length.</summary>
    static AnimationClip Clip(Animation anim, string name, float length, params (float at, string function)[] events)
    {
        return Builder.Clip(anim, name, length, WrapMode.Once, Array.ConvertAll(events, x => (x.at * length, x.function)));
    }

    /// <summary>The clip shows the child at path from one fraction of its length to another.</summary>
    static void Shows(AnimationClip clip, string path, float from, float to)
    {
        clip.SetCurve(path, typeof(GameObject), "m_IsActive",
            new AnimationCurve(new Keyframe(0, 0), new Keyframe(from * clip.length, 1), new Keyframe(to * clip.length, 0)));
    }

    /// <summary>The two HP bars over the enemy, the second (trailing) one inside the first.</summary>
    static void Bars(GameObject holder, out Slider hp, out Slider hp2)
    {
        var bars = Builder.UI("hp", holder.transform);
        hp = Builder.Slider(bars.transform, "sliderHp");
        hp2 = Builder.Slider(hp.transform, "sliderHp2");
    }

    /// <summary>A trigger box that hurts the hero who walks into it.</summary>
    static EnemyAttBox AttBox(Transform parent, string name, Vector3 size, Vector3 centre)
    {
        var go = Builder.Obj(name, parent);
        Builder.Box(go, size, true, centre);
        return go.AddComponent<EnemyAttBox>();
    }

    static GameObject Effect(Transform parent, string name, bool active = true)
    {
        var go = Builder.Obj(name, parent);
        go.AddComponent<ParticleSystem>();
        go.SetActive(active);
        return go;
    }

    /// <summary>The homing missile 铁龙怪 and 卡伦怪 fire.</summary>
    static Bullet_ZhuiZongDaoDan Missile()
    {
        return Engine.Prefab("Bullet_ZhuiZongDaoDan", go => Builder.Box(go, new Vector3(0.5f, 0.5f, 0.5f), true))
            .AddComponent<Bullet_ZhuiZongDaoDan>();
    }
}
