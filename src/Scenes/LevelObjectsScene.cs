using UnityEngine;

/// <summary>
/// The traversal objects, traps, switches, doors and pickups each level holds.
/// </summary>
public static class LevelObjectsScene
{
    public static void Add(LevelScene.Level level)
    {
    }
}
