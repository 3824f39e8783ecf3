using UnityEngine;
using PathologicalGames_FH;

/// <summary>
/// The level scenes Level_0_00 (tutorial) and Level_0_&lt;guanID&gt;: one plain layout for every
/// level (a long ground on layer "Map", startPoint, the Portal far right, the camera, the scene
/// items' markers and parents, the data holders, the pools and GameManager with the five heroes),
/// and left of the start the things the heroes' own moves use: a crate, a net and a breakable wall.
/// LevelControl loads GameHUD on top.
/// </summary>
public static class LevelScene
{
    /// <summary>What a level's builder hands to the jobs that add to it (EnemyScene: enemies under
    /// items.enemyParent, their pooled effects in effPool; LevelObjectsScene: traps, traversal and
    /// pickups under items' parents or map, dropped coins in objPool; TutorialScene: Build(0) and
    /// its study objects on manager).</summary>
    public class Level
    {
        public int guanID;
        /// <summary>Ground and platforms: solid boxes on layer "Map".</summary>
        public Transform map;
        /// <summary>The scene items' registry with its parents: enemyParent, jiguanParent,
        /// tengwanParent, DiaohuanParent, hauganParent, m_shouJiParent.</summary>
        public ItemSceneController items;
        public GameManager manager;
        public SpawnPool objPool, effPool;
    }

    public const float GroundLeft = -20, GroundRight = 100, PortalX = 90;

    /// <summary>Adds each level's builder to Scenes.Levels.</summary>
    public static void Register()
    {
        int count = Builder.Table<levelData>("levelData").dataArray.Length;
        for (int i = 0; i < count; i++)
        {
            int guanID = i;
            Scenes.Levels["Level_0_" + guanID] = () => Build(guanID);
        }
    }

    public static Level Build(int guanID)
    {
        var level = new Level { guanID = guanID };
        Builder.Obj("LevelControl").AddComponent<LevelControl>();

        var pigData = Builder.Obj("PigData").AddComponent<PigData>();
        pigData.charDataZhuzhu = Builder.Table<ZhuzhuxiaData>("ZhuzhuxiaData");
        pigData.charDataFeifei = Builder.Table<FeifeiData>("FeifeiData");
        pigData.charDataBobi = Builder.Table<BobiData>("BobiData");
        pigData.charDataDaidai = Builder.Table<DaidaiData>("DaidaiData");
        pigData.charDataChaoren = Builder.Table<ChaorenQiangData>("ChaorenQiangData");
        pigData.OrganData = Builder.Table<OrganData>("OrganData");
        var enemyData = Builder.Obj("MyEnemyData").AddComponent<MyEnemyData>();
        enemyData.eData_0 = Builder.Table<enemyData_0_tushu>("enemyData_0_tushu");
        enemyData.eData_1 = Builder.Table<enemyData_1_jieke>("enemyData_1_jieke");
        enemyData.eData_2 = Builder.Table<enemyData_2_huoxiyi>("enemyData_2_huoxiyi");
        enemyData.eData_3 = Builder.Table<enemyData_3_tielongguai>("enemyData_3_tielongguai");
        enemyData.eData_4 = Builder.Table<enemyData_4_mogu>("enemyData_4_mogu");
        enemyData.eData_5 = Builder.Table<enemyData_5_bianfu>("enemyData_5_bianfu");
        enemyData.eData_6 = Builder.Table<enemyData_6_she>("enemyData_6_she");
        Builder.Obj("BossDataAll").AddComponent<BossDataAll>();
        level.objPool = Pool<Obj_poolManager>("Obj_poolManager", "obj_pool");
        level.effPool = Pool<Eff_poolManager>("Eff_poolManager", "eff_pool");

        var start = Builder.Obj("startPoint");
        var map = Builder.Obj("Map").transform;
        level.map = map;
        Solid(map, "ground", (GroundLeft + GroundRight) / 2, -5, GroundRight - GroundLeft, 10);
        Solid(map, "wallLeft", GroundLeft - 0.5f, 10, 1, 20);

        var cam = Builder.Obj("GameCamera", null, 0, 2.5f, -6);
        var camera = cam.AddComponent<BearCameraController>();
        var mainCam = Builder.Obj("Main Camera", cam.transform);
        mainCam.tag = "MainCamera";
        camera.gameCam = mainCam.AddComponent<Camera>();

        var items = Builder.Obj("ItemSceneController").AddComponent<ItemSceneController>();
        level.items = items;
        var t = items.transform;
        items.cameraController = camera;
        items.birthOfPlace = start;
        items.m_cameraLeftPoint = Builder.Obj("cameraLeftPoint", t, GroundLeft, 0);
        items.m_cameraRightPoint = Builder.Obj("cameraRightPoint", t, GroundRight, 0);
        items.Left = Marker(t, "Left", GroundLeft, 0);
        items.Right = Marker(t, "Right", GroundRight, 0);
        items.Up = Marker(t, "Up", 0, 20);
        items.Down = Marker(t, "Down", 0, -2);
        for (int i = 0; i < 4; i++)
        {
            items.backPoint[i] = Builder.Obj("back" + i, t, 5 * i, 0, 10 * (i + 1)).transform;
            items.offse[i] = new Vector2(0.2f * (i + 1), 0.1f * (i + 1));
        }
        items.enemyParent = Builder.Obj("enemys", t).transform;
        items.jiguanParent = Builder.Obj("jiguan", t);
        items.tengwanParent = Builder.Obj("tengwan", t);
        items.DiaohuanParent = Builder.Obj("diaohuan", t);
        items.hauganParent = Builder.Obj("huagan", t);
        items.m_shouJiParent = Builder.Obj("shouji", t).transform;

        Crate(t, -4);
        Net(t, -10, 3.5f);
        BreakableWall(t, -15);
        var far = Builder.Obj("CameraFarZone", t, 30, 2);
        Builder.Box(far, new Vector3(10, 6, 4), true);
        far.AddComponent<CameraFarZone>();

        var portal = Builder.Obj("Portal", t, PortalX, 1);
        Builder.Box(portal, new Vector3(2, 2, 2), true);
        portal.AddComponent<Portal>();
        portal.AddComponent<NearItem>();

        EnemyScene.Add(level);
        LevelObjectsScene.Add(level);

        var manager = Builder.Obj("GameManager").AddComponent<GameManager>();
        manager.mainGameCamera = cam;
        manager.heros = HeroPrefabs.Build();
        level.manager = manager;
        return level;
    }

