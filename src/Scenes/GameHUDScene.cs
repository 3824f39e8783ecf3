/*
 * Builds the level HUD canvas in one pass, top to bottom. A GameHUDControl on the canvas and a
 * gameUiScript child take references to each panel, text, image and button as it is made, and the
 * buttons call back into those two components or the PauseScript. Goals makes the same three goal
 * rows twice, once for the left panel and once for the pause panel. The boss bars, gift packs and
 * end panels are added to the same canvas by other builders.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The level HUD, loaded on top of a level: the hero head, HP and score on top, the goals on the
/// left, the two items on the right, jump and attack below, the five hero icons, the pause panel,
/// and the panels the HUD opens (revive, gift packs).
/// </summary>
public static class GameHUDScene
{
    public static void Build()
    {
        var canvas = Builder.Canvas("Canvas").transform;
        var hud = canvas.gameObject.AddComponent<GameHUDControl>();
        var ui = Builder.Obj("gameUi", canvas).AddComponent<gameUiScript>();
        hud.parent = canvas;

        var top = Builder.UI("topPanel", canvas);
        ui.topPanel = top;
        ui.heroHead = Builder.Image(top.transform, "heroHead");
        ui.heroLvText = Builder.Text(top.transform, "heroLv");
        ui.heroHpBg = Builder.Image(top.transform, "heroHpBg");
        ui.heroHp = Builder.Image(top.transform, "heroHp");
        ui.countText = Builder.Text(top.transform, "count");
        var tili = Builder.Text(top.transform, "tili");
        tili.gameObject.AddComponent<Tili>().text = tili;
        // The pause control is made before the top panel's pause button, because that button needs
        // its OpenPause.
        var pause = Builder.Obj("pauseControl", canvas).AddComponent<PauseScript>();
        Builder.Button(top.transform, "pause", pause.OpenPause);

        var left = Builder.UI("leftPanel", canvas);
        ui.leftPanel = left;
        // The left panel's button only calls leftPanelMove; the goal rows below it are filled
        // elsewhere.
        Builder.Button(left.transform, "open", ui.leftPanelMove);
        Goals(left.transform, out ui.renwuMubiao, out ui.xx);

        var right = Builder.UI("rightPanel", canvas);
        ui.rightPanel = right;
        ui.itemNum = new Text[2];
        for (int i = 0; i < 2; i++)
        {
            // Copy of the loop index: a lambda that captured i itself would share one variable and
            // see 2 after the loop, so both item buttons would call useItem(2).
            int id = i;
            var item = Builder.Button(right.transform, "item" + i, () => ui.useItem(id));
            ui.itemNum[i] = Builder.Text(item.transform, "num");
        }

        var bottom = Builder.UI("bottomPanel", canvas);
        ui.bottomPanel = bottom;
        // Jump and attack are held buttons, so they go through Press and not a plain click.
        hud.button_Jump = Press(bottom.transform, "jump", hud.jumpButtonDown, hud.jumpButtonUp);
        hud.button_att = Press(bottom.transform, "attack", hud.AttackButtonDown, hud.AttackButtonUp);
        hud.att = Builder.Image(hud.button_att.transform, "att");
        hud.attSprite = Builder.Sprites("att", 5);

        var tab = Builder.UI("tabHero", canvas);
        ui.tabHero = tab;
        ui.heroIcon = new Transform[5];
        ui.zhenwang = new GameObject[5];
        ui.xuanwo = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Same capture copy, so hero buttons 0 to 4 each pass their own index to changePig.
            int id = i;
            var icon = Builder.Button(tab.transform, "hero" + i, () => hud.changePig(id));
            icon.targetGraphic = icon.GetComponent<Image>();
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            ui.heroIcon[i] = icon.transform;
            ui.zhenwang[i] = Builder.Image(icon.transform, "zhenwang").gameObject;
            ui.xuanwo[i] = Builder.Image(icon.transform, "xuanwo").gameObject;
            ui.xuanwo[i].AddComponent<xuanwoScript>();
        }
        // The boss banner and bar come after the hero tab, so as later siblings they draw over it.
        EnemyScene.BossHud(canvas, ui);

        // The pause panel is built hidden, and its goal rows are separate objects from the left
        // panel's.
        pause.pausePanel = Builder.UI("pausePanel", canvas, false);
        pause.pauseObj = Builder.UI("pauseObj", pause.pausePanel.transform).transform;
        // The toggle's new value v is dropped; only setYinyue is called.
        pause.yinyue = Builder.Toggle(pause.pauseObj, "yinyue", v => pause.setYinyue());
        pause.yinxiao = Builder.Toggle(pause.pauseObj, "yinxiao", v => pause.setYinxiao());
        Goals(pause.pauseObj, out pause.renwuMubiao, out pause.xx);
        Builder.Button(pause.pauseObj, "close", pause.ClosePause);
        Builder.Button(pause.pauseObj, "back", () => hud.backMap(0));

        // Coins and bangbangtang fly toward these points under the top panel.
        hud.coinFlyPoint = Builder.UI("coinFlyPoint", top.transform).GetComponent<RectTransform>();
        hud.bangbangtangFlyPoint = Builder.UI("bangbangtangFlyPoint", top.transform).GetComponent<RectTransform>();

        // Built last, so these panels draw above the whole HUD.
        ShopPanels.BuildLibao(canvas);
        EndPanelsScene.Build(canvas);
    }

    /// <summary>Goal rows 0-2: each a row with its text and its star (xx).</summary>
    static void Goals(Transform parent, out Text[] texts, out GameObject[] stars)
    {
        // Always three rows, indexes 0 to 2, for both callers.
        texts = new Text[3];
        stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var row = Builder.UI("mubiao" + i, parent);
            texts[i] = Builder.Text(row.transform, "text");
            stars[i] = Builder.Image(row.transform, "xx").gameObject;
        }
    }

    /// <summary>A button held while touched: pointer down and up, as its EventTrigger is wired.</summary>
    static GameObject Press(Transform parent, string name, UnityAction down, UnityAction up)
    {
        // A null click action: the button acts only through the EventTrigger added below.
        var go = Builder.Button(parent, name, null).gameObject;
        var trigger = go.AddComponent<EventTrigger>();
        var d = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        d.callback.AddListener(e => down());
        var u = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        u.callback.AddListener(e => up());
        trigger.triggers.Add(d);
        trigger.triggers.Add(u);
        return go;
    }
}
