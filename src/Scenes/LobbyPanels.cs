/*
 * Builds four sets of lobby panels in order, each with its own component: chengjiu on the task
 * panel, then shezhi, duihuan and kefu on the canvas's GameObject. Each component gets its panel,
 * its sub-objects and its row prefabs through fields, and its open and close methods are bound to
 * buttons as they are made. The chengjiu open button and the settings button go on the bottom bar,
 * while the redeem and customer-service buttons sit inside the settings object. Row prefabs come
 * from Prefab, which builds them with Engine.BuildingAsset turned on.
 */
using UnityEngine;

/// <summary>
/// The lobby's task, achievement, settings, mail, redeem-code and customer-service panels, and
/// the buttons that open them (on the bottom bar when the lobby gives one).
/// </summary>
public static class LobbyPanels
{
    public static void Build(Transform canvas, Transform bottom = null)
    {
        // With no bottom bar given, the open buttons go straight onto the canvas.
        bottom = bottom ?? canvas;
        // 任务与成就: the panel slides in from the right; rows are made from the row prefabs
        var panel = Builder.UI("chengjiuPanel", canvas);
        var cj = panel.AddComponent<chengjiu>();
        Builder.Button(bottom, "chengjiu", cj.OpenChengjiu);
        cj.chengjiupanel = panel;
        // Closing first calls huoyueLingquUp, the same call each chest makes before
        // huoyueLingquDown, so the Up step runs before the panel closes.
        Builder.Button(panel.transform, "close", () => { cj.huoyueLingquUp(); cj.CloseChengjiu(); });
        cj.huoyueTiao = Builder.Image(panel.transform, "huoyueTiao", true, 0);
        cj.renwuIconSprite = Builder.Sprites("renwuIcon", 2);
        cj.renwuIcon = new UnityEngine.UI.Image[5];
        cj.renwuDuihao = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Copied on each pass so that chest huoyue3 calls huoyueLingquDown(3), matching
            // renwuIcon[3] and renwuDuihao[3]. The loop variable itself would be 5 by the time any
            // lambda runs.
            int id = i;
            var chest = Builder.Button(panel.transform, "huoyue" + i, () => { cj.huoyueLingquUp(); cj.huoyueLingquDown(id); });
            cj.renwuIcon[i] = chest.GetComponent<UnityEngine.UI.Image>();
            cj.renwuDuihao[i] = Builder.Text(chest.transform, "duihao", "已领取", false).gameObject;
        }
        cj.jiangliTypeSprite = Builder.Sprites("jiangliType", 10);
        var renwu = Builder.UI("renwu", panel.transform).transform;
        cj.renwuHongdian = Builder.Text(renwu, "hongdian", "红点", false).gameObject;
        cj.renwuPrefabParent = Builder.UI("list", renwu);
        // The task row prefab gets a renwuScript, and the row's qianwang and lingqu buttons call
        // that script's methods.
        cj.renwuPrefab = Prefab("renwu", row =>
        {
            var s = row.gameObject.AddComponent<renwuScript>();
            Builder.Image(row, "bg");
            Builder.Text(row, "info");
            var jiangli = Builder.UI("jiangli", row).transform;
            Builder.Image(jiangli, "type");
            Builder.Text(jiangli, "num1");
            Builder.Image(jiangli, "huoyue");
            Builder.Text(jiangli, "num2");
            Builder.Text(row, "mubiao");
            Builder.Button(row, "qianwang", s.qianwang);
            Builder.Button(row, "lingqu", s.lingqu);
            Builder.Text(row, "yilingqu", "已领取");
        });
        var chengjiuPage = Builder.UI("chengjiu", panel.transform).transform;
        cj.chengjiuHongdian = Builder.Text(chengjiuPage, "hongdian", "红点", false).gameObject;
        cj.chengjiuPrefabParent = Builder.UI("list", chengjiuPage);
        // The achievement row has a jindu image with a tiao child, and it has only a lingqu
        // button.
        cj.chengjiuPrefab = Prefab("chengjiu", row =>
        {
            var s = row.gameObject.AddComponent<chengjiuScript>();
            Builder.Image(Builder.Image(row, "jindu").transform, "tiao", true, 0);
            Builder.Text(row, "info");
            var jiangli = Builder.UI("jiangli", row).transform;
            Builder.Image(jiangli, "type");
            Builder.Text(jiangli, "num");
            Builder.Text(row, "mubiao");
            Builder.Text(row, "jinxingzhong", "进行中");
            Builder.Button(row, "lingqu", s.lingqu);
            Builder.Text(row, "yilingqu", "已领取");
        });

