/*
 * Hands the boss-death camera settings to the camera singleton. setLook is called when the boss
 * enters its Die state; it copies each tuning field across, turns on isLookBossDead and makes the
 * boss transform the camera target.
 */
using UnityEngine;

public class BossDeadControl : MonoBehaviour{
    private BearCameraController cam;
    public float timeScaleMin = 0.1f;
    public float timeSpeed = 2;
    public float moveSpeed = 5;
    public float waitTimeMax = 0.3f;
    public float allEnemyDeadTimeMax = 2f;
    public float bossDeadY = 2.5f;
    public float bossDeadZ = 15f;
    public void Awake()
    {
        cam = BearCameraController.Instance;
    }
    public void setLook()
    {
        cam = BearCameraController.Instance;
        cam.isLookBossDead = true;
        cam.lookBossDeadTimeScaleMin = timeScaleMin;
        cam.lookBossDeadTimeSpeed = timeSpeed;
        cam.lookBossDeadMoveSpeed = moveSpeed;
        cam.lookBossDeadWaitTimeMax = waitTimeMax;
        cam.allEnemyDeadTimeMax = allEnemyDeadTimeMax;
        cam.bossDeadY = bossDeadY;
        cam.bossDeadZ = bossDeadZ;
        cam.target = transform;
    }
}
