using UnityEngine;

public static class LobbyHUDScene
{
    public static void Build()
    {
        // temporary: the least of the lobby the panels need, until the lobby's own builder lands
        var canvas = Builder.Canvas("Canvas", Builder.Obj("UICamera").transform).transform;
        var main = canvas.gameObject.AddComponent<zhujiemian>();
        main.tobPanel = Builder.UI("tobPanel", canvas);
        main.bottomPanel = Builder.UI("bottomPanel", canvas);
        main.leftPanel = Builder.UI("leftPanel", canvas);
        main.rightPanel = Builder.UI("rightPanel", canvas);
        main.hongdian = Builder.Text(canvas, "hongdian", "红点", false).gameObject;
        main.heroHongdian = new GameObject[0];
        canvas.gameObject.AddComponent<LobbyHUDControl>().enabled = false;
        var gold = Builder.Text(canvas, "gold");
        gold.gameObject.AddComponent<Gold>().text = gold;
        var diamond = Builder.Text(canvas, "diamond");
        diamond.gameObject.AddComponent<Diamond>().text = diamond;
        var tili = Builder.Text(canvas, "tili");
        tili.gameObject.AddComponent<Tili>().text = tili;
        LobbyPanels.Build(canvas, main.bottomPanel.transform);
    }
}
