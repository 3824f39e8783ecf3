/*
 * Builds the five hero prefabs through Engine.Prefab. Hero<T> gives each one the same parts: the
 * tag and layer, a CharacterController, one clip per ActionState (timed by ClipOf, with events
 * from the events table), an optional melee weapon, and an Effect child holding the shared
 * particle effects. Only after all of that does it run the per-hero delegate, which wires
 * projectile prefabs, spawn points and extra effects onto the component and Effect child already
 * made.
 */
using System;
using UnityEngine;

/// <summary>
/// The five hero prefabs GameManager makes, in hero id order: the CharacterController (feet at the
/// pivot), the Animation with a clip "heroName + ActionState" for every action, the "Effect" child
/// with PigEffectPlayer, the mesh, shadow and weapon, and the projectile spawn points.
/// </summary>
public static class HeroPrefabs
{
    public static GameObject[] Build()
    {
        // Only the two entries passed melee true get a weapon child and the weapon-hiding curve;
        // the other three attack through the projectile their delegate wires.
        return new[]
        {
            Hero<PigZhuZhuXiaController>("zhuzhuxia", "zhuzhuxia_", true, null),
            Hero<PigFeifeiController>("feifei", "feifei_", false, (go, effect) =>
            {
                // GetComponent finds the controller because Hero<T> adds T before it invokes this
                // delegate.
                var c = go.GetComponent<PigFeifeiController>();
                // Bullet builds its own prefab rather than a child of the hero, so the controller
                // holds a separate object here.
                c.ChongjiBoInstance = Bullet("ChongjiBo");
                c.ChongJiBoPos = Point(go, "ChongJiBoPos");
                // Extra effects go under the same Effect child as the shared ones.
                effect.FeifeiFly = Effect(effect.transform, "FeifeiFly");
            }),
            Hero<PigBobiController>("bobi", "bobi_", false, (go, effect) =>
            {
                var c = go.GetComponent<PigBobiController>();
                c.FeiDaoInstance = Bullet("FeiDao");
                c.FeiDaoPos = Point(go, "FeiDaoPos");
                effect.BobiChongciEffect = Effect(effect.transform, "BobiChongci");
            }),
            Hero<PigDaidaiController>("daidai", "daidai_", false, (go, effect) =>
            {
                var c = go.GetComponent<PigDaidaiController>();
                c.PaoDanInstance = Bullet("PaoDan");
                c.PaoDanPos = Point(go, "PaoDanPos");
            }),
            Hero<PigChaoRenController>("chaorenqiang", "chaorenqiang_", true, (go, effect) =>
            {
                var c = go.GetComponent<PigChaoRenController>();
                // All three raise boxes sit at the same local point, 2.1 up and 0.2 forward.
                c.raiseBox1 = Builder.Obj("raiseBox1", go.transform, 0, 2.1f, 0.2f).transform;
                c.raiseBox2 = Builder.Obj("raiseBox2", go.transform, 0, 2.1f, 0.2f).transform;
                c.raiseBox3 = Builder.Obj("raiseBox3", go.transform, 0, 2.1f, 0.2f).transform;
                // The array holds the start effect first and the end effect second.
                effect.ChaorenJumpAtkEffects = new[] { Effect(effect.transform, "jumpAtkStart"), Effect(effect.transform, "jumpAtkEnd") };
            }),
        };
    }

    /// <summary>Clip lengths in seconds; the looping ones are those the states hold while a key is held.</summary>
    static (float length, WrapMode mode) ClipOf(ActionState s)
    {
        // For example, run returns (0.8, Loop), dead returns (1, Once), and attack1, listed
        // nowhere, falls to (0.4, Once).
        switch (s)
        {
            case ActionState.idle: case ActionState.run: case ActionState.jump: case ActionState.jump2: case ActionState.jumpdown:
            case ActionState.diaohuan_idle0: case ActionState.diaohuan_idle1: case ActionState.pawang_idle: case ActionState.huaxue:
            case ActionState.juxiangzi_idle: case ActionState.juxiangzi_run: case ActionState.juxiangzi_jump: case ActionState.tuixiangzi:
                return (0.8f, WrapMode.Loop);
            case ActionState.zhaopai: case ActionState.dead: case ActionState.Win: case ActionState.idle1: case ActionState.idle2:
                return (1f, WrapMode.Once);
            default:
                return (0.4f, WrapMode.Once);
        }
    }

