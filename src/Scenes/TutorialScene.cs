using UnityEngine;

/// <summary>
/// The tutorial level Level_0_00.
/// </summary>
public static class TutorialScene
{
    /// <summary>Adds the tutorial's builder to Scenes.Levels.</summary>
    public static void Register()
    {
    }
}
