using UnityEngine;

/// <summary>
/// The loading scene: a tip and a progress bar while LoadLevel.sceneName loads.
/// </summary>
public static class LoadingScene
{
    public static void Build()
    {
        var canvas = Builder.Canvas("Canvas").transform;
        var loading = canvas.gameObject.AddComponent<LoadingHUDControl>();
        loading.jindutiao = Builder.Image(canvas, "jindutiao", true, 0);
        loading.pig = Builder.Image(canvas, "pig");
        loading.Tips = Builder.Text(canvas, "Tips");
    }
}
