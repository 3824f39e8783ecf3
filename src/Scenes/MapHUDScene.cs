/*
 * Builds the level map from the level table, making one marker per entry in
 * GameData.Instance.levelObj, so GameData must already hold its tables when this runs. MapXuanGuan
 * on the Map object gets the markers, the star materials and the scroll view. MapHUDControl on the
 * canvas gets the top and bottom bars, and LevelScript gets the level panel. Buttons are bound to
 * those components' methods as they are built, and the shop is added last with the top bar and
 * map.openShop.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The level map: the markers "x_N" (child 0 locked, 1 open, 2 cleared, 3 the three stars) with
/// the current-level indicator, the top bar (back, gold, diamonds, stamina), the bottom bar with
/// the star count and the three star chests, the level panel, then the shop and the packs.
/// </summary>
public static class MapHUDScene
{
    public static void Build()
    {
        var canvas = Builder.Canvas("Canvas").transform;
        var map = canvas.gameObject.AddComponent<MapHUDControl>();
        map.parent = canvas;

        var marks = Builder.Obj("Map").AddComponent<MapXuanGuan>();
        // The marker count is the number of rows in the level table; with no rows the arrays are
        // empty and no markers are made.
        int count = GameData.Instance.levelObj.dataArray.Length;
        // Two named materials with no shader.
        marks.mat_star1 = new Material((Shader)null) { name = "star1" };
        marks.mat_star2 = new Material((Shader)null) { name = "star2" };
        marks.mapXuanGuan = new GameObject[count];
        marks.mapInX = new int[count];
        for (int i = 0; i < count; i++)
        {
            var x = Builder.Obj("x_" + i, marks.transform, i * 2);
            x.AddComponent<MapSelect>();
            Builder.Box(x, Vector3.one);
            Builder.Text(x.transform, "suo", "未开启");
            Builder.Text(x.transform, "kai", "已开启");
            Builder.Text(x.transform, "tongguan", "已通关");
            var stars = Builder.Obj("star", x.transform);
            // Three star objects, star0 to star2, each with a MeshRenderer.
            for (int j = 0; j < 3; j++) Builder.Obj("star" + j, stars.transform).AddComponent<MeshRenderer>();
            marks.mapXuanGuan[i] = x;
        }
        marks.mapCurrentIndex = Builder.Obj("current", marks.transform);
        // The cast needs the UI object to carry a RectTransform and throws if it does not.
        marks.mapScrollView = (RectTransform)Builder.UI("mapScrollView", canvas).transform;
        var first = Builder.Button(marks.mapScrollView, "0", null);
        // The button is made with no handler because OpenLevel has to be added to its GameObject
        // before its open method can be bound.
        first.onClick.AddListener(first.gameObject.AddComponent<OpenLevel>().open);

        map.topPanel = Builder.UI("topPanel", canvas);
        Builder.Button(map.topPanel.transform, "back", map.back);

        map.buttomPanel = Builder.UI("buttomPanel", canvas);
        map.yihuodeStar = Builder.Text(map.buttomPanel.transform, "yihuodeStar");
        map.nextStar = Builder.Text(map.buttomPanel.transform, "nextStar");
        map.jindutiao = Builder.Image(map.buttomPanel.transform, "jindutiao", true, 0);
        map.yilingqu = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            int id = i;
            // The chests react to press and release rather than click. triggers[0] is PointerDown
            // and calls lingquDown with the chest's index, and triggers[1] is PointerUp and calls
            // lingquUp. These indexes hold only because the entries are added in that order to a
            // freshly added trigger.
            var box = Builder.Button(map.buttomPanel.transform, "box" + i, null);
            var press = box.gameObject.AddComponent<EventTrigger>();
            press.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown });
            press.triggers[0].callback.AddListener(e => map.lingquDown(id));
            press.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerUp });
            press.triggers[1].callback.AddListener(e => map.lingquUp());
            map.yilingqu[i] = Builder.Text(box.transform, "yilingqu", "已领取", false).gameObject;
        }

        BuildLevelPanel(canvas, map);
        ShopPanels.Build(canvas, map.topPanel.transform, map.openShop);
    }

    static void BuildLevelPanel(Transform canvas, MapHUDControl map)
    {
        var level = Builder.Obj("LevelScript", canvas).AddComponent<LevelScript>();
        level.levelInfoPanel = Builder.UI("levelInfoPanel", canvas, false);
        level.levelInfoObj = Builder.UI("levelInfoObj", level.levelInfoPanel.transform).transform;
        var obj = level.levelInfoObj;
        level.guanqia_num = Builder.Text(obj, "guanqia");

        level.jiangliSprite = Builder.Sprites("jiangli", 5);
        level.renwuMubiao = new Text[3];
        level.jiangliImage = new Image[3];
        level.jiangliNum = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            var row = Builder.UI("renwu" + i, obj).transform;
            level.renwuMubiao[i] = Builder.Text(row, "mubiao");
            level.jiangliImage[i] = Builder.Image(row, "jiangli");
            level.jiangliNum[i] = Builder.Text(row, "num");
        }

        // item and price_num have three slots but yongyoutitle_num has two. Items 0 and 1 are
        // bought through buyItem(0) and buyItem(1) and show an owned count, while item 2 is the
        // hero, filled in below.
        level.item = new GameObject[3];
        level.yongyoutitle_num = new Text[2];
        level.price_num = new Text[3];
        for (int i = 0; i < 2; i++)
        {
            int id = i;
            level.item[i] = Builder.UI("item" + i, obj);
            level.yongyoutitle_num[i] = Builder.Text(level.item[i].transform, "yongyou");
            level.price_num[i] = Builder.Text(level.item[i].transform, "price");
            Builder.Button(level.item[i].transform, "buy", () => level.buyItem(id));
        }
        level.item[2] = Builder.UI("item2", obj);
        var hero = level.item[2].transform;
        level.heroSprite = Builder.Sprites("hero", 5);
        level.heroNameSprite = Builder.Sprites("heroName", 5);
        level.heroImage = Builder.Image(hero, "hero");
        level.heroName = Builder.Image(hero, "heroName");
        level.price_num[2] = Builder.Text(hero, "price");
        level.buy = Builder.Button(hero, "buy", () => level.buyItem(2)).gameObject;
        // Both buy and shengji call buyItem(2).
        level.shengji = Builder.Button(hero, "shengji", () => level.buyItem(2), false).gameObject;
        level.shou = Builder.Image(hero, "shou", false).gameObject;

        Builder.Button(obj, "start", map.startGame);
        Builder.Button(obj, "close", level.CloseLevelPanel);
        // tilitexiao hangs on the panel itself, not on levelInfoObj.
        level.tilitexiao = Builder.UI("tilitexiao", level.levelInfoPanel.transform, false);
    }
}
