using UnityEngine;

public static class MapHUDScene
{
    public static void Build()
    {
    }
}