        // 设置与邮箱: shezhi sits on the canvas itself, where the mail rows look for it
        var sz = canvas.gameObject.AddComponent<shezhi>();
        Builder.Button(bottom, "shezhi", sz.OpenShezhi);
        sz.shezhiPanel = Builder.UI("shezhiPanel", canvas, false);
        sz.shezhiObj = Builder.UI("shezhiObj", sz.shezhiPanel.transform).transform;
        sz.yinyue = Builder.Toggle(sz.shezhiObj, "yinyue", null);
        // isOn is set before the listener is added, so switching it on at build time does not call
        // setYinyue. The listener ignores the new value and just calls setYinyue; the yinxiao
        // toggle below follows the same order.
        sz.yinyue.isOn = true;
        sz.yinyue.onValueChanged.AddListener(on => sz.setYinyue());
        sz.yinxiao = Builder.Toggle(sz.shezhiObj, "yinxiao", null);
        sz.yinxiao.isOn = true;
        sz.yinxiao.onValueChanged.AddListener(on => sz.setYinxiao());
        Builder.Button(sz.shezhiObj, "close", sz.CloseShezhi);
        sz.youjianPrefabParent = Builder.UI("youjian", sz.shezhiObj).transform;
        sz.zanwuyoujian = Builder.Text(sz.shezhiObj, "zanwuyoujian", "暂无邮件", false).gameObject;
        sz.youjianPrefab = Prefab("youjian", row =>
        {
            var y = row.gameObject.AddComponent<Youjian>();
            Builder.Text(row, "weidu", "未读");
            Builder.Text(row, "yidu", "已读");
            Builder.Text(row, "title");
            Builder.Text(row, "fromName");
            Builder.Text(row, "date");
            Builder.Button(row, "open", y.open);
        });
        sz.openmailPanel = Builder.UI("openmailPanel", canvas, false);
        sz.openmailObj = Builder.UI("openmailObj", sz.openmailPanel.transform).transform;
        Builder.Text(sz.openmailObj, "title");
        var info = Builder.UI("info", sz.openmailObj).transform;
        Builder.Text(info, "context");
        Builder.Text(info, "fromName");
        Builder.Text(info, "date");
        sz.wozhidaole = Builder.Button(sz.openmailObj, "wozhidaole", sz.tuichumailbutton).gameObject;
        var fujian = Builder.UI("fujian", sz.openmailObj).transform;
        // Two attachment slots, fujian0 and fujian1, each with a num text.
        for (int i = 0; i < 2; i++)
            Builder.Text(Builder.Image(fujian, "fujian" + i, false).transform, "num");
        // Like wozhidaole, lingqu calls tuichumailbutton.
        sz.lingqu = Builder.Button(sz.openmailObj, "lingqu", sz.tuichumailbutton).gameObject;
        sz.icon = Builder.Sprites("fujianIcon", 4);

        // 兑换码: the request runs on the canvas's duihuan, which stays active
        var dh = canvas.gameObject.AddComponent<duihuan>();
        // The redeem and customer-service open buttons go inside the settings object, not on the
        // bottom bar.
        Builder.Button(sz.shezhiObj, "duihuanButton", dh.OpenDuihuan);
        dh.duihuanPanel = Builder.UI("duihuanPanel", canvas, false);
        dh.duihuanObj = Builder.UI("duihuanObj", dh.duihuanPanel.transform).transform;
        // The input field comes back through the out parameter into dh.cdkText.
        Builder.Input(dh.duihuanObj, "input", out dh.cdkText);
        Builder.Button(dh.duihuanObj, "duihuan", dh.cdkDuihuan);
        Builder.Button(dh.duihuanObj, "close", dh.CloseDuihuan);

        // 客服
        var kf = canvas.gameObject.AddComponent<kefu>();
        Builder.Button(sz.shezhiObj, "kefuButton", kf.openKefu);
        kf.kefuPlane = Builder.UI("kefuPanel", canvas, false);
        kf.kefuObj = Builder.UI("kefuObj", kf.kefuPlane.transform).transform;
        Builder.Text(kf.kefuObj, "info", "客服");
        Builder.Button(kf.kefuObj, "close", kf.closeKefu);
    }

    /// <summary>A UI row prefab (with a RectTransform), outside the scene.</summary>
    static GameObject Prefab(string name, System.Action<Transform> build)
    {
        // Keeps the previous flag, so a Prefab call made while BuildingAsset is already true
        // leaves it true afterwards instead of switching it off.
        bool was = Engine.BuildingAsset;
        Engine.BuildingAsset = true;
        var go = Builder.UI(name, null);
        build(go.transform);
        Engine.BuildingAsset = was;
        return go;
    }
}
