/*
 * Holds the tag names as constants and resolves layer indices by name into static fields in Awake;
 * the last instance to wake is kept in s_tagLayerMgr. Layer fields stay 0 until Awake runs, and 0
 * is also the Default layer's index, so reading them earlier silently gives Default.
 */
using UnityEngine;

public class TagLayerManager : MonoBehaviour {

    public static TagLayerManager s_tagLayerMgr = null;

    /// <summary>
    /// These must match the tags defined in the project exactly, including case.
    /// </summary>
    public const string Tag_Player = "Player";
    public const string Tag_Pet = "Pet";
    public const string Tag_Enemy = "Enemy";
    public const string Tag_Map = "Map";

    public const string Tag_Scene_Organ = "Organ";
    public const string Tag_Grass = "Scene_Grass";
    public const string Tag_Scene_Ground = "Scene_Ground";
    public const string Tag_Scene_BengChuang = "Scene_BengChuang";
    public const string Tag_Scene_AddScore = "Scene_AddScore";
    public const string Tag_Scene_Barell = "Scene_Barell";
    public const string Tag_Scene_HuaGan = "Scene_HuaGan";
    public const string Tag_Scene_PassLevel = "Scene_PassLevel";
    public const string Tag_Scene_dici = "Scene_dici";
    public const string Tag_Scene_Tengman = "Scene_Tengman";
    public const string Tag_Scene_OperationBox = "Scene_OperationBox";
    public const string Tag_Scene_DiaoHuan = "Scene_DiaoHuan";
    public const string Tag_Scene_AddHP = "Scene_AddHP";
    public const string Tag_Scene_Collect = "Scene_Collect";
    public const string Tag_Scene_SnowBall = "SnowBall";

    public const string Tag_Box1 = "Box1";
    public const string Tag_Box2 = "Box2";
    public const string Tag_Box3 = "Box3";

    /// <summary>
    /// The constant's name and value differ: it holds "Scene_SafeStone", so refer to the constant
    /// rather than retyping the string.
    /// </summary>
    public const string Tag_Scene_SafeBall = "Scene_SafeStone";
    public const string Tag_Scene_DropOrgan = "DropOrgan";
    public const string Tag_Scene_Scene_Boom = "Scene_Boom";



    public static int Layer_Default;
    public static int Layer_Player;
    public static int Layer_SkillEffect;
    public static int Layer_Ground;
    public static int Layer_OperationBox;
    public static int Layer_Pet;
    public static int Layer_Map;
    public static int Layer_Tengwan;
    public static int Layer_Enemy;
    public static int Layer_Snow;
    public static int Layer_Promp;
    public static int Layer_Box3;
    public static int Layer_Guide;
    public static int Layer_EnemyAttack;

    private LayerMask mask;

    void Awake()
    {
        s_tagLayerMgr = this;
        // NameToLayer returns -1 for a name missing from the layer settings. Several layers reuse
        // tag constants as names, so those tags and layers must be named identically.
        Layer_Default = LayerMask.NameToLayer("Default");
        Layer_Player = LayerMask.NameToLayer(Tag_Player);
        Layer_SkillEffect = LayerMask.NameToLayer("SkillEffect");
        Layer_Ground = LayerMask.NameToLayer("Ground");
        Layer_OperationBox = LayerMask.NameToLayer("OperationBox");
        Layer_Pet = LayerMask.NameToLayer(Tag_Pet);
        Layer_Map = LayerMask.NameToLayer(Tag_Map);
        Layer_Enemy = LayerMask.NameToLayer(Tag_Enemy);
        Layer_Snow = LayerMask.NameToLayer(Tag_Scene_SnowBall);
        Layer_Promp = LayerMask.NameToLayer("Promp");
        Layer_Box3 = LayerMask.NameToLayer(Tag_Box3);
        Layer_Guide = LayerMask.NameToLayer("Guide");
        Layer_EnemyAttack = LayerMask.NameToLayer("EnemyAttack");
    }
}
