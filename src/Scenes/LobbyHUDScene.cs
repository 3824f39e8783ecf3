using UnityEngine;

public static class LobbyHUDScene
{
    public static void Build()
    {
    }
}
