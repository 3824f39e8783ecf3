using UnityEngine;

/// <summary>
/// The end-of-level panels on the GameHUD canvas: win, gold grab, card lottery, revive, lose.
/// </summary>
public static class EndPanelsScene
{
    public static void Build(Transform canvas)
    {
    }
}
