/*
 * Runs a patrol-and-chase enemy: Update looks up the player each frame, applies gravity and
 * horizontal movement through UpdateMove, then calls the update method for the current state. Idle
 * waits on a timer before patrolling. Run either patrols on its own timer, turning at cliff edges,
 * or chases at double speed while the player is in alarmBox. Hit and death states wait for their
 * animation to end. GoUnderAttacK takes a fixed 2 hp per call, and death ends in a blinking
 * countdown that destroys the parent object.
 */
using UnityEngine;
using DG.Tweening;

public class Enemy_13 : MonoBehaviour
{
    public enum StateName
    {
        Idle,
        Run,
        Die,
        Attack,
        UnderAttack
    }
    public Transform centerPosition;
    public Animation playerAnimation;

    private CharacterController enemyCC;
    public float attackRadius = 1.6f;
    public Vector3 alarmBox = new Vector3(20, 4, 2);

    /// <summary>
    /// Awake sets these again to the same values.
    /// </summary>
    private int hpMax = 10;
    private int hp = 10;
    private int atk = 2;

    private Material enemyMat;
    private GameObject enemyModel;
    private Vector3 originPosition;

    private Vector3 velocity = Vector3.zero;
    public float gravity = 65;
    public float speed = 1.5f;
    private int dir;

    bool isDestroy;
    private StateName state;

    /// <summary>
    /// Prefix for every clip name: with the default, state Run plays the clip "En13_Run".
    /// </summary>
    public string enemyname = "En13_";

    public float aSpeed_Idle = 1;
    public float aSpeed_Run = 1;
    public float aSpeed_RunBack = 2;
    public float aSpeed_RunAttack = 1.5f;
    public float aSpeed_Die = 1;
    public float aSpeed_Attack = 1;
    public float aSpeed_UnderAttack = 1;

    protected Bear0Controller m_playerController;

    private float IdleTimer;
    private float PatrolTimer;
    private int flashCount;
    private bool isFlash;
    /// <summary>
    /// True while patrolling, false while chasing; in Run it sets both the speed and which branch
    /// of UpdateRun runs.
    /// </summary>
    private bool isPatrol = true;



