/*
 * Builds the title scene in code: a camera, a wide ground box, the cover hero with its animation
 * clips, and a trigger box on its path. It then builds a canvas whose StartHUDControl and qiandao
 * components receive, through their fields, the objects they work on. Buttons are wired straight
 * to those components' methods, so every panel opens and closes through the component that holds
 * it.
 */
using UnityEngine;

/// <summary>
/// The title screen: the cover hero walking on its ground, the bottom bar (enter, agreement,
/// sign-in, more games), the agreement panel with its "read" tick, and the seven-day sign-in.
/// </summary>
public static class StartHUDScene
{
    public static void Build()
    {
        var cam = Builder.Obj("Main Camera", null, 0, 2, -10);
        // Tagging the camera MainCamera is what lets Camera.main find it.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        var ground = Builder.Obj("ground", null, 0, -0.5f);
        Builder.Box(ground, new Vector3(1000, 1, 1000));
        var hero = Builder.Obj("coverHero", null, -3, 1);
        var cc = hero.AddComponent<CharacterController>();
        var anim = hero.AddComponent<Animation>();
        // Six clips are added with their lengths and wrap modes: idle and run loop, while the
        // other four play once; code that plays them by name must use these exact names.
        foreach (var (clip, length, mode) in new[] { ("idle", 1f, WrapMode.Loop), ("zhaopai", 1.5f, WrapMode.Once), ("run", 0.8f, WrapMode.Loop),
                 ("jump", 0.5f, WrapMode.Once), ("jumpdown", 0.5f, WrapMode.Once), ("Win", 1.5f, WrapMode.Once) })
            Builder.Clip(anim, clip, length, mode);
        var cover = hero.AddComponent<PlayerCover>();
        cover.idleTimer = 2;
        // On its walking line: heading 120 degrees from (-3, 0), it reaches x = 4 at z = -4.
        Builder.Box(Builder.Obj("jumpTrigger", null, 4, 1, -4), new Vector3(1, 2, 2), true);

        var canvas = Builder.Canvas("Canvas").transform;
        // StartHUDControl sits on the canvas itself, and all of its fields below are filled before
        // any button can call it.
        var title = canvas.gameObject.AddComponent<StartHUDControl>();
        title.parent = canvas;
        title.obj1 = Builder.UI("obj1", canvas);
        title.obj2 = Builder.UI("obj2", canvas, false);
        title.pigs = new GameObject[5];
        // pig0 to pig4 are made under obj2 and stored in order, so pigs[i] is the object named pig
        // i.
        for (int i = 0; i < 5; i++) title.pigs[i] = Builder.UI("pig" + i, title.obj2.transform, false);
        title.zhuzuoquan = Builder.Text(canvas, "zhuzuoquan", "著作权所有").gameObject;

        var bottom = Builder.UI("bottomPanel", canvas);
        title.bottomPanel = bottom;
        Builder.Button(bottom.transform, "enter", title.enter);
        Builder.Button(bottom.transform, "xieyi", () => title.openXieyi(true));
        // The tick image is placed inside its box button and kept on title.yiyuedu for setYiyuedu
        // to work on.
        var tick = Builder.Button(bottom.transform, "yiyueduBox", title.setYiyuedu);
        title.yiyuedu = Builder.Image(tick.transform, "yiyuedu", false).gameObject;
        Builder.Button(bottom.transform, "gengduo", title.openGengduoyouxi);

        title.xieyi = Builder.UI("xieyiPanel", canvas, false);
        Builder.Text(title.xieyi.transform, "text", "用户协议");
        Builder.Button(title.xieyi.transform, "close", () => title.openXieyi(false));

        // The sign-in component lives on its own object, but its open button joins the other
        // buttons on the bottom bar.
        var sign = Builder.Obj("qiandao", canvas).AddComponent<qiandao>();
        Builder.Button(bottom.transform, "qiandao", sign.OpenQiandao);
        sign.qiandaoPanel = Builder.UI("qiandaoPanel", canvas, false);
        sign.qiandaoObj = Builder.UI("qiandaoObj", sign.qiandaoPanel.transform).transform;
        sign.qiandaoIconType = Builder.Sprites("qiandaoIcon", 4);
        sign.qiandaoBgType = Builder.Sprites("qiandaoBg", 2);
        sign.qiandaoItem = new GameObject[7];
        // The seven day items get the same five children in the same order, and qiandaoItem[i] is
        // day i; the label counts from 1, so item 0 is labelled with 1.
        for (int i = 0; i < 7; i++)
        {
            var item = Builder.Image(sign.qiandaoObj, "day" + i).gameObject;
            Builder.Text(item.transform, "day", "第" + (i + 1) + "天");
            Builder.Image(item.transform, "icon");
            Builder.Text(item.transform, "num");
            Builder.Image(item.transform, "yilingqu", false);
            // Every day's lingqu button is wired to the same sign.lingqu and passes no day index.
            Builder.Button(item.transform, "lingqu", sign.lingqu, false);
            sign.qiandaoItem[i] = item;
        }
        Builder.Button(sign.qiandaoObj, "quanbulingqu", sign.quanbulingqu);
        Builder.Button(sign.qiandaoObj, "close", sign.CloseQiandao);
        // The sign-in panel gets its own gold and diamond counters, each a Gold or Diamond
        // component given its own Text, as on the shop's top bar.
        var gold = Builder.Text(sign.qiandaoObj, "gold");
        gold.gameObject.AddComponent<Gold>().text = gold;
        var diamond = Builder.Text(sign.qiandaoObj, "diamond");
        diamond.gameObject.AddComponent<Diamond>().text = diamond;
    }
}