    static SpawnPool Pool<T>(string name, string poolName) where T : MonoBehaviour
    {
        var go = Builder.Obj(name);
        var pool = go.AddComponent<SpawnPool>();
        pool.poolName = poolName;
        go.AddComponent<T>();
        return pool;
    }

    /// <summary>A solid box on layer "Map", x and y its centre.</summary>
    public static GameObject Solid(Transform parent, string name, float x, float y, float width, float height)
    {
        var go = Builder.Obj(name, parent, x, y);
        go.layer = LayerMask.NameToLayer("Map");
        go.tag = "Map";
        Builder.Box(go, new Vector3(width, height, 4));
        return go;
    }

    static Transform Marker(Transform parent, string name, float x, float y)
    {
        var go = Builder.Obj(name, parent, x, y);
        go.AddComponent<MeshRenderer>();
        return go.transform;
    }

    /// <summary>A crate standing on the ground at x: pushed by any hero, lifted and thrown by 超人强.</summary>
    public static BoxController Crate(Transform parent, float x)
    {
        var go = Builder.Obj("box", parent, x, 0);
        var box = go.AddComponent<BoxController>();
        box.triggerBox = Builder.Box(go, new Vector3(1.8f, 1, 1), true, new Vector3(0, 0.5f, 0));
        box.charController = go.AddComponent<CharacterController>();
        box.charController.center = new Vector3(0, 0.5f, 0);
        box.charController.height = 1;
        box.BoxMesh = Builder.Obj("mesh", go.transform);
        box.SuiLieEffect = Builder.Obj("SuiLie", go.transform);
        box.SuiLieEffect.AddComponent<ParticleSystem>();
        go.AddComponent<NearItem>();
        return box;
    }

    /// <summary>A net overhead at height y that 波比 climbs along, with the climb hints below it.</summary>
    public static ClimbControl Net(Transform parent, float x, float y)
    {
        var go = Builder.Obj("net", parent, x, y);
        Builder.Box(go, new Vector3(6, 1.5f, 2), true);
        var net = go.AddComponent<ClimbControl>();
        var zone = Builder.Obj("climbTips", parent, x, 2);
        Builder.Box(zone, new Vector3(8, 4, 2), true);
        var tips = zone.AddComponent<ClimbTips>();
        tips.grounp = Builder.Obj("tips", zone.transform);
        tips.tips1 = Builder.Obj("tips1", tips.grounp.transform);
        tips.tips2 = Builder.Obj("tips2", tips.grounp.transform);
        tips.tips3 = Builder.Obj("tips3", tips.grounp.transform);
        return net;
    }

    /// <summary>A wall at x that 超人强's attack breaks, opening what lies behind it.</summary>
    public static WallController BreakableWall(Transform parent, float x)
    {
        var group = Builder.Obj("wallGroup", parent, x, 0);
        var go = Builder.Obj("wall", group.transform);
        go.layer = LayerMask.NameToLayer("Map");
        Builder.Box(go, new Vector3(1, 6, 4), false, new Vector3(0, 3, 0));
        go.AddComponent<MeshRenderer>();
        var wall = go.AddComponent<WallController>();
        var debris = Builder.Obj("suikuai", go.transform);
        wall.suikuai = debris.AddComponent<ParticleSystem>();
        return wall;
    }
}
