/*
 * Moves the gameplay camera each LateUpdate, picking one mode by priority: acquire the pig as
 * target, freeze while isPigDropInHole is set, boss-war lock-on or the boss-death sequence, the
 * organ-viewing sequence, the end-of-level framing, or plain following. The follow, boss and end
 * modes ease toward a point with Vector3.Lerp scaled by deltaTime, while the organ sequence uses
 * DOTween moves and polls their progress as a state machine. Other scripts switch modes through
 * the public flags and methods and reach the component through the static Instance, which is set
 * only when Initilization runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class BearCameraController : MonoBehaviour {
    /// <summary>
    /// Singleton reference assigned in Initilization, so it is null until this component's Start
    /// has run.
    /// </summary>
    public static BearCameraController Instance;
    public Camera gameCam;
    public GameObject effectPlayer;


    private Transform mTranform;
    private Vector3 lockOnCameraPosition;
    [HideInInspector]
    public float cameraZ = 0;
    [HideInInspector]
    public Transform target = null;
    // 摄像机偏移量
    [Header("x摄像机偏移量高度,y是摄像机偏移量深度")]
    public Vector2 CameraOffset = new Vector2(2.5f, -25f);
    /// <summary>
    /// Neither offset, min nor max is read by the code shown here.
    /// </summary>
    public Vector3 offset;
    public Vector3 min;
    public Vector3 max;
    private Vector3 tempCameraRotation = new Vector3(10.5f, 0f, 0f);
    /// <summary>
    /// Lerp factor per second: at 5 and a 0.02 s frame the camera covers 10% of the remaining
    /// distance, so it approaches the target exponentially and never quite lands on it.
    /// </summary>
    private float smoothing = 5f;
    private float smoothingMax = 5f;
    // 是否查看机关
    internal bool isLookOrgan = false;
    [HideInInspector]
    public bool isOpenOrgan = false;

    private float waitTime = 0;
    [HideInInspector]
    public int lookState = 0;
    private OrganBase organ;
    public static bool isCamLookOrgan = false;
    [HideInInspector]
    public bool isBossWar = false; // 是否处于boss战中
    [HideInInspector]
    public bool isLookStoneBall = false;
    [HideInInspector]
    public bool isTalk = false;
    // 1.镜头移动到机关位置
    // 2.等待几秒
    // 3.执行机关动作
    // 4.镜头移动回玩家位置
    // 5.等待一定时间后让镜头恢复原来状态
    private int lookOrganState = 0;
    private LookOrganControl ctrl;
    [HideInInspector]
    public bool isLookBossDead = false;
    private int lookBossDeadState = 0;
    private float lookBossDeadWaitTime = 0f;
    /// <summary>
    /// A y of -999 marks "no target point yet", so both move-finished checks report false until a
    /// mode writes a real point.
    /// </summary>
    private Vector3 tarPoint = new Vector3(0f, -999f, 0f);
    private float allEnemyDeadTime = 0;
    private bool isAllEnemyDead = false;
    private float huodongTime = 0;
    private float scoresTime = 0;
    [HideInInspector]
    public float lookBossDeadTimeScaleMin = 0.1f;
    [HideInInspector]
    public float lookBossDeadTimeSpeed = 1f;
    [HideInInspector]
    public float lookBossDeadMoveSpeed = 5f;
    [HideInInspector]
    public float lookBossDeadWaitTimeMax = 1f;
    [HideInInspector]
    public float allEnemyDeadTimeMax = 2f;
    [HideInInspector]
    public float bossDeadY = 2.5f;
    [HideInInspector]
    public float bossDeadZ = 4f;

    public float huodongCamSpeed = 3f;
    private float huodongCamSpeedMax = 6f;
    private float huodongChangeSpeed = 0.5f;
    private float huodongTimeMax = 8f;
    private float scoresTimeMax = 0.1f;
    public bool isPigDropInHole = false;
    public bool isEnd = false;
    private float waitTimeMax = 1.2f;
    public bool isMove = false;

    private Vector3 lastPos;
    public Vector3 reff = Vector3.zero;
    private float huapoZ = 9f;
    private float piaoZ = 5f;
    private float jumpZ = 5f;
    private Vector3 lastMoveDir;
    private Vector3 dirTemp;
    public Vector3 camMoveDirSpeed;
    public Vector3 camMoveDir;
    public float offse;

    /// <summary>
    /// 初始化摄像机
    /// </summary>
    public void Initilization()
    {
        Instance = this;
        IniInfo();
        mTranform = transform;
        var start = GameObject.Find("startPoint");
        if (!start)
        {
            Debug.LogError("You didn't add startPoint prefab to scene!");
            return;
        }
        // The next assignment overwrites this one, so the camera starts 2.5 units above and 6
        // units behind startPoint, not at CameraOffset.
        mTranform.position = start.transform.position + new Vector3(0, CameraOffset.x, CameraOffset.y);
        mTranform.position = start.transform.position + new Vector3(0, 2.5f, -6);
    }
    /// <summary>
    /// Restores timescale and the boss and end flags; lookBossDeadState must go back to 0 here,
    /// because a finished boss-death sequence leaves it at 3.
    /// </summary>
    public void IniInfo()
    {
        tarPoint = new Vector3(0f, -999f, 0f);
        Time.timeScale = 1f;
        lookBossDeadState = 0;
        isLookBossDead = false;
        isBossWar = false;
        isEnd = false;
        lookState = 0;
    }
    // 初始化摄像机位置
    public void initPos(Vector3 pos)
    {
        // Puts the camera 25.5 units behind pos at the fixed follow pitch.
        transform.position = pos + Vector3.forward * -25.5f;
        transform.rotation = Quaternion.Euler(tempCameraRotation);
    }
    // 查看机关动作
    private void actLookOrgan()
    {
        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.refreshItem();
        }
        // Advanced once per frame from LateUpdate while isLookOrgan is set; the stages are listed
        // in the comment above lookOrganState, and case 5 is never assigned here.
        switch (lookOrganState)
        {
            // smoothing is 0 during the wait; this stage only counts time and starts both tweens
            // once waitPlayerTimeMax has passed.
            case 0:
                waitTime += Time.deltaTime;
                smoothing = 0f;
                if (waitTime >= ctrl.waitPlayerTimeMax)
                {
                    waitTime = 0f;
                    smoothing = smoothingMax;
                    transform.DORotate(target.rotation.eulerAngles, ctrl.moveToOrganTimeMax);
                    // Only the tween's completion moves the state on, so stage 1 never runs before
                    // the camera has arrived.
                    transform.DOMove(target.position, ctrl.moveToOrganTimeMax).OnComplete(() =>
                    {

                        lookOrganState = 1;
                    });
                }
                break;
            case 1:
                // The organ is activated or deactivated exactly once, when the camera sits on the
                // organ's transform.
                if (Vector3.Distance(transform.position, target.position) <= 0.01f)
                {
                    if (isOpenOrgan)
                    {
                        // table:打开
                        organ.activation();
                    }
                    else
                    {
                        // table:关闭
                        organ.deactivation();
                    }
                    lookOrganState = 2;
                }
                break;
            case 2:
                waitTime += Time.deltaTime;
                if (waitTime >= ctrl.waitOrganTimeMax)
                {
                    waitTime = 0f;
                    smoothing = smoothingMax;
                    lookOrganState = 3;
                    target = GameManager.CurPigController.transform;
                    // The return point uses CameraOffset without cameraZ, so inside a
                    // CameraFarZone the normal follow lerp moves on from here after the sequence
                    // ends.
                    tarPoint = new Vector3(target.transform.position.x, (target.transform.position.y + CameraOffset.x), (target.transform.position.z + CameraOffset.y));
                    transform.DORotate(tempCameraRotation, ctrl.moveBackPlayerTimeMax);
                    transform.DOMove(tarPoint, ctrl.moveBackPlayerTimeMax);
                }
                break;
            // Stage 3 waits for the return tween to bring the camera within 0.1 of the pig's
            // follow point.
            case 3:
                if (Vector3.Distance(transform.position, tarPoint) <= 0.1f)
                {
                    lookOrganState = 4;
                }
                break;
            // After the final wait, the flags are cleared and setPigMoveStop receives false,
            // releasing the pig.
            case 4:
                waitTime += Time.deltaTime;
                if (waitTime >= ctrl.waitPlayerTimeMax)
                {
                    waitTime = 0f;
                    smoothing = smoothingMax;
                    lookOrganState = 0;
                    isLookOrgan = false;
                    isCamLookOrgan = false;
                    GameRunSetting.setPigMoveStop(isLookOrgan);
                }
                break;
            case 5:
                break;
        }
    }
    /// <summary>
    /// Runs each frame during a boss war while isLookBossDead is set: slows time, frames the dead
    /// boss, then brings time and the camera back to the pig.
    /// </summary>
    private void actLookBossDead()
    {
        // This timer starts only when stage 0 reaches the boss; it runs on scaled deltaTime, so
        // the 2 s delay stretches while time is slowed.
        if (isAllEnemyDead)
        {
            allEnemyDeadTime += Time.deltaTime;
            if (allEnemyDeadTime > allEnemyDeadTimeMax)
            {
                allEnemyDeadTime = 0f;
                isAllEnemyDead = false;
                ItemSceneController.Instance.setEnemyAllDie();
            }
        }
        switch (lookBossDeadState)
        {
            case 0:
                // timeScale drops by lookBossDeadTimeSpeed times scaled deltaTime, so the fall
                // slows as it nears the 0.1 floor, which it is clamped to.
                if (Time.timeScale > lookBossDeadTimeScaleMin)
                {
                    Time.timeScale -= lookBossDeadTimeSpeed * Time.deltaTime;
                }
                else
                {
                    Time.timeScale = lookBossDeadTimeScaleMin;
                }
                // Stage 0 ends when the camera is within 0.3 of a point bossDeadY above and
                // bossDeadZ behind the boss.
                Vector3 bossDeadPoint = target.position + new Vector3(0, bossDeadY, -bossDeadZ);
                if (Vector3.Distance(transform.position, bossDeadPoint) <= 0.3f)
                {
                    lookBossDeadState = 1;
                    isAllEnemyDead = true;
                }
                break;
            case 1:
                lookBossDeadWaitTime += Time.deltaTime;
                // The hold is measured in scaled time, so at timeScale 0.1 a 1 s hold lasts about
                // 10 real seconds.
                if (lookBossDeadWaitTime > lookBossDeadWaitTimeMax)
                {
                    lookBossDeadWaitTime = 0f;
                    lookBossDeadState = 2;
                    target = GameManager.CurPigController.transform;
                }
                break;
            case 2:
                // With timeScale back at 1, the state goes to 3 and both boss flags are cleared,
                // so LateUpdate stops calling this method.
                if (Time.timeScale < 1f)
                {
                    Time.timeScale += lookBossDeadTimeSpeed * Time.deltaTime;
                }
                else
                {
                    Time.timeScale = 1f;
                    lookBossDeadState = 3;
                    isLookBossDead = false;
                    isBossWar = false;
                }
                tarPoint = new Vector3(target.transform.position.x, target.transform.position.y + bossDeadY,
                    target.transform.position.z - bossDeadZ);
                transform.position = Vector3.Lerp(transform.position, tarPoint, smoothing * Time.deltaTime);
                return;
        }
        // Stages 0, 1 and 3 reach this lerp; it uses lookBossDeadMoveSpeed, and because deltaTime
        // is scaled, the camera also moves slowly while time is slowed.
        tarPoint = new Vector3(target.transform.position.x, target.transform.position.y + bossDeadY,
                    target.transform.position.z - bossDeadZ);
        transform.position = Vector3.Lerp(transform.position, tarPoint, lookBossDeadMoveSpeed * Time.deltaTime);
    }

    // Use this for initialization
    void Start()
    {
        Initilization();
        // Slower follow for the first 2.8 s, then resetSmoothing restores 5.
        setSmoothing(1.5f);
        Invoke("resetSmoothing", 2.8f);
        StartCoroutine(playSound());
    }

    IEnumerator playSound()
    {
        yield return new WaitForSeconds(1.5f);
        Music.Instance().playSound("sd_lvhv");
    }

    private void Update()
    {
        // Called in both Update and LateUpdate, so after a frame camMoveDirSpeed holds only the
        // movement between this frame's Update and LateUpdate, not the follow lerp below.
        JudgeMoveDirSpeed();
    }
    void LateUpdate(){
        JudgeMoveDirSpeed();
     
        // On the first frame a pig exists, the target is taken and the camera does not move until
        // the next frame.
        if (target == null && GameManager.CurPigController != null)
        {
            target = GameManager.CurPigController.transform;
            return;
        }
        if (isPigDropInHole)
        {
            return;
        }
        // A boss war takes priority over organ viewing; without the death sequence the camera
        // eases to lockOnCameraPosition, which lookWin sets to the world origin.
        if (isBossWar)
        {
            if (isLookBossDead)
            {
                // 执行查看boss死亡动作
                actLookBossDead();
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, lockOnCameraPosition, smoothing * Time.deltaTime);
            }
            return;
        }
        if (isLookOrgan)
        {
            actLookOrgan();
            return;
        }
        // Outside the sequences the target is re-read every frame, so following always tracks the
        // current pig.
        if (GameManager.CurPigController != null)
        {
            target = GameManager.CurPigController.transform;
        }
        if (isEnd)
        {
            // Smoothing is forced to 2 each frame while isEnd is set, so setSmoothing calls have
            // no effect at the end.
            setSmoothing(2f);
            tarPoint = new Vector3(target.transform.position.x + ItemSceneController.Instance.endPos.x,
                    target.transform.position.y + ItemSceneController.Instance.endPos.y,
                    target.transform.position.z + ItemSceneController.Instance.endPos.z);
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(ItemSceneController.Instance.endRotation), 2f * Time.deltaTime);
        }
        else
        {
            // CameraOffset.x raises the camera and CameraOffset.y plus cameraZ pushes it back:
            // with -25 and a far zone's -10, it sits 35 units behind.
            tarPoint = new Vector3(target.transform.position.x,
                    (target.transform.position.y + CameraOffset.x),
                    (target.transform.position.z + CameraOffset.y + cameraZ));
            transform.rotation = Quaternion.Euler(tempCameraRotation);
        }
        transform.position = Vector3.Lerp(transform.position, tarPoint, smoothing * Time.deltaTime);
    }
    internal void Shake()
    {
        // Shakes the gameCam transform for 1 s with vibrato 10 and randomness 90; the shakeCam
        // overloads use the same settings with other durations and strengths.
        gameCam.transform.DOShakePosition(1f, new Vector3(0.1f, 0.2f, 0), 10, 90);
    }

    /// <summary>
    /// 镜头对准机关位置
    /// </summary>
    /// <param name="target">机关坐标</param>
    /// <param name="organ">机关</param>
    public void lookOrganTargetAction(Transform target, OrganBase organ)
    {
        // A null target leaves every state unchanged.
        if (target == null)
        {
            return;
        }
        this.target = target;
        try
        {
            // GetComponent returns null rather than throwing when the component is absent, so a
            // missing LookOrganControl is thrown here for the catch to handle.
            ctrl = target.GetComponent<LookOrganControl>();
            if (ctrl == null)
            {
                throw new System.Exception("no LookOrganControl");
            }
        }
        catch (System.Exception)
        {
            // Without a LookOrganControl the sequence is not started and the camera goes back to
            // following the pig.
            this.target = GameManager.CurPigController.transform;
            Debug.LogError("目标机关没有继承OrganBase!!!");
            return;
        }
        this.organ = organ;
        isCamLookOrgan = true;
        lookOrganState = 0;
        waitTime = 0f;
        // From here on the organ sequence runs from stage 0, and the pig is stopped until stage 4
        // or initLookOrgan releases it.
        smoothing = 2f;
        isLookOrgan = true;
        GameRunSetting.setPigMoveStop(isLookOrgan);
    }
    /// <summary>
    /// Cuts the organ sequence off at any stage and unfreezes the pig; tweens already started keep
    /// running.
    /// </summary>
    public void initLookOrgan()
    {
        waitTime = 0f;
        smoothing = smoothingMax;
        lookOrganState = 0;
        isLookOrgan = false;
        isCamLookOrgan = false;
        GameRunSetting.setPigMoveStop(isLookOrgan);
    }
    /// <summary>
    /// 执行boss战
    /// </summary>
    public void lookBossWar()
    {
        // Keeps whatever lockOnCameraPosition was set before.
        isBossWar = true;
    }
    /// <summary>
    /// 执行boss战
    /// </summary>
    public void lookBossWar(Vector3 lockOnCamera)
    {
        isBossWar = true;
        lockOnCameraPosition = lockOnCamera;
    }
    /// <summary>
    /// 看提示
    /// </summary>
    public void lookWin()
    {
        lockOnCameraPosition = Vector3.zero;
    }
    /// <summary>
    /// 摄像机移动是否完成
    /// </summary>
    /// <returns></returns>
    public bool getMoveFinish()
    {
        // Same test as getIsMoveFinish: within 0.1 of the last tarPoint written by a mode.
        return Vector3.Distance(transform.position, tarPoint) <= 0.1f;
    }

    public void shakeCam()
    {
        gameCam.transform.DOShakePosition(0.5f, new Vector3(0.7f, 0.7f, 0), 10, 90).OnComplete(shakeFinish);
    }
    public void shakeCam(float time)
    {
        gameCam.transform.DOShakePosition(time, new Vector3(0.7f, 0.7f, 0), 10, 90).OnComplete(shakeFinish);
    }
    public void shakeCam(float time, Vector3 power)
    {
        gameCam.transform.DOShakePosition(time, power, 10, 90).OnComplete(shakeFinish);
    }
    void shakeFinish()
    {
    }

    public void setSmoothing(float smooth)
    {
        smoothing = smooth;
    }
    public void resetSmoothing()
    {
        smoothing = smoothingMax;
    }

    public bool getIsMoveFinish()
    {
        return Vector3.Distance(transform.position, tarPoint) <= 0.1f;
    }

    /// <summary>
    /// camMoveDirSpeed holds the raw displacement since the previous call, and camMoveDir holds its
    /// sign per axis on x and y only, so a leftward step of 0.2 gives x = -1; z is never written.
    /// </summary>
    public void JudgeMoveDirSpeed()
    {
        dirTemp = transform.position - lastPos;
        camMoveDirSpeed = transform.position - lastPos;
        lastPos = transform.position;
        lastMoveDir = camMoveDirSpeed;
        if (dirTemp.x < 0)
        {
            camMoveDir.x = -1;
        }
        if (dirTemp.x > 0)
        {
            camMoveDir.x = 1;
        }
        if (dirTemp.x == 0)
        {
            camMoveDir.x = 0;
        }
        if (dirTemp.y < 0)
        {
            camMoveDir.y = -1;
        }
        if (dirTemp.y > 0)
        {
            camMoveDir.y = 1;
        }
        if (dirTemp.y == 0)
        {
            camMoveDir.y = 0;
        }
    }
}
