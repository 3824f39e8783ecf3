using UnityEngine;

/// <summary>
/// The tutorial level Level_0_00: the first level's layout with 卡伦怪 (StudyObj) ahead of the
/// start, the attack and jump prompts (Tips, guide steps 1 and 2) on the way right, and hero
/// hints at the net and the wall behind the start. Level 3 (Level_0_3), where the guide ends,
/// holds on the way right the two prompts that lend a hero while the player is inside them
/// (steps 200 and 210).
/// </summary>
public static class TutorialScene
{
    /// <summary>Adds the tutorial's builder to Scenes.Levels.</summary>
    public static void Register()
    {
        Scenes.Levels["Level_0_00"] = Build;
        Scenes.Levels["Level_0_3"] = () => LendHeroes(LevelScene.Build(3));
    }

    static void Build()
    {
        var level = LevelScene.Build(0);
        var t = level.items.transform;
        level.manager.study_Kalun = Kalun(t, 5, 0);
        Tip(t, "tips_attack", 10, 6, -1, 1, -1, "点攻击键，打倒怪物");
        Tip(t, "tips_jump", 20, 6, -1, 2, -1, "点跳跃键，跳过去");
        Tip(t, "tips_bobi", -9.65f, 5.3f, 2, -1, -1, "波比能爬网子");
        Tip(t, "tips_chaorenqiang", -14.8f, 4.4f, 4, -1, -1, "超人强能砸碎有裂纹的墙");
    }

    static void LendHeroes(LevelScene.Level level)
    {
        var t = level.items.transform;
        Tip(t, "tips_lend_bobi", 12, 8, -1, 200, 2, "试试波比");
        Tip(t, "tips_lend_chaorenqiang", 26, 8, -1, 210, 4, "试试超人强");
    }

    /// <summary>卡伦怪 of the opening: its three clips and the attack effect.</summary>
    static StudyObj Kalun(Transform parent, float x, float y)
    {
        var go = Builder.Obj("kalunguai", parent, x, y);
        var kalun = go.AddComponent<StudyObj>();
        kalun.m_animation = go.AddComponent<Animation>();
        Builder.Clip(kalun.m_animation, StudyObj.StateName.kalunguai_Idle.ToString(), 1, WrapMode.Loop);
        Builder.Clip(kalun.m_animation, StudyObj.StateName.kalunguai_Fly.ToString(), 0.5f, WrapMode.Loop);
        Builder.Clip(kalun.m_animation, StudyObj.StateName.kalunguai_Attack2.ToString(), 1, WrapMode.Once);
        kalun.eff = Builder.Obj("eff", go.transform);
        kalun.eff.AddComponent<ParticleSystem>();
        kalun.eff.SetActive(false);
        return kalun;
    }

    /// <summary>A prompt zone on the ground at x: child 2 "tips" (shown while a hero is inside)
    /// holds the panel with the hint.</summary>
    static Tips Tip(Transform parent, string name, float x, float width, int pigId, int guide, int studyChangePig, string hint)
    {
        var go = Builder.Obj(name, parent, x, 0);
        Builder.Box(go, new Vector3(width, 5, 4), true, new Vector3(0, 2.5f, 0));
        Builder.Obj("quan", go.transform);
        Builder.Obj("jiantou", go.transform, 0, 3);
        var tips = Builder.Obj("tips", go.transform, 0, 3.5f);
        Builder.Text(tips.transform, "plane", hint);
        var tip = go.AddComponent<Tips>();
        tip.tpis = tips;
        tip.PigId = pigId;
        tip.Guide = guide;
        tip.StudyChangePig = studyChangePig;
        return tip;
    }
}
