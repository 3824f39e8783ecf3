using UnityEngine;

/// <summary>
/// The guide's canvas on the root: child 0 the shade, child 1 the dialog panel (the speaker's
/// portrait and name, the line, the "next" mark), child 2 the forced-tap frame.
/// </summary>
public static class ScenarioScene
{
    public static void Build(Transform root)
    {
        var go = Builder.Obj("ScenarioManager", root);
        var manager = go.AddComponent<ScenarioManager>();
        var canvas = Builder.Canvas("ScenarioCanvas", go.transform);
        manager.canvas = canvas;
        Builder.Image(canvas.transform, "bg");
        var dialog = Builder.UI("dialog", canvas.transform);
        Builder.UI("click", canvas.transform);
        manager.dialogModule = new[]
        {
            new DialogModule
            {
                head = Builder.Image(dialog.transform, "head"),
                personName = Builder.Text(dialog.transform, "name"),
                dialogBox = Builder.Text(dialog.transform, "dialogBox"),
                next = Builder.UI("next", dialog.transform),
            },
        };
        manager.clickParent = Builder.UI("clickParent", canvas.transform.GetChild(2)).transform;
    }
}