    /// <summary>The animation events the hero scripts act on: the shot or throw frame of a clip.</summary>
    static readonly (string clip, string function)[] events =
    {
        ("feifei_attack1", "GenerateBullet"), ("feifei_jump_attack", "GenerateBullet"),
        ("bobi_attack1", "attack1"),
        ("daidai_attack1", "attack2"), ("daidai_jump_attack", "jumpAttack"),
        ("chaorenqiang_rengxiangzi", "OnThrowAnimEvent"),
    };

    /// <summary>
    /// The Bear0Controller constraint lets the shared fields (m_animation, pigMesh, Shadow, Weapon)
    /// be set for every hero type.
    /// </summary>
    static GameObject Hero<T>(string name, string heroName, bool melee, Action<GameObject, PigEffectPlayer> parts) where T : Bear0Controller
    {
        return Engine.Prefab(name, go =>
        {
            go.tag = "Player";
            go.layer = LayerMask.NameToLayer("Player");
            var cc = go.AddComponent<CharacterController>();
            // With the default height of 2, a centre 1 up puts the capsule's bottom at the pivot.
            cc.center = new Vector3(0, 1, 0);
            var anim = go.AddComponent<Animation>();
            // Each enum value gets a clip named heroName plus the value, e.g. "feifei_" + attack1
            // gives "feifei_attack1".
            foreach (ActionState s in Enum.GetValues(typeof(ActionState)))
            {
                var (length, mode) = ClipOf(s);
                // Matching is on the full clip name, so a clip with no entry gets an empty array
                // and no events. A matched event fires at half the length: feifei_attack1, at 0.4
                // s, fires GenerateBullet at 0.2 s.
                var e = Array.FindAll(events, x => x.clip == heroName + s);
                // The melee test below relies on attack1 to attack4 being consecutive in enum
                // order. On a 0.4 s swing, the weapon goes off at 0.3 s.
                var clip = Builder.Clip(anim, heroName + s, length, mode, Array.ConvertAll(e, x => (length / 2, x.function)));
                // A melee swing hides the weapon for its last quarter, so each hit of the chain strikes once.
                if (melee && s >= ActionState.attack1 && s <= ActionState.attack4)
                    clip.SetCurve("weapon", typeof(GameObject), "m_IsActive", new AnimationCurve(new Keyframe(0, 1), new Keyframe(length * 3 / 4, 0)));
            }
            var pig = go.AddComponent<T>();
            pig.m_animation = anim;
            pig.pigMesh = Builder.Obj("mesh", go.transform);
            pig.Shadow = Builder.Obj("shadow", go.transform);
            if (melee)
            {
                // The weapon sits 1 up and 0.9 in front of the pivot.
                var weapon = Builder.Obj("weapon", go.transform, 0, 1, 0.9f);
                weapon.tag = "PlayerAttack";
                // The kinematic rigidbody lets the weapon's trigger report contacts without
                // physics moving it.
                weapon.AddComponent<Rigidbody>().isKinematic = true;
                weapon.AddComponent<AttackBoxTrigger>().box = Builder.Box(weapon, new Vector3(1, 1.6f, 1.4f), true);
                pig.Weapon = weapon;
            }

            var effect = Builder.Obj("Effect", go.transform).AddComponent<PigEffectPlayer>();
            // Slot i holds the effect named "attack" + (i + 1), so slot 0 is attack1.
            effect.attackEffects = new GameObject[4];
            for (int i = 0; i < 4; i++) effect.attackEffects[i] = Effect(effect.transform, "attack" + (i + 1));
            effect.huanren = Effect(effect.transform, "huanren");
            effect.Jiaxue = Effect(effect.transform, "Jiaxue");
            effect.HudunStart = Effect(effect.transform, "HudunStart");
            effect.HudunEnd = Effect(effect.transform, "HudunEnd");
            // zhuzhuxia passes null, so nothing runs for it.
            parts?.Invoke(go, effect);
        });
    }

    static GameObject Effect(Transform parent, string name)
    {
        var go = Builder.Obj(name, parent);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>
    /// The spawn point sits 1 up and 0.8 forward of the hero's pivot.
    /// </summary>
    static Transform Point(GameObject hero, string name) => Builder.Obj(name, hero.transform, 0, 1, 0.8f).transform;

    /// <summary>A projectile: a small trigger box that flies and hurts the first enemy it touches.</summary>
    static GameObject Bullet(string name)
    {
        // The bullet is a 0.6 cube trigger with PlayerBullet; it has no rigidbody or mesh of its
        // own.
        return Engine.Prefab(name, go =>
        {
            Builder.Box(go, new Vector3(0.6f, 0.6f, 0.6f), true);
            go.AddComponent<PlayerBullet>();
        });
    }
}
