/*
 * Spawns short-lived effects from the pool registered as "eff_pool": addEff maps each EffType to a
 * prefab name, places the instance and schedules its return to the pool, and remove returns one at
 * once. The pool is looked up in Start, so addEff or remove called before then find sPool unset.
 */
using UnityEngine;
using PathologicalGames_FH;


public class Eff_poolManager : MonoBehaviour
{
    public static Eff_poolManager instance;
    public SpawnPool sPool;
    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        sPool = PoolManager.Pools["eff_pool"];
    }



    public void remove(Transform tf)
    {
        sPool.Despawn(tf);
    }

    public GameObject addEff(Vector3 v3, EffType type, float removeTime = 1.5f)
    {

        Transform spawned = null;
        switch (type)
        {
            case EffType.eff_TieLongGuaiAttack:
                spawned = sPool.Spawn("TX_Enemy_tielongguai@Attack");
                break;
            case EffType.eff_TieLongGuaiDie:
                spawned = sPool.Spawn("TX_Enemy_tielongguai@Die");
                break;
            case EffType.eff_PaoDanBaoZha:
                spawned = sPool.Spawn("TX_paodan@baozha");
                break;
            case EffType.eff_ZhuiZongMiaoZhun:
                spawned = sPool.Spawn("TX_kalunguai@daodangenzong");
                break;
            case EffType.eff_ShiXiangGuiSiWang:
                spawned = sPool.Spawn("TX_shixiangguai@siwang");
                break;

        }
        // A type with no case leaves spawned null and this throws.
        spawned.position = v3;
        spawned.gameObject.SetActive(true);
        // The delayed despawn hands the instance back to the pool after removeTime seconds (1.5 by
        // default), so the returned object is only valid until then.
        sPool.Despawn(spawned, removeTime);
        return spawned.gameObject;
    }
}
