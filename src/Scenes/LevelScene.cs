using UnityEngine;

/// <summary>
/// The level scenes Level_0_00 (tutorial) and Level_0_&lt;guanID&gt;.
/// </summary>
public static class LevelScene
{
    /// <summary>Adds each level's builder to Scenes.Levels.</summary>
    public static void Register()
    {
    }
}
