using UnityEngine;

/// <summary>
/// The enemies and bosses each level holds.
/// </summary>
public static class EnemyScene
{
    public static void Add(LevelScene.Level level)
    {
    }
}
