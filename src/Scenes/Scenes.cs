using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scene list, as Unity's build settings hold it, and the start: the persistent root scene
/// first. Boot also puts the game's static fields back as they were at the first start, so a
/// new start in the same process begins as a fresh program would.
/// </summary>
public static class Scenes
{
    public const string Root = "Root";
    /// <summary>Level scenes that have a builder: Level_0_00 (tutorial) and Level_0_&lt;guanID&gt;.</summary>
    public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();

    static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
        "Player", "SkillEffect", "Ground", "OperationBox", "Pet", "Map", "Enemy", "SnowBall", "Promp", "Box3", "Guide", "EnemyAttack" };

    public static void RegisterAll()
    {
        SceneManager.Register(Root, RootScene.Build);
        SceneManager.Register(LoadLevel.SceneName.LoadingHUD.ToString(), LoadingScene.Build);
        SceneManager.Register(LoadLevel.SceneName.StartHUD.ToString(), StartHUDScene.Build);
        SceneManager.Register(LoadLevel.SceneName.LobbyHUD.ToString(), LobbyHUDScene.Build);
        SceneManager.Register(LoadLevel.SceneName.MapHUD.ToString(), MapHUDScene.Build);
        SceneManager.Register(LoadLevel.SceneName.GameHUD.ToString(), GameHUDScene.Build);
        LevelScene.Register();
        TutorialScene.Register();
        foreach (var kv in Levels) SceneManager.Register(kv.Key, kv.Value);
    }

    /// <summary>A fresh start: saved progress from dataDir, the root scene built.</summary>
    public static void Boot(string dataDir)
    {
        Engine.Reset();
        RestoreStatics();
        Application.persistentDataPath = dataDir;
        Array.Copy(layers, LayerMask.Names, layers.Length);
        // The project's collision matrix: heroes and enemies pass through each other (bosses dash
        // past the hero); their attack boxes, on other layers, still meet them.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"));
        RegisterAll();
        SceneManager.LoadNow(Root);
    }

    // ------- statics as at the first start -------
    static List<(FieldInfo field, object value)> statics;

    static void RestoreStatics()
    {
        var asm = typeof(GameData).Assembly;
        if (statics == null)
        {
            statics = new List<(FieldInfo, object)>();
            foreach (var t in asm.GetTypes())
            {
                if (t.IsGenericTypeDefinition || t.Namespace == "System" || t == typeof(Scenes)) continue;
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<")) statics.Add((f, Copy(f.GetValue(null))));
            }
            return;
        }
        foreach (var (f, v) in statics) f.SetValue(null, Copy(v));
        foreach (var t in asm.GetTypes())
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.IsInitOnly && f.GetValue(null) is IList l && !l.IsFixedSize && !l.IsReadOnly && f.DeclaringType != typeof(Scenes)) l.Clear();
    }

    static object Copy(object v)
    {
        if (v is Array a) return a.Clone();
        if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var n = (IList)Activator.CreateInstance(v.GetType());
            foreach (var e in l) n.Add(e);
            return n;
        }
        return v;
    }
}
