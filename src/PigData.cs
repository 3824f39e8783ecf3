/*
 * Keeps one data asset per hero plus trap data, reachable through a static instance that Awake
 * assigns.
 */
using UnityEngine;

public class PigData : MonoBehaviour
{

    public ZhuzhuxiaData charDataZhuzhu;
    public FeifeiData charDataFeifei;
    public BobiData charDataBobi;
    public DaidaiData charDataDaidai;
    public ChaorenQiangData charDataChaoren;
    public static PigData instance;
    public OrganData OrganData;
    void Awake()
    {
        instance = this;
    }

    public int GetOrganAtt()
    {
        // The map id indexes dataArray directly, so every playable map needs an entry there.
        int mapid = GameRunSetting.getMapId();
        return instance.OrganData.dataArray[mapid].Att;
    }
}
