using UnityEngine;

public static class GameHUDScene
{
    public static void Build()
    {
    }
}
