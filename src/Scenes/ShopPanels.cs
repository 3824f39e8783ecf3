/*
 * Builds the shared currency bar, the shop and the gift-pack panels under a canvas, and wires
 * their buttons to the Shop and Libao components it creates. Build puts gold, diamond and stamina
 * texts on the top bar. Each text carries a Gold, Diamond or Tili component that is handed its own
 * Text, plus an "add" button that calls the caller's openShop with 0, 1 or 2. BuildShop and
 * BuildLibao then create the panels and store them in those components' fields, which is how the
 * components reach them later.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the lobby and the map both hold: the gold, diamond and stamina counters with their "+"
/// buttons, the shop (gold, diamond and bundle tabs, the stamina popup) and the gift packs with
/// the announcement panel.
/// </summary>
public static class ShopPanels
{
    public static void Build(Transform canvas, Transform top, UnityAction<int> openShop)
    {
        var gold = Builder.Text(top, "gold");
        gold.gameObject.AddComponent<Gold>().text = gold;
        Builder.Button(gold.transform, "add", () => openShop(0));
        var diamond = Builder.Text(top, "diamond");
        diamond.gameObject.AddComponent<Diamond>().text = diamond;
        Builder.Button(diamond.transform, "add", () => openShop(1));
        var tili = Builder.Text(top, "tili");
        tili.gameObject.AddComponent<Tili>().text = tili;
        Builder.Button(tili.transform, "add", () => openShop(2));

        // Both builders take the canvas rather than top, so the shop and pack panels hang from the
        // canvas itself, not from the counter bar.
        BuildShop(canvas);
        BuildLibao(canvas);
    }

    static void BuildShop(Transform canvas)
    {
        var shop = Builder.Obj("Shop", canvas).AddComponent<Shop>();
        shop.parent = canvas;
        shop.shopPlane = Builder.UI("shopPlane", canvas, false);
        var tabs = Builder.UI("tabs", shop.shopPlane.transform).transform;
        shop.libaoPlane = Builder.UI("libaoPlane", shop.shopPlane.transform, false);
        shop.goldPlane = Builder.UI("goldPlane", shop.shopPlane.transform, false);
        shop.diamondPlane = Builder.UI("diamondPlane", shop.shopPlane.transform, false);
        // Each tab toggle is given its plane's SetActive as its callback, so the order here (pack,
        // gold, diamond) matches the order of the planes above.
        shop.button = new[]
        {
            Builder.Toggle(tabs, "libao", shop.libaoPlane.SetActive),
            Builder.Toggle(tabs, "gold", shop.goldPlane.SetActive),
            Builder.Toggle(tabs, "diamond", shop.diamondPlane.SetActive),
        };
        // One ToggleGroup over all three tabs lets only one tab be on at a time, so turning a tab
        // on also turns the previous one off through its SetActive callback.
        var group = tabs.gameObject.AddComponent<ToggleGroup>();
        foreach (var tab in shop.button) tab.group = group;
        // The shop's close passes 0, and the stamina popup's close further down passes 2, to the
        // same closeShop.
        Builder.Button(shop.shopPlane.transform, "close", () => shop.closeShop(0));
        for (int i = 0; i < 4; i++)
        {
            // id copies i so each lambda keeps its own index; capturing i directly would hand
            // every button 4, the value the loop ends on.
            int id = i;
            Builder.Button(shop.libaoPlane.transform, "libao" + i, () => shop.openLibao(id));
            Builder.Button(shop.goldPlane.transform, "gold" + i, () => shop.buyGold(id));
            Builder.Button(shop.diamondPlane.transform, "diamond" + i, () => shop.buyDiamond(id));
        }

        // The stamina popup hangs from the canvas, not from shopPlane, so hiding the shop panel
        // does not hide it.
        shop.tiliPlane = Builder.UI("tiliPlane", canvas, false);
        shop.guang = Builder.Image(shop.tiliPlane.transform, "guang");
        shop.tiliObj = Builder.UI("tiliObj", shop.tiliPlane.transform).transform;
        shop.buyTiliPriceText = Builder.Text(shop.tiliObj, "price");
        shop.buyTiliCishuText = Builder.Text(shop.tiliObj, "cishu");
        Builder.Button(shop.tiliObj, "buy", shop.buyTili);
        Builder.Button(shop.tiliObj, "close", () => shop.closeShop(2));
    }

    public static void BuildLibao(Transform canvas)
    {
        var libao = Builder.Obj("Libao", canvas).AddComponent<Libao>();
        libao.parent = canvas;
        libao.closeSprite = Builder.Sprites("libaoClose", 2);
        libao.buySprite = Builder.Sprites("libaoBuy", 3);
        libao.libaoPlane = Builder.UI("libaoPlane", canvas, false);
        // Child i is pack i: 0 bg, 1 close, 2 buy (with the hand), 3 price, 4 price1, 5 gold price (packs 2-5).
        for (int i = 0; i < 11; i++)
        {
            int id = i;
            var pack = Builder.UI("libao" + i, libao.libaoPlane.transform, false).transform;
            Builder.Image(pack, "bg");
            Builder.Button(pack, "close", libao.closeLibao);
            var buy = Builder.Button(pack, "buy", () => libao.buyLibao(id)).transform;
            // Packs 8 to 10 stop after the buy button, so they lack the hand, both price children
            // and the gold price that the lower packs get; code that reads child 3 or above must
            // not expect them on these packs.
            if (i >= 8) continue;
            Builder.Image(buy, "shou", false);
            Builder.Text(pack, "price");
            Builder.UI("price1", pack, false);
            if (i >= 2 && i <= 5) Builder.UI("goldPrice", pack, false);
        }

        // The announcement panel is stored on the same Libao as the packs and closed through its
        // closeGonggao.
        libao.gonggaoPanel = Builder.UI("gonggaoPanel", canvas, false);
        libao.gonggaoObj = Builder.UI("gonggaoObj", libao.gonggaoPanel.transform).transform;
        libao.gonggaoText = Builder.Text(libao.gonggaoObj, "text");
        Builder.Button(libao.gonggaoObj, "close", libao.closeGonggao);
    }
}
