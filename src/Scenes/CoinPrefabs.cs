using UnityEngine;
using UnityEngine.UI;
using PathologicalGames_FH;

/// <summary>
/// The coins of a level's obj pool (Obj_poolManager.addJinBi): drop_jinbi, drop_YinBi and
/// drop_TongBi, each a small trigger with GoldAI2 that bounces to the ground, and the coin that
/// flies to the HUD when the hero picks one up. EnemyScene.Add puts them in every level's pool.
/// </summary>
public static class CoinPrefabs
{
    public static void Add(SpawnPool objPool)
    {
        var fly = Engine.Prefab("fly_coin", go =>
        {
            go.AddComponent<Image>();
            go.AddComponent<FlyItem>().images = Builder.Sprites("coin", 4);
        }).GetComponent<FlyItem>();
        objPool.prefabs.Add(Coin("drop_jinbi", FlyItem.CoinType.jinbi, fly));
        objPool.prefabs.Add(Coin("drop_YinBi", FlyItem.CoinType.yinbi, fly));
        objPool.prefabs.Add(Coin("drop_TongBi", FlyItem.CoinType.tongbi, fly));
    }

    static Transform Coin(string name, FlyItem.CoinType type, FlyItem fly)
    {
        return Engine.Prefab(name, go =>
        {
            Builder.Box(go, new Vector3(0.6f, 0.6f, 0.6f), true);
            var coin = go.AddComponent<GoldAI2>();
            coin.type = type;
            coin.fly_coin = fly;
        }).transform;
    }
}
