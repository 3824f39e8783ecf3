/*
 * Spawns coin pickups from the pool registered as "obj_pool", which is looked up in Start.
 * addJinBi splits a score into gold, silver and copper coins, spawns them at one point through
 * addObj and initialises each with its value.
 */
using UnityEngine;
using PathologicalGames_FH;


public class Obj_poolManager : MonoBehaviour
{
    public static Obj_poolManager instance;
    public SpawnPool sPool;
    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        sPool = PoolManager.Pools["obj_pool"];
    }

    public enum ObjType
    {
        OBJ_jinBi,
        OBJ_YinBi,
        OBJ_TongBi
    }

    public void remove(Transform tf)
    {
        sPool.Despawn(tf);
    }

    /// <summary>
    /// Unlike the effect pool, spawned coins are not despawned on a timer; they stay out until
    /// remove is called.
    /// </summary>
    public GameObject addObj(Vector3 v3, ObjType type, float removeTime = 1.5f)
    {

        Transform spawned = null;
        switch (type)
        {
            case ObjType.OBJ_jinBi:
                spawned = sPool.Spawn("drop_jinbi");
                break;
            case ObjType.OBJ_YinBi:
                spawned = sPool.Spawn("drop_YinBi");
                break;
            case ObjType.OBJ_TongBi:
                spawned = sPool.Spawn("drop_TongBi");
                break;

        }
        spawned.position = v3;
        spawned.gameObject.SetActive(true);
        return spawned.gameObject;
    }

    public void addJinBi(Vector3 v3, int score)
    {
        int[] coinValues = { 100, 20, 5 };
        int[] coinCounts = new int[3];
        int max = 5;
        int count = 0;
        int rest = score;
        // Greedy split by 100, 20 and 5. Example: 247 gives 2, 2 and 1 coins with 2 left over,
        // which is dropped; scores under 5 spawn nothing.
        for (int i = 0; i < coinValues.Length; i++)
        {
            coinCounts[i] = rest / coinValues[i];
            rest = rest % coinValues[i];
        }


        for (int i = 0; i < coinCounts.Length; i++)
        {
            for (int j = 0; j < coinCounts[i]; j++)
            {
                GameObject gm = null;
                if (i == 0)
                {
                    gm = addObj(v3, ObjType.OBJ_jinBi);
                }
                else if (i == 1)
                {
                    gm = addObj(v3, ObjType.OBJ_YinBi);
                }
                else if (i == 2)
                {
                    gm = addObj(v3, ObjType.OBJ_TongBi);
                }

                GoldAI2 ai = gm.GetComponent<GoldAI2>();
                ai.init(coinValues[i]);
                ai.gameObject.SetActive(true);

                count++;
                // At most five coins are spawned, highest value first, so the cap cuts the
                // smallest coins: a score of 600 spawns five gold coins worth 500.
                if (count >= max)
                {
                    return;
                }
            }
        }
    }
}
