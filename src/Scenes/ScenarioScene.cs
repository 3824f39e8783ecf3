using UnityEngine;

/// <summary>
/// The guide's canvas on the root: child 0 the shade, child 1 the two dialog panels, child 2
/// the forced-tap frame.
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
        manager.dialogModule = new DialogModule[2];
        for (int i = 0; i < 2; i++)
        {
            var panel = Builder.UI("panel" + i, dialog.transform);
            manager.dialogModule[i] = new DialogModule
            {
                head = Builder.Image(panel.transform, "head"),
                personName = Builder.Text(panel.transform, "name"),
                dialogBox = Builder.Text(panel.transform, "dialogBox"),
                next = Builder.UI("next", panel.transform),
            };
        }
        manager.clickParent = Builder.UI("clickParent", canvas.transform.GetChild(2)).transform;
        manager.scenarioCamera = Builder.Obj("ScenarioCamera", go.transform).AddComponent<Camera>();
    }
}
