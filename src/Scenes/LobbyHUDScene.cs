/*
 * Builds the lobby's object tree in code: one canvas, parented under a new UICamera object,
 * carries both LobbyHUDControl and zhujiemian. The panels it makes are stored in fields of those
 * two components, and of heroxiangqing on the right panel, so their methods can reach them.
 * Buttons are bound to those components' methods as they are created. The hero model prefab comes
 * from Engine.Prefab with BuildModels as its build step. The shop and lobby panels are added last
 * and are handed the top and bottom bars to put their opening buttons on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby: the top bar (back, gold, diamonds, stamina), the hero icons on the left, the hero
/// details on the right, the bottom bar (start, packs), the ad popup, the hero models that
/// LoadUIHero puts up once the panels are in, then the shop, the packs and the lobby's panels.
/// </summary>
public static class LobbyHUDScene
{
    public static void Build()
    {
        // The canvas hangs under a new UICamera object, and lobby.parent keeps the canvas
        // transform for LobbyHUDControl.
        var canvas = Builder.Canvas("Canvas", Builder.Obj("UICamera").transform).transform;
        var lobby = canvas.gameObject.AddComponent<LobbyHUDControl>();
        var main = canvas.gameObject.AddComponent<zhujiemian>();
        lobby.parent = canvas;

        main.tobPanel = Builder.UI("tobPanel", canvas);
        Builder.Button(main.tobPanel.transform, "back", lobby.back);

        main.leftPanel = Builder.UI("leftPanel", canvas);
        lobby.heroIcon = new Transform[5];
        main.heroHongdian = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Copied on each pass so that hero2 calls tabHero(2), the same index as heroIcon[2]
            // and heroHongdian[2]. The lambda would otherwise capture the single loop variable,
            // and every icon would call tabHero(5).
            int id = i;
            var icon = Builder.Button(main.leftPanel.transform, "hero" + i, () => lobby.tabHero(id));
            // Sets the Button's target graphic to the icon's own Image.
            icon.image = icon.GetComponent<Image>();
            lobby.heroIcon[i] = icon.transform;
            main.heroHongdian[i] = Builder.Text(icon.transform, "hongdian", "红点", false).gameObject;
        }

        main.rightPanel = Builder.UI("rightPanel", canvas);
        BuildHeroInfo(main.rightPanel.transform, lobby, main);

        main.bottomPanel = Builder.UI("bottomPanel", canvas);
        Builder.Button(main.bottomPanel.transform, "start", lobby.startGame);
        // The two pack buttons pass 0 and 1 to openLibao.
        lobby.libao1 = Builder.Button(main.bottomPanel.transform, "libao1", () => lobby.openLibao(0)).gameObject;
        lobby.libao2 = Builder.Button(main.bottomPanel.transform, "libao2", () => lobby.openLibao(1)).gameObject;
        main.hongdian = Builder.Text(main.bottomPanel.transform, "hongdian", "红点", false).gameObject;

        lobby.guanggao = Builder.UI("guanggao", canvas, false);
        var ad = Builder.UI("obj", lobby.guanggao.transform).transform;
        Builder.Image(ad, "image");
        Builder.Button(ad, "close", lobby.closeGuanggao);

        // The UIHero prefab is built by BuildModels and handed to LoadUIHero as its Model.
        canvas.gameObject.AddComponent<LoadUIHero>().Model = Engine.Prefab("UIHero", BuildModels);

        ShopPanels.Build(canvas, main.tobPanel.transform, lobby.openShop);
        LobbyPanels.Build(canvas, main.bottomPanel.transform);
    }

    static void BuildHeroInfo(Transform panel, LobbyHUDControl lobby, zhujiemian main)
    {
        var info = panel.gameObject.AddComponent<heroxiangqing>();
        info.heroNameSprite = Builder.Sprites("heroName", 5);
        info.upTypeSprite = Builder.Sprites("upType", 2);
        info.heroName = Builder.Image(panel, "heroName");
        info.levelTiao = Builder.Image(panel, "levelTiao", true, 0);
        info.dengjiText = Builder.Text(panel, "dengji");
        info.shengmingXinBg = Builder.Image(panel, "shengmingBg");
        info.shengmingXin = Builder.Image(info.shengmingXinBg.transform, "shengming", true, 0);
        info.gongjiXingBg = Builder.Image(panel, "gongjiBg");
        info.gongjiXing = Builder.Image(info.gongjiXingBg.transform, "gongji", true, 0);
        info.tezhengText = Builder.Text(panel, "tezheng");

        info.buy = Builder.Button(panel, "buy", info.buyHero, false).gameObject;
        info.buyPrice = Builder.Text(info.buy.transform, "price");
        info.buyGoldPrice = Builder.Text(info.buy.transform, "goldPrice", "10000", false).gameObject;
        // Unlike buy and yijianmanji, which call heroxiangqing methods, the up button calls
        // lobby.heroUp.
        info.up = Builder.Button(panel, "up", lobby.heroUp, false).gameObject;
        info.upType = Builder.Image(info.up.transform, "type");
        info.upPrice = Builder.Text(info.up.transform, "price");
        // zhujiemian keeps the up button's transform as guide_shengji.
        main.guide_shengji = info.up.transform;
        info.yijianmanji = Builder.Button(panel, "yijianmanji", info.buyYijianmanji, false).gameObject;
        info.yijianmanjiPrice = Builder.Text(info.yijianmanji.transform, "price");
        info.yimanji = Builder.Image(panel, "yimanji", false).gameObject;
        info.shou = Builder.Image(panel, "shou", false).gameObject;
    }

    /// <summary>The models' prefab: children 0-4 the heroes (hidden), child 5 the level-up effect.</summary>
    static void BuildModels(GameObject root)
    {
        for (int i = 0; i < 5; i++)
        {
            var hero = Builder.Obj("hero" + i, root.transform);
            var anim = hero.AddComponent<Animation>();
            var click = hero.AddComponent<ClickMe>();
            // The clips keep the order ruchang, idle, zhaopai; ruchang and zhaopai play Once and
            // idle Loops.
            click.clips = new[] { Builder.Clip(anim, "ruchang", 1, WrapMode.Once), Builder.Clip(anim, "idle", 1, WrapMode.Loop), Builder.Clip(anim, "zhaopai", 1.5f, WrapMode.Once) };
            Builder.Box(hero, new Vector3(1, 2, 1));
            hero.SetActive(false);
        }
        // Because it is added after the loop, shengji is child 5, after hero0 to hero4.
        Builder.Obj("shengji", root.transform).AddComponent<ParticleSystem>();
    }
}
