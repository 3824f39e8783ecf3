using UnityEngine;

/// <summary>
/// The lobby's task, achievement, settings, mail, redeem-code and customer-service panels.
/// </summary>
public static class LobbyPanels
{
    public static void Build(Transform canvas)
    {
    }
}
