/*
 * Builds each end-of-level panel as a script on its own object under the canvas, with its panel a
 * separate UI child of the canvas that starts inactive. The script's fields point at the parts
 * made here. The win panel is built first because its restart method also backs the lose panel's
 * restart button. The back buttons call the canvas's GameHUDControl: winning's continue passes 1
 * to backMap and the lose panel's back passes 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-level panels on the GameHUD canvas: win, gold grab, card lottery, revive, lose.
/// </summary>
public static class EndPanelsScene
{
    public static void Build(Transform canvas)
    {
        // The HUD control is only captured here; the back-button lambdas use it when pressed.
        var hud = canvas.GetComponent<GameHUDControl>();
        // The win script is kept so the lose panel can wire its restart button to the same method.
        var win = Win(canvas, hud);
        Gold(canvas);
        Choujiang(canvas);

        // 复活: revive for diamonds, or close and lose
        var fuhuo = Builder.Obj("fuhuo", canvas).AddComponent<FuhuoScript>();
        fuhuo.fuhuoPanel = Builder.UI("fuhuoPanel", canvas, false);
        fuhuo.fuhuoObj = Builder.UI("fuhuoObj", fuhuo.fuhuoPanel.transform).transform;
        // The revive and close buttons sit under fuhuoObj, which sits inside the hidden
        // fuhuoPanel.
        Builder.Button(fuhuo.fuhuoObj, "fuhuo", fuhuo.fuhuo);
        Builder.Button(fuhuo.fuhuoObj, "close", fuhuo.CloseFuhuo);

        // 失败: two item cards and the hero card, restart and back to the map
        var lose = Builder.Obj("lose", canvas).AddComponent<loseScript>();
        lose.heroSprite = Builder.Sprites("hero", 5);
        lose.losePanel = Builder.UI("losePanel", canvas, false);
        lose.info = Builder.UI("info", lose.losePanel.transform);
        lose.shou = Builder.UI("shou", lose.losePanel.transform);
        var info = lose.info.transform;
        // There are three cards but only two count texts: cards 0 and 1 are items with counts, and
        // card 2 carries the hero.
        lose.item = new GameObject[3];
        lose.itemNum = new Text[2];
        lose.price = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // Each lambda needs its own copy of the index. Capturing i itself would leave every
            // buy button calling buyItem(3), the loop's final value.
            int id = i;
            var item = Builder.UI("item" + i, info);
            lose.item[i] = item;
            if (i < 2) lose.itemNum[i] = Builder.Text(item.transform, "num");
            lose.price[i] = Builder.Text(item.transform, "price");
            Builder.Button(item.transform, "buy", () => lose.buyItem(id));
        }
        // The hero's name and picture go on the third card, item[2].
        lose.heroName = Builder.Text(lose.item[2].transform, "heroName");
        lose.heroImage = Builder.Image(lose.item[2].transform, "hero");
        Builder.Button(info, "chongxinkaishi", win.chongxinkaishi);
        Builder.Button(info, "back", () => hud.backMap(0));
    }

    /// <summary>The win panel: three stars, the goal rows with their rewards, the coins, restart and continue.</summary>
    static winScript Win(Transform canvas, GameHUDControl hud)
    {
        var win = Builder.Obj("win", canvas).AddComponent<winScript>();
        win.winPanel = Builder.UI("winPanel", canvas, false);
        var panel = win.winPanel.transform;
        win.star = new GameObject[3];
        // Three hidden star texts, each showing "★".
        for (int i = 0; i < 3; i++) win.star[i] = Builder.Text(panel, "star" + i, "★", false).gameObject;
        win.info = Builder.UI("info", panel);
        var info = win.info.transform;
        win.xx = Builder.Sprites("xx", 2);
        win.jiangliSprite = Builder.Sprites("jiangli", 2);
        win.renwuXX = new Image[3];
        win.renwuInfo = new Text[3];
        win.jiangliImage = new Image[3];
        win.renwuJiangliNum = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            win.renwuXX[i] = Builder.Image(info, "renwu" + i);
            // Each goal row starts with the first of the two xx sprites.
            win.renwuXX[i].sprite = win.xx[0];
            var row = win.renwuXX[i].transform;
            win.renwuInfo[i] = Builder.Text(row, "info");
            win.jiangliImage[i] = Builder.Image(row, "jiangli");
            win.renwuJiangliNum[i] = Builder.Text(row, "num");
        }
        win.winGold = Builder.Text(info, "gold");
        win.chongxinkaishiButton = Builder.Button(panel, "chongxinkaishi", win.chongxinkaishi).gameObject;
        // Continue passes 1 to backMap, where the lose panel's back button passes 0.
        win.jixuyouxiButton = Builder.Button(panel, "jixuyouxi", () => hud.backMap(1)).gameObject;
        return win;
    }

    /// <summary>The gold grab: the five-second pointer, the coin to tap, the three captions, confirm and close.</summary>
    static void Gold(Transform canvas)
    {
        var gold = Builder.Obj("qiangjinbi", canvas).AddComponent<qiangjinbiScript>();
        gold.goldPanel = Builder.UI("goldPanel", canvas, false);
        var panel = gold.goldPanel.transform;
        gold.zhizhen = Builder.Image(panel, "zhizhen");
        gold.goldStr1 = Builder.Text(panel, "str1", "点击金币，抢金币！").gameObject;
        // Only the first caption shows at first; the "time's up" and "fast hands" captions start
        // hidden.
        gold.goldStr2 = Builder.Text(panel, "str2", "时间到！", false).gameObject;
        gold.goldStr3 = Builder.Text(panel, "str3", "手速惊人！", false).gameObject;
        gold.goldNumText = Builder.Text(panel, "goldNum");
        gold.goldPrice = Builder.UI("price", panel, false);
        gold.goldLingqu = Builder.Button(panel, "lingqu", gold.qiangjinbi).gameObject;
        // The particle system hangs under the lingqu button.
        gold.baojinbi = Builder.Obj("baojinbi", gold.goldLingqu.transform).AddComponent<ParticleSystem>();
        // Confirm and close start hidden, while lingqu starts shown.
        gold.goldQueding = Builder.Button(panel, "queding", gold.buyGold, false).gameObject;
        gold.goldClose = Builder.Button(panel, "close", gold.closeGold, false).gameObject;
    }

    /// <summary>The lottery: six shuffled card backs to pick from, the flipped fronts with their rewards, close and buy-all.</summary>
    static void Choujiang(Transform canvas)
    {
        var cj = Builder.Obj("choujiang", canvas).AddComponent<choujiangScript>();
        cj.choujiangPanel = Builder.UI("choujiangPanel", canvas, false);
        var panel = cj.choujiangPanel.transform;
        // Nine icon sprites are shared among the six card slots.
        cj.choujiangIconSprite = Builder.Sprites("choujiangIcon", 9);
        cj.buySprite = Builder.Sprites("buy", 2);
        cj.xipai = Builder.UI("xipai", panel);
        cj.huangsefanpai = new GameObject[6];
        cj.lansefanpai = new GameObject[6];
        cj.choujiangIcon = new Image[6];
        cj.choujiangNum = new Text[6];
        for (int i = 0; i < 6; i++)
        {
            // A copy of the index per card, as with the buy buttons above, so card 4 calls
            // choujiang(4).
            int id = i;
            // The card backs are buttons named "0" to "5" under xipai.
            Builder.Button(cj.xipai.transform, "" + i, () => cj.choujiang(id));
            cj.huangsefanpai[i] = Builder.Image(panel, "huangse" + i, false).gameObject;
            cj.lansefanpai[i] = Builder.Image(panel, "lanse" + i, false).gameObject;
            cj.choujiangIcon[i] = Builder.Image(panel, "icon" + i, false);
            // Each card's number text sits under its icon and starts hidden.
            cj.choujiangNum[i] = Builder.Text(cj.choujiangIcon[i].transform, "num", "", false);
        }
        cj.xuanze = Builder.Text(panel, "xuanze", "选择一张卡牌").gameObject;
        cj.close = Builder.Button(panel, "close", cj.closeChoujiang).gameObject;
        cj.buy = Builder.Button(panel, "buy", cj.buyAll).gameObject;
        // The price text and the shou hint are children of the buy-all button.
        cj.price = Builder.Text(cj.buy.transform, "price");
        cj.shou = Builder.UI("shou", cj.buy.transform);
    }
}
