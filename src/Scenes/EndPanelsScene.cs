using UnityEngine;

/// <summary>
/// The end-of-level panels on the GameHUD canvas: win, gold grab, card lottery, revive, lose.
/// </summary>
public static class EndPanelsScene
{
    public static void Build(Transform canvas)
    {
        // Until the panels are built in full: what the HUD itself touches, the revive panel it
        // opens and the hero heads it shows.
        var fuhuo = Builder.Obj("fuhuo", canvas).AddComponent<FuhuoScript>();
        fuhuo.fuhuoPanel = Builder.UI("fuhuoPanel", canvas, false);
        fuhuo.fuhuoObj = Builder.UI("fuhuoObj", fuhuo.fuhuoPanel.transform).transform;
        var lose = Builder.Obj("lose", canvas).AddComponent<loseScript>();
        lose.heroSprite = Builder.Sprites("hero", 5);
        lose.losePanel = Builder.UI("losePanel", canvas, false);
        lose.info = Builder.UI("info", lose.losePanel.transform);
        lose.shou = Builder.UI("shou", lose.losePanel.transform);
    }
}
