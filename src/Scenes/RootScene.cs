/*
 * Builds the root scene: a FrameworkInit object set to start at StartHUD, with every service
 * object made as its child. GameData gets twelve tables loaded by name, which later scenes read,
 * such as the map's level count. The tips canvas and the guide's canvas also hang under the root.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first scene: the persistent root that Unity's first scene held. FrameworkInit keeps it
/// across loads and asks for the start scene.
/// </summary>
public static class RootScene
{
    public static void Build()
    {
        var root = Builder.Obj("FrameworkInit");
        var init = root.AddComponent<FrameworkInit>();
        init.startScene = LoadLevel.SceneName.StartHUD;
        Builder.Obj("TagLayerManager", root.transform).AddComponent<TagLayerManager>();

        var data = Builder.Obj("GameData", root.transform).AddComponent<GameData>();
        // Each table is loaded by name into its own field; MapHUDScene sizes its markers from
        // levelObj.
        data.heroObj = Builder.Table<heroData>("heroData");
        data.chengjiuObj = Builder.Table<chengjiuData>("chengjiuData");
        data.renwuObj = Builder.Table<renwuData>("renwuData");
        data.levelObj = Builder.Table<levelData>("levelData");
        data.goldObj = Builder.Table<goldData>("goldData");
        data.diamondObj = Builder.Table<diamondData>("diamondData");
        data.choujiang1Obj = Builder.Table<choujiang1>("choujiang1");
        data.choujiang2Obj = Builder.Table<choujiang2>("choujiang2");
        data.choujiang3Obj = Builder.Table<choujiang3>("choujiang3");
        data.qiandaoObj = Builder.Table<qiandaoData>("qiandaoData");
        data.huoyueObj = Builder.Table<huoyueData>("huoyueData");
        data.mapStarObj = Builder.Table<mapStarData>("mapStarData");

        Builder.Obj("GameBean", root.transform).AddComponent<GameBean>();
        Builder.Obj("SdkControl", root.transform).AddComponent<SdkControl>();
        Builder.Obj("AdManager", root.transform).AddComponent<AdManager>();
        Builder.Obj("Music", root.transform).AddComponent<Music>();

        var tipsCanvas = Builder.Canvas("TipsCanvas", root.transform).transform;
        // MyTips sits on its own child object, but its three panels, each with a Text, go on
        // TipsCanvas.
        var tips = Builder.Obj("MyTips", root.transform).AddComponent<MyTips>();
        tips.tips = Builder.UI("tips", tipsCanvas, false);
        tips.tipsText = Builder.Text(tips.tips.transform, "Text");
        tips.chengjiuTips = Builder.UI("chengjiuTips", tipsCanvas, false);
        tips.chengjiuText = Builder.Text(tips.chengjiuTips.transform, "Text");
        tips.downTips = Builder.UI("downTips", tipsCanvas, false);
        tips.downText = Builder.Text(tips.downTips.transform, "Text");

        // The guide's manager and canvas are built under the same root.
        ScenarioScene.Build(root.transform);
    }
}