    /// <summary>
    /// Clip speeds are set before GoIdle starts the Idle clip. Child 1 must be the renderer object
    /// used for the hit tint and the death blink.
    /// </summary>
    private void Awake()                            //初始化方法
    {
        tag = "Enemy";
        enemyCC = GetComponent<CharacterController>();
        initAnimationSpeed();
        hpMax = 10;
        hp = 10;
        atk = 2;
        enemyMat = transform.GetChild(1).GetComponent<Renderer>().material;
        enemyModel = transform.GetChild(1).gameObject;
        GoIdle();
        isDestroy = false;
        RandomDir();
    }
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attackRadius);
        Gizmos.DrawWireCube(centerPosition.position, alarmBox);
    }
    private void Update()                           //调用周期方法
    {

        // Fetched every frame; without a player the whole update, gravity included, is skipped.
        m_playerController = GameManager.CurPigController;
        if (!m_playerController)
        {
            Debug.LogError("bear0 can not be found!");
            return;
        }
        UpdateMove();
        switch (state)
        {
            case StateName.Idle:
                UpdateIdle();
                break;
            case StateName.Run:
                UpdateRun();
                break;
            case StateName.Attack:
                UpdateAttack();
                break;
            case StateName.UnderAttack:
                UpdateUnderAttack();
                break;
            case StateName.Die:
                UpdateDie();
                break;
            default:
                break;
        }
    }
    void UpdateMove()
    {
        // Gravity builds up each frame but is zeroed whenever the controller was grounded after
        // its last Move.
        velocity.y -= gravity * Time.deltaTime;
        if (enemyCC.isGrounded)
        {
            velocity.y = 0;
        }
        // Only Run moves sideways: patrol at speed, chase at twice that, e.g. 1.5 and 3 units per
        // second with the default speed.
        if (state == StateName.Idle || state == StateName.Attack || state == StateName.UnderAttack || state == StateName.Die)
        {
            velocity.x = 0;
        }
        else
        {
            if (isPatrol)
            {
                velocity.x = dir * speed;
            }
            else
            {
                velocity.x = dir * speed *2;
            }


        }

        enemyCC.Move(velocity * Time.deltaTime);
    }
    bool IsPlayerInBox()
    {
        if (MyTools.collisions(centerPosition.position, alarmBox, m_playerController.transform.position))
        {
            return true;
        }
        return false;
    }
    void GoIdle()
    {
        ResetIdleTimer();
        state = StateName.Idle;
        setAnimation(state);
    }
    void ResetIdleTimer()
    {
        // The int overload of Random.Range excludes its maximum, so the idle wait is 2 or 3 whole
        // seconds.
        IdleTimer = Random.Range(2, 4);
    }
    bool UpdateIdleTimer()
    {
        IdleTimer -= Time.deltaTime;
        if (IdleTimer <= 0)
        {
            return true;
        }
        return false;
    }
    void UpdateIdle()
    {
        // Both checks run; if the timer expires on a frame with the player in the box, GoChase
        // overrides the patrol just started.
        if (UpdateIdleTimer())
        {
            GoPatrol();
        }
        if (IsPlayerInBox())
        {
            GoChase();
        }
    }
    void GoPatrol()
    {
        ResetPatrolTimer();
        // Each patrol picks a new random direction.
        RandomDir();
        isPatrol = true;
        state = StateName.Run;
        setAnimation(state);
    }
    void GoChase()
    {
        isPatrol = false;
        state = StateName.Run;
        setAnimation(state);
        // Re-aimed at the player on each call; equal x gives 0, which stops horizontal movement
        // without turning the model.
        int dir = GetDirToTarget(transform.position, m_playerController.transform.position);
        setDir(dir);
    }
    void ResetPatrolTimer()
    {
        // Likewise 4 or 5 whole seconds.
        PatrolTimer = Random.Range(4, 6);
    }
    bool UpdatePatrolTimer()
    {
        PatrolTimer -= Time.deltaTime;
        if (PatrolTimer <= 0)
        {
            return true;
        }
        return false;
    }
    void UpdateRun()
    {
        if (isPatrol)
        {
            if (UpdatePatrolTimer())
            {
                GoIdle();

            }
            else
            {
                if (IsPlayerInBox())
                {
                    GoChase();
                }
                else
                {
                    // Cliff checks apply only while patrolling; the chase branch does not use
                    // them.
                    if (dir == -1 && IsLeftCliff())
                    {
                        setDir(1);
                    }
                    else if (dir == 1 && IsRightCliff())
                    {
                        setDir(-1);
                    }
                }
            }
        }
        else
        {
            // Within attackRadius the chase keeps its last direction and speed. Otherwise it drops
            // to patrol when the player leaves alarmBox, or re-aims through GoChase every frame.
            if (IsCloseEnoughToAttck())
            {
                return;
            }
            if (!IsPlayerInBox())
            {
                GoPatrol();

            }
            else
            {
                GoChase();
            }
        }

    }

    bool IsCloseEnoughToAttck()
    {
        if (Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attackRadius)
        {
            return true;
        }
        return false;
    }
    void GoAttack()
    {
        state = StateName.Attack;
        setAnimation(state);
    }
    void UpdateAttack()
    {
        if (playerAnimation.isPlaying)
        {
            return;
        }
        else
        {
            GoIdle();
        }
    }
    public void GoUnderAttacK()
    {
        state = StateName.UnderAttack;
        setAnimation(state);
        // Fixed damage of 2, so the default hpMax of 10 dies on the fifth call.
        hp -= 2;
        if (hp <= 0)
        {
            GoDie();
        }
        else
        {
            PlayDamageFlicker();
        }
    }
    /// <summary>
    /// Red for 0.1 s, then white for 0.1 s, on the model's material.
    /// </summary>
    void PlayDamageFlicker()
    {
        Sequence s = DOTween.Sequence();
        s.Append(enemyMat.DOColor(Color.red, 0.1f));
        s.Append(enemyMat.DOColor(Color.white, 0.1f));
        s.Play();
    }

    void UpdateUnderAttack()
    {
        if (playerAnimation.isPlaying)
        {
            return;
        }
        else
        {
            // After the hit animation the enemy always chases, whatever it was doing before.
            GoChase();
        }

    }
    void GoDie()
    {

        state = StateName.Die;
        setAnimation(state);
        DropItem();
    }

    void UpdateDie()
    {
        // Blinking starts only after the death animation stops.
        if (playerAnimation.isPlaying)
        {
            return;
        }


        // Visibility follows isFlash, toggled every 5th frame: at frame 5 it turns true and the
        // model stays shown, at 10 it hides, and so on. After frame 50, delete runs.
        flashCount++;
        if (flashCount % 5 == 0)
        {
            isFlash = !isFlash;
            enemyModel.SetActive(isFlash);
        }
        if (flashCount > 50)
        {
            delete();
        }

    }

    void DropItem()
    {

    }
    void delete()
    {

        // Destroys the parent, so the whole enemy hierarchy goes, not just this component's
        // object.
        Destroy(this.transform.parent.gameObject, 0);
    }

    #region 辅助方法
    public float SampleHeight(Vector3 point)
    {
        Vector3 p = point;
        // The ray starts 1 unit above point and reaches 10 units down using the default layer
        // mask. It returns the hit distance, or 999 if nothing is hit.
        p.y++;
        Ray ray = new Ray();
        ray.origin = p;
        ray.direction = Vector3.down;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10))
        {
            Debug.DrawLine(p, hit.point);
            return hit.distance;
        }
        return 999;

    }
    public bool IsLeftCliff()
    {
        if (dir == -1)
        {
            // Probes 2 units ahead on the facing side; over 2 means a drop of more than 1 unit
            // below the probe point, or no ground within range.
            return SampleHeight(this.transform.position + Vector3.left * 2) > 2;
        }
        return false;
    }
    public bool IsRightCliff()
    {
        if (dir == 1)
        {
            return SampleHeight(this.transform.position + Vector3.right * 2) > 2;
        }

        return false;
    }
    #endregion
    public void SetActive(bool val)
    {
        if (val)
        {

        }
        else
        {

        }
    }
    #region 动作

    void initAnimationSpeed()                       //初始化动作的播放速度，相对版本，1为100%
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }
    void setAnimationSpeed(StateName statename, float speed)    //设置动作名称为name动作的播放速度，相对版本，1为100%
    {
        // The indexer finds the clip by enemyname plus the state, e.g. "En13_Idle", so each such
        // clip must exist in playerAnimation.
        playerAnimation[enemyname + statename + string.Empty].speed = speed;
    }
    #endregion
    #region 状态
    public void setDir(int d)                  //设置方向
    {
        dir = d;
        if (dir == -1)                            //根据方向设置欲朝向的角度
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }
    public void RandomDir()
    {
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }
    void setAnimation(StateName statename)
    {
        if (playerAnimation)
        {
            playerAnimation.CrossFade(enemyname + statename + string.Empty, 0.1f);
        }
    }
    public int GetDirToTarget(Vector3 owner, Vector3 target)
    {
        // Returns -1 when the target is to the left, 1 when it is to the right, and 0 on equal x.
        if (owner.x > target.x)
        {
            return -1;
        }
        else if (owner.x < target.x)
        {
            return 1;
        }
        return 0;
    }

    #endregion

    public void runDone()  //奔跑状态动画播放一次完成
    {

    }
}
