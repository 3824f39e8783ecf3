/*
 * Drives a boss enemy through an entrance, a chase-and-strike loop and a blinking death. Each
 * Update runs act, which deals contact damage and ends attack animations, then ticks skill
 * cooldowns and steps a small AI held in bossAI (wait, chase, attack). When the boss closes on the
 * hero, setDoSkill draws a skill from weighted tables and starts one of the set_* coroutines. Each
 * coroutine sets state and animation, waits for the state to change, and ends with
 * setActionFinish, which returns the AI to wait. The public doEvent_* methods spawn the bullets
 * and the fireball and deal the ground-slam damage, while the damage overrides lower hp, refresh
 * the boss health bar and switch to the death state at zero.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Boss_0_KaLunGuai : MyEnemy
{
    //enum
    public enum StateName
    {
        /// <summary>
        /// Each member name doubles as an animation clip name: setAnimation and setAnimationSpeed
        /// look clips up by statename + string.Empty, so renaming a member means renaming its clip
        /// too.
        /// </summary>
        kalunguai_Die = 0,           //死亡
        kalunguai_Idle = 1,          //空闲
        kalunguai_Run = 2,          //靠近主角
        kalunguai_Fly = 3,          //飞

        kalunguai_Attack0 = 4,          //技能0
        kalunguai_Attack1 = 5,          //技能1
        kalunguai_Attack2 = 6,          //技能2
        kalunguai_Attack3 = 7,          //技能3
        kalunguai_Attack4_start = 8,          //技能4
        kalunguai_Attack4_run = 9,          //技能4
        kalunguai_Attack4_end = 10,          //技能4
        kalunguai_Attack5 = 11,          //技能5

        kalunguai_FlyUnderAttack = 12,          //空中被攻击
        kalunguai_UnderAttack = 13,          //被攻击
    }
    //Ai状态
    const int BossAI_wait = 0;
    const int BossAI_Attack = 1;
    const int BossAI_chase = 2;
    const int BossAI_Join = 3;
    const int BossAI_JumpFly = 4;
    //boss逃跑
    const int BossAI_FlyEscape = 5;
    const int BossAI_FlyWait = 6;
    const int BossAI_AttackFly = 7;

    //compnent
    public Transform centerPosition;            //中心点
    public Transform firePosition;              //火焰位置
    public EnemyAttBox enemyAttBox;             //技能攻击区域

    //pubilc var
    public StateName state = StateName.kalunguai_Fly;
    /// <summary>
    /// Starts at BossAI_Join, so Update skips the AI switch until set_JoinGame ends with
    /// setActionFinish, which sets BossAI_wait.
    /// </summary>
    private int bossAI = BossAI_Join;
    public Transform oPoint;
    /// <summary>
    /// Radius of the 3D sphere around centerPosition inside which attLogic calls attPlayerb every
    /// frame, as long as the hero is on the side the boss faces.
    /// </summary>
    public float attBody = 1.6f;                        //近战body范围 
    /// <summary>
    /// Compared with the horizontal gap only, unlike attBody, so a hero directly above or below
    /// still counts as in melee range.
    /// </summary>
    public float attRadius = 1.6f;                       //近战攻击范围 
    /// <summary>
    /// Horizontal gap under which chase may start a far skill, once timeChase has run out.
    /// </summary>
    public float attRadius_missile = 5.0f;               //远程导弹攻击范围 
    /// <summary>
    /// Used only by OnDrawGizmos, as the size of the white wire cube.
    /// </summary>
    public Vector3 attBox = Vector3.zero;                     //Box 远程技能攻击判定区域
    public float speed = 1.0f;                          //速度
    public float speedPursuit = 2.0f;                          //速度
    public float speedEscape = 5.0f;                          //速度
    public float speedBack = 1.5f;                         //回归速度

    //idle状态
    public float idleTimeMin = 4f;                      //空闲装状态 时间
    public float idleTimeMax = 6f; 
    private float idleTime = 0f;

    //run状态
    public float runTimeMin = 2f;                       //跑步状态时间
    public float runTimeMax = 4f;
    private float runTime = 0f;
    private float timeChase = 0f;
    /// <summary>
    /// Value given to timeChase when randomIndex finds no skill, which holds off far skills for
    /// that long while the boss keeps chasing.
    /// </summary>
    private float timeChaseMax = 2f;


    //攻击间隔
    public float readtAttTimeMax = 0.5f;                //攻击倒计时
    private float readyAttTime = 0.5f;

    private bool isGoAttack;
    private bool isReadyAttack;
    private bool isBackOP;
    /// <summary>
    /// Countdown for BossAI_wait: it starts at 1 and is refilled from collisionsTimeMax on each
    /// expiry and on every frame in BossAI_Attack; InitFunc loads collisionsTimeMax from
    /// boss0_attackWait.
    /// </summary>
    private float collisionsTime = 1f;
    private float collisionsTimeMax = 1.0f;        //carry状态计时器

    //动画速度
    public float aSpeed_Idle = 1.0f;
    public float aSpeed_Run = 1.0f;
    public float aSpeed_RunBack = 2.0f;
    public float aSpeed_RunAttack = 1.5f;
    public float aSpeed_Die = 1.0f;
    public float aSpeed_Attack = 1.0f;
    public float aSpeed_UnderAttack = 1.0f;

    //动画对象
    public Animation playerAnimation;

    //attack效果
    public GameObject eff_Attack_0;                 //挥拳特效
    public GameObject eff_Attack_1;                 //导弹特效
    public GameObject eff_Attack_2;                 //砸地特效
    public GameObject eff_Attack_3;                 //召唤气泡火焰特效
    public GameObject eff_Attack_4_run;             //飞腿-boss---fly
    public GameObject eff_Attack_4_end;             //飞腿--float

    //boss死亡类型
    public MyActor.enemyType CurEnemyType;
    private GameObject m_mesh;
    /// <summary>
    /// isDead, isFlash and flashCount drive the blink-then-remove countdown at the end of Update;
    /// delete resets all three.
    /// </summary>
    private bool isDead = false;
    private bool isFlash = false;
    private int flashCount = 0; 
    /// <summary>
    /// Facing of the hero, refreshed on each UnderAttack call and compared with its side of the
    /// boss.
    /// </summary>
    private int bearDir = 1;
    private Vector3 v3_parent;
    private bool isEscape = false;
    private int timeCount = 0;
    private bool isDestroy = false;
    private bool isAttack = false;
    private Ray ray;
    /// <summary>
    /// Layer mask used by SampleHeight, so ledge checks and fireball aiming see only colliders on
    /// the Map layer.
    /// </summary>
    private int groundLaskLayer;
    /// <summary>
    /// Melee cooldown: setActionFinish sets it to time_JinZhanMax after every skill, and chase
    /// starts a near skill only once it has ticked down to zero or below.
    /// </summary>
    private float time_JinZhan = 0f;
    private float time_JinZhanMax = 0.5f;
    private int atk_tieQuan = 3;    //铁拳伤害
    private Vector2 tempHP = Vector2.zero;
    /// <summary>
    /// Bullet cooldown: set to time_daodanMax after set_1_DaoDan and set_6_TaoLi_Daodan, and chase
    /// starts a far skill only when it is zero or below.
    /// </summary>
    private float time_daodan = 0f;
    private float time_daodanMax = 5f;
    private int atk_daodan = 1;                 //导弹伤害
    public Bullet_ZhuiZongDaoDan bullet;        //导弹对象
    public float bullet_Speed = 5;              //导弹速度
    public float bullet_lifeTime = 3;           //导弹存活时间
    private int atk_ZaDi = 4;                   //砸地伤害
    private int atk_huoqiu = 3;                 //召唤火球伤害
    public Bullet_ZhaoHuanHuoQiu obj_huoqiu;    //火球对象
    private float speed_huoqiu = 8;             //火球速度
    public GameObject att_feitui;               //飞腿攻击对象
    private float feiTui_moveY = 3;             //进入飞腿状态，垂直方向的飞行速度
    private float feiTui_moveX = 10;            //飞腿--float--攻击时候的速度
    private int stateEscape = -1;               //逃跑状态0：逃跑中---1：逃跑完毕---2：逃跑等待
    private float time_flyWait = 4f;
    private float time_flyWaitMax = 4f;         //逃跑等待之后---回归地面的时间
    private float taoli_x = 8f;                 //逃离时候距离摄像机x轴上的距离
    /// <summary>
    /// Each row is {weight, skill index}, and randomIndex adds weights row by row against a roll of
    /// 0 to 99. The near tables sum to 100, but skill_far_Ground sums to 40 and skill_far_NoGround
    /// to 85, so rolls of 40 or 85 and above return -1 and setDoSkill falls back to chasing.
    /// </summary>
    private int[][] skill_near_ground = new int[][] {      new int[] { 35, 0 }, new int[] { 25, 5 }, new int[] { 20, 6 }, new int[] { 20, 4 } };
    private int[][] skill_near_NoGround = new int[][] {new int[] { 60, 2 }, new int[] { 20, 1 }, new int[] { 20, 4 } };
    private int[][] skill_far_Ground = new int[][] { new int[] { 25, 3 }, new int[] { 15, 4 } };
    private int[][] skill_far_NoGround = new int[][] { new int[] { 35, 3 }, new int[] { 25, 1 }, new int[] { 25, 4 } };
    /// <summary>
    /// set_JoinGame places the boss 20 units left of the camera and flies it right at joinSpeedX
    /// for joinTime seconds before letting it fall.
    /// </summary>
    private float joinSpeedX = 5f;
    private float joinTime = 3f;
    private float joinTime_jumpFly = 2f;
    //行为函数
    private void Awake()
    {

    }

    /// <summary>
    /// Prepares the controller, random timers, ground mask and per-level stats; Start calls it
    /// before registering the boss. Map id 5 reads index 0 of the BossDataAll arrays and every
    /// other map reads index 1, and the single attack value overwrites all four skill damage
    /// fields.
    /// </summary>
    public override void InitFunc()
    {
        tag = "Enemy";          //所有的怪物都需要添加Enemy标签
        controller = GetComponent<CharacterController>();
        controller.enabled = true;
        resetIdleTime();
        resetRunTime();
        groundLaskLayer = LayerMask.GetMask("Map");        //dt--设置地面检测--layer层为Map

        int modelIndex = 0;

        if (GameRunSetting.getMapId() == 5)
        {
            modelIndex = 0;
        }
        else
        {
            modelIndex = 1;     //第2关
        }


        //基本属性
        hp = BossDataAll.instance.boss0_hp[modelIndex];
        hpMax = hp;
        att = BossDataAll.instance.boss0_attackHit[modelIndex];
        atk_daodan = att;
        atk_huoqiu = att;
        atk_ZaDi = att;
        atk_tieQuan = att;
        bodyAtt = BossDataAll.instance.boss0_bodyHit[modelIndex];
        collisionsTimeMax = BossDataAll.instance.boss0_attackWait[modelIndex];
        resetAttTime(); 
        // Child 1 must carry a Renderer: its material takes the red hit tint, and its GameObject
        // is toggled by the death blink.
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        // Assigned directly rather than through setState, so no cross-fade or run-time reset
        // happens here.
        state = StateName.kalunguai_Idle;
        isDestroy = false;
    }

    //dt-----------------攻击点可视化-小球显示boss的攻击范围-近战
    public void OnDrawGizmos()
    {
        // Draws the three ranges as spheres around centerPosition and attBox as a cube; the
        // isDownRight and isDownLeft calls cast the ledge rays, so their Debug.DrawLine hits also
        // show in the Scene view.
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(centerPosition.position, attBody);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.color = Color.blue;  
        Gizmos.DrawWireSphere(centerPosition.position, attRadius_missile);


        Gizmos.color = Color.white;
        Gizmos.DrawWireCube(centerPosition.position, attBox);
        isDownRight();
        isDownLeft();
    }
    private void resetIdleTime()
    {
        // Unity's float Random.Range includes both ends, so with defaults idleTime lands between 4
        // and 6 seconds.
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }
    private void resetRunTime()
    {
        runTime = Random.Range(runTimeMin, runTimeMax);
    }
    private void resetAttTime()
    {
        readyAttTime = readtAttTimeMax;
    }
    //随机朝向
    public void randomDir()
    {
        // The int overload excludes its upper bound, so the roll is 0 or 1 and each facing comes
        // up half the time.
        setDir((Random.Range(0, 2) == 0) ? (-1) : (1));
    }
    /// <summary>
    /// InitFunc runs before the boss joins GameManager's enemy list. A missing hero is only logged,
    /// yet attLogic and the AI read m_playerController every frame, so it has to be set.
    /// </summary>
    private void Start()
    {
        InitFunc();
        m_playerController = GameManager.CurPigController;
        if (!m_playerController)
        {
            Debug.LogError("bear0 can not be found!");
        }
        GameManager.Instance.myEnemyList.Add(this);
    }
    private void Update()
    {
        // While paused nothing below runs, including the cooldowns and the death countdown.
        if (LevelControl._Instance.isPause)
        {
            return;
        }
 
        act();      //Update下的gravity 重力函数执行
        move();
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y + 1.5f);
        //消除技能冷却时间
        if (time_daodan > 0f)
        {
            // Skill cooldowns tick with FrameworkInit.dTime, while the wait and chase timers below
            // use Time.deltaTime.
            time_daodan -= FrameworkInit.dTime;
        }
        if (time_JinZhan> 0f)
        {
            time_JinZhan -= FrameworkInit.dTime;
        }
        //入场，跳跃飞行状态不执行任何函数
        if (bossAI == BossAI_Join || bossAI == BossAI_JumpFly)
        {
         
            // This return also skips the death blink at the end, so that countdown advances only
            // while bossAI is outside Join and JumpFly.
            return;
        }
        switch (bossAI)
        {
            // Stands still until collisionsTime runs out, then turns to the hero. If buffTime is
            // still positive, chase does not start, and the refilled timer runs another round.
            case BossAI_wait:
                velocity.x = 0f;
                collisionsTime -= Time.deltaTime;
                if (collisionsTime < 0)
                {
                    collisionsTime = collisionsTimeMax;
                    isGoAttack = true;
                    if (centerPosition.position.x < m_playerController.transform.position.x)      //BOSS在主角的左侧
                    {
                        setDir(1);
                    }
                    else
                    {
                        setDir(-1);
                    }
                    if (buffTime <= 0)
                    {
                        // The Run clip doubles as the chase animation, sped up to
                        // aSpeed_RunAttack.
                        setAnimationSpeed(StateName.kalunguai_Run, aSpeed_RunAttack);
                        setState(StateName.kalunguai_Run);
                        bossAI = BossAI_chase;
                    }
                }
                break;

            case BossAI_chase:
                timeChase -= Time.deltaTime;
                if (centerPosition.position.x < m_playerController.transform.position.x)      //BOSS在主角的左侧
                {
                    setDir(1);
                }
                else
                {
                    setDir(-1);
                }
                // Speed is rebuilt each frame from the current facing, so the boss reverses as
                // soon as it passes the hero's x.
                velocity.x = speedPursuit;
                velocity.x *= dir;
                
               float dis = Mathf.Abs(centerPosition.position.x - m_playerController.transform.position.x);
                // Example with defaults: a gap of 1.2 is inside attRadius 1.6. If the melee
                // cooldown is spent a near skill starts; otherwise the boss idles in BossAI_wait
                // until collisionsTime expires and the chase resumes.
                if (dis < attRadius)
                {
                    if (time_JinZhan <= 0f)
                    {
                        bossAI = BossAI_Attack;
                        setDoSkill(true);
                    }
                    else
                    {
                        bossAI = BossAI_wait;           //-----------------------近战CD时间
                        setState(StateName.kalunguai_Idle);
                    }
 
                }
                else
                {
                    // A far skill needs timeChase spent (it starts at 0, so the first chase
                    // qualifies), a gap under attRadius_missile and a spent bullet cooldown;
                    // failing any of these, the boss keeps chasing.
                    if (timeChase <= 0f)
                    {
                        if (dis < attRadius_missile)
                        {
                            if (time_daodan <= 0f)
                            {
                                bossAI = BossAI_Attack;
                                setDoSkill(false);
                            }
                        }
                    }
                }
                break;
            case BossAI_Attack:
                // Holding collisionsTime full while a skill runs makes the next wait phase last
                // the whole collisionsTimeMax.
                collisionsTime = collisionsTimeMax;
                break;
        }

        // 死亡倒计时
        if (isDead)
        {
            // flashCount rises once per frame: the mesh toggles on every 7th frame and after frame
            // 200 delete removes the boss, which gives 28 toggles.
            flashCount++;
            if (flashCount % 7 == 0)
            {
                isFlash = !isFlash;
            }
            if (isFlash)
            {
                m_mesh.SetActive(false);
            }
            else
            {
                m_mesh.SetActive(true);
            }
            if (flashCount > 200)
            {
                delete();
            }
        }
    }
    /// <summary>
    /// Per-frame state work: contact damage first, then timers for the current state. In the
    /// one-shot attack states, the end of the clip ends the skill: attDone switches to Idle, and
    /// that change releases the set_* coroutine waiting on the state.
    /// </summary>
    private void act()
    {
        attLogic();
        switch (state)
        {
            case StateName.kalunguai_Idle:
                // Idle does not move the boss; each time idleTime expires it only turns away from
                // a ledge ahead.
                idleTime -= Time.deltaTime;
                if (idleTime <= 0)
                {
                    if (isDownLeft())
                    {
                        setDir(1);
                    }
                    else if (isDownRight())
                    {
                        setDir(-1);
                    }
                    resetIdleTime();
                }
                break;
            case StateName.kalunguai_Run:
                break;
            case StateName.kalunguai_Fly:
                break;
            case StateName.kalunguai_Die:
                // Runs every frame in Die, and List.Remove on an absent entry just returns false.
                // isDestroy makes isDead start only once.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                if (hp <= 0 && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                }
                break;

            case StateName.kalunguai_Attack0:
                if (!playerAnimation.isPlaying)
                {
                    attDone(); 
                }
                else
                {
                    if (m_playerController == null)
                    {
                        return;
                    }
                }
                break;
            case StateName.kalunguai_Attack1:
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                }
                else
                {
                    if (m_playerController == null)
                    {
                        return;
                    }
                }
                break;
            case StateName.kalunguai_Attack2:
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                }
                else
                {
                    if (m_playerController == null)
                    {
                        return;
                    }
                }

                break;
            case StateName.kalunguai_Attack3:
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                }
                else
                {
                    if (m_playerController == null)
                    {
                        return;
                    }
                }
                break;
            case StateName.kalunguai_Attack4_start:
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                }
                else
                {
                    if (m_playerController == null)
                    {
                        return;
                    }
                }
                
                break;
            // These two states have no exit in act; set_4_FeiTui leaves them on its own timing.
            case StateName.kalunguai_Attack4_run:

                break;
            case StateName.kalunguai_Attack4_end:
                break;
            case StateName.kalunguai_Attack5:
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                }
                else
                {
                    if (m_playerController == null)
                    {
                        return;
                    }
                }
                break;
            case StateName.kalunguai_UnderAttack:
                // Knockback: moves against the facing at enmeyUnAttSpeed until the clip stops,
                // then goes back to Run.
                velocity.x = enmeyUnAttSpeed;
                velocity.x *= -dir;
                if (!playerAnimation.isPlaying)
                {
                    isGoAttack = true;
                    setState(StateName.kalunguai_Run);
                }
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Picks from the near or far table, chosen again by whether the hero is grounded, and starts
    /// the matching coroutine. Example: near with the hero airborne and a roll of 70 passes the
    /// first weight of 60 and falls under the running total of 80, giving skill 1, set_1_DaoDan.
    /// </summary>
    private void setDoSkill(bool isNear )
    {
        int skillIndex = 0;
        bossAI = BossAI_Attack;
        if (isNear)
        {
            if (m_playerController.isControllerOnGround())
            {
                skillIndex = randomIndex(skill_near_ground);
            }
            else
            {
                skillIndex = randomIndex(skill_near_NoGround);
            }

        }
        else
        {
            if (m_playerController.isControllerOnGround())
            {
                skillIndex = randomIndex(skill_far_Ground);
            }
            else
            {
                skillIndex = randomIndex(skill_far_NoGround);
            }
        }

        //判断召唤的怪物是不是有了----------------------------
        if (skillIndex == 3)
        {
            if (GameRunSetting.getNum_enemySummon() > 0)
            {
                skillIndex = 4;
            }
        }
        Debug.Log("  doSkill  22222----->" + skillIndex);
        switch (skillIndex)
        {
            case 0:
                StartCoroutine(set_0_TieQuan());
                break;
            case 1:
                StartCoroutine(set_1_DaoDan());
                break; 
            case 2:
                StartCoroutine(set_2_ZaDi());
                break;

            case 3:
                StartCoroutine(set_3_ZhaoHuan());
                break;
            case 4:
                StartCoroutine(set_4_FeiTui());
                break;
            case 5:
                StartCoroutine(set_5_TaoLi());
                break;
            case 6:
                StartCoroutine(set_6_TaoLi_Daodan());
                break;
            // Reached when randomIndex returns -1: no skill runs, and timeChase is refilled, so
            // far skills wait timeChaseMax seconds while the chase resumes.
            default:
                bossAI = BossAI_chase;
                timeChase = timeChaseMax;
                break;
        }
    }
    /// <summary>
    /// Returns the skill index of the first row whose running weight total exceeds a roll in 0 to
    /// 99, or -1 if the weights run out first. Example: on skill_near_ground a roll of 50 fails the
    /// total of 35, passes 60 and returns 5.
    /// </summary>
    private int randomIndex(int[][] array)
    {
        int index = -1;
        int ran = Random.Range(0, 100);
        int tempTotal = 0;
        for (int i = 0; i < array.Length; i++)
        {
            tempTotal += array[i][0];
            if (ran < tempTotal)
            {
                return array[i][1];
            }
        }
        return index;
    }

    private void DestroyByClone()
    {
    }
    /// <summary>
    /// Contact damage applies only while alive, inside attBody, and with the hero on the side the
    /// boss faces; it repeats every frame those hold.
    /// </summary>
    private void attLogic()
    {
        if (hp > 0)     //加载存活，就攻击
        {
            if (Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attBody)      //网上面的判断语句就是计算距离的方法
            {
                if (dir ==1)
                {
                    if (centerPosition.position.x < m_playerController.transform.position.x)
                    {
                        attPlayerb();
                    }
                }
                else if (dir == -1)
                {
                    if (centerPosition.position.x > m_playerController.transform.position.x)
                    {
                        attPlayerb();
                    }
                } 
            }
        }
    }
    /// <summary>
    /// Every transition cross-fades the matching clip and clears isAttack. Once in Die, later calls
    /// return at the top, so neither Reset nor the coroutines can bring the boss back.
    /// </summary>
    private void setState(StateName statename)
    {
        if (state == StateName.kalunguai_Die)        //死亡之后不能切换状态
        {
            return;
        }
        state = statename;

        setAnimation(statename);
        isAttack = false;
        switch (statename)
        {
            case StateName.kalunguai_Idle:    //

                velocity.x = 0f;
                resetRunTime();
                break;
            case StateName.kalunguai_Run:
                break;
            // Die also collapses the CharacterController to zero size with its center moved 10
            // units along z; the controller stays enabled only when isDieFly is set.
            case StateName.kalunguai_Die:
                Die();
                if (!isDieFly)
                {
                    controller.enabled = false;
                }
                controller.height = 0f;
                controller.radius = 0f;
                controller.center = Vector3.forward * 10;
                velocity.x = 0f;
                break;
            case StateName.kalunguai_Attack0:
                velocity.x = 0f;
                break;
            case StateName.kalunguai_UnderAttack:
                break;

            default:

                break;
        }

    }
    private void setAnimation(StateName statename)
    {
        if (playerAnimation)
        {
            // statename + string.Empty yields the member name, such as kalunguai_Idle, which must
            // match a clip on playerAnimation; the clip blends in over 0.1 seconds.
            playerAnimation.CrossFade(statename + string.Empty, 0.1f);       //取消动画的继承动作
        }

    }
    private void setAnimationSpeed(StateName statename, float speed)
    {
        // The speed is set on the named clip's AnimationState, so it stays in effect for later
        // plays of that clip.
        playerAnimation[statename + string.Empty].speed = speed;
    }
    //设置熊的面向
    public override void setDir(int d)
    {
        // Facing is kept as a yaw: -1 turns the model to -90 degrees and 1 to 90; any other value
        // changes dir without rotating.
        dir = d;
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        }
    }

    /// <summary>
    /// Drops to Idle if a ledge lies ahead or runTime has run out. setState to Idle already redraws
    /// runTime, and the explicit reset repeats it.
    /// </summary>
    public void runDone()
    {
        if (isDownLeft())
        {
            setState(StateName.kalunguai_Idle);
        }

        else if (isDownRight())
        {
          setState(StateName.kalunguai_Idle);
        }
        if (runTime <= 0)  //到达空闲状态 时间      
        {
            setState(StateName.kalunguai_Idle);
            resetRunTime();
        }
    }
    //技能攻击开始
    public void attStart()
    {
        isAttack = true;
    }
    //技能攻击结束
    public void attEnd()
    {
        isAttack = false;
    }
    //技能攻击动作完成
    public void attDone()
    {
        // Ends an attack: clears the three flags and returns to Idle, which also ends the while
        // loop of the running set_* coroutine.
        isAttack = false;
        isGoAttack = false;
        isReadyAttack = false;
        setState(StateName.kalunguai_Idle);
    }
     

    //受到主角攻击
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        // Hero hits are ignored once the boss is dead or when there is no hero. Directional hits
        // must also pass the facing check below.
        if (hp <= 0)
        {          
            return;
        }
        if (m_playerController == null)
        {
            return;
        }

        // A directional hit lands only when the hero faces the boss: the hero's side of the boss
        // and its facing must be opposite.
        int bearSide = m_playerController.IsAtLeftOf(centerPosition.position);
        bearDir = m_playerController.getDir();

        // Only isDir hits are filtered; a bearSide other than -1 or 1 lets the hit through.
        if (isDir)
        {
            if (bearSide == -1)
            {
                
                if (bearDir == 1)
                {
                    
                }
                else
                {
                    return;
                }
            }
            else if (bearSide == 1)
            {
                if (bearDir == -1)
                {
                  
                }
                else
                {
                    return;
                }
            }

        }
        // Example: hp 100, hpMax 200 and a hit of 30 leave 70. A hit of 120 clamps hp to 0, enters
        // Die and counts the kill once, since any later call returns at the hp check.
        hp -= bearAtk;
        float temp = hp / hpMax;
  
        if (hp <= 0)       //如果被击死
        {
            hp = 0;
            setState(StateName.kalunguai_Die);
            countBossKill();
        }
        else
        {
            // During Attack0 the red tint is skipped; in every other live state the boss flashes
            // red, then white.
            if (state == StateName.kalunguai_Attack0)
            {

            }
            else
            {
                unAttChangedColor();
            }
        }
        // The health bar gets the clamped hp, so it never shows a negative value.
        gameUiScript.Instance.setBossHp(hp, (int)hpMax);
        showAttNum(bearAtk);
    }



    //受到技能攻击
    public override void UnderAttackBySkill()
    {
        // Damage is a share of hpMax set by CurEnemyType: Ordinary loses all of it, Elite half and
        // Boss a quarter; other types lose none. Example: hpMax 400 as Boss loses 100 per call, so
        // four calls kill.
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(name +" is underattack by skill");
        // Each skill hit gives the boss a small upward velocity of 3.
        velocity.y = 3f;

        int bearAtk = 0;
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                bearAtk =(int) hpMax;
                break;
            case MyActor.enemyType.Elite:
                bearAtk = (int) (hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:
                bearAtk = (int)(hpMax * 0.25f);
                break;
            default:
                break;
        }
        hp -= bearAtk;
        showAttNum(bearAtk);
        float temp = hp / hpMax;
        if (hp <= 0)       //如果被击死
        {
            hp = 0;
            setState(StateName.kalunguai_Die);
            countBossKill();
        }
        gameUiScript.Instance.setBossHp(hp, (int)hpMax);
    }
    public override void UnderAttackBySkill(int damage)
    {
        // Fixed-damage variant with no tint and no upward velocity.
        if (hp <= 0)
        {
            return;
        }
 
        hp -= damage;
        showAttNum(damage);
        float temp = hp / hpMax;
        if (hp <= 0)       //如果被击死
        {
            hp = 0;
            setState(StateName.kalunguai_Die);
            countBossKill();
        }
        gameUiScript.Instance.setBossHp(hp, (int)hpMax);
    }

    //被攻击效果
    void unAttChangedColor()
    {
        // Tints the material from InitFunc red over 0.1 seconds, then back to white over another
        // 0.1.
        Sequence s = DOTween.Sequence();
        s.Append(m_material.DOColor(Color.red, 0.1f));
        s.Append(m_material.DOColor(Color.white, 0.1f));
        s.Play();  
    }
    //宠物技能攻击
    public override void UnderAtcByPetSkill()
    {
        if (hp <= 0)         //添加unitycharactercontroller 的比对方式 
        {
            return;
        }
        base.UnderAtcByPetSkill();

    }
    //boss死亡
    private void Die()
    {
        transform.GetComponent<BossDeadControl>().setLook();
        DropItem();
    }
    private void DropItem()
    {
        BossMoney.instance.play();
        Boss_0_kaLunGuai_Box.instance.openShiMen();
    }
    /// <summary>
    /// Casts a 10-unit ray straight down from one unit above point against the Map layer. It
    /// returns the hit distance, or 999 if nothing is hit; for example, ground 0.5 below point
    /// gives 1.5.
    /// </summary>
    public float SampleHeight(Vector3 point)
    {
        Vector3 raisedPoint = point;
        raisedPoint.y += 1f;
        ray.origin = raisedPoint;
        ray.direction = Vector3.down;
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 10f, groundLaskLayer))
        {
            Debug.DrawLine(raisedPoint, hitInfo.point);
            return hitInfo.distance;
        }
        return 999;
    }
    private bool isDownLeft()
    {
        if (dir == -1)
        {
            // True when the ground 2 units to the left is more than 1 unit below the boss or
            // missing (a distance over 2 from the raised origin); checked only while facing left.
            return SampleHeight(transform.position + Vector3.left * 2f) > 2f;
        }
        return false;
    }
    private bool isDownRight()
    {
        if (dir == 1)
        {
            return SampleHeight(transform.position + Vector3.right * 2f) > 2f;
        }
        return false;
    }
    public void OnDestroy()
    {
        // Clones skip Reset when destroyed.
        if (!isClone)
        {
            Reset();    //主角重置
        }
    }
    public void Reset()
    {
        // If the boss is already dead, this setState is ignored, but the references are still
        // cleared, so nothing may use them afterwards.
        setState(StateName.kalunguai_Idle);
        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        }
        isDestroy = false;
        m_playerController = null;
        controller = null;
        oPoint = null;
        playerAnimation = null;
    }

    internal void SkillAttack()
    {
        // A positive buffTime keeps the wait phase from starting a chase.
        buffTime = 1f;
    }

    private void delete()
    {
        // Clearing the blink state stops Update's countdown. For non-clones, the parent object is
        // destroyed at once, taking the boss with it.
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (!isClone)
        {
            Debug.Log("删除普通怪");
            GameObject.Destroy(transform.parent.gameObject, 0);
        }
    }

    /// <summary>
    /// Same flow as UnderAttack, without the hero check or the facing check.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }
 
        hp -= att;
        float temp = hp / hpMax;
 
        if (hp <= 0)       //如果被击死
        {
            hp = 0;
            setState(StateName.kalunguai_Die);
            countBossKill();
        }
        else
        {
            if (state == StateName.kalunguai_Attack0)
            {

            }
            else
            {
                unAttChangedColor();
            }
        }
        gameUiScript.Instance.setBossHp(hp, (int)hpMax);
        showAttNum(att);
    }

    private void setActionFinish()
    {
        // Every skill ends here: the AI goes back to wait, and melee is locked for
        // time_JinZhanMax, 0.5 seconds by default.
        bossAI = BossAI_wait;
        time_JinZhan = time_JinZhanMax;//近战攻击cd
    }

    //-------------------------=========Join-----------boss入场
    public IEnumerator set_JoinGame()
    {
        // Entrance: gravity is off while the boss flies in, then back on until it lands. The AI
        // stays in Join through the landing and about 3.5 seconds of UI waits, until
        // setActionFinish releases it.
        bossAI = BossAI_Join;
        yield return null;

        Music.Instance().playMusic("bg_boss");
        isUseGravity = false;
        velocity.y = 0;
        transform.position = new Vector3(BearCameraController.Instance.gameCam.transform.position.x, BearCameraController.Instance.gameCam.transform.position.y, 0) + Vector3.left * 20f;
        velocity.x = 0;
        setDir(1);
        setState(StateName.kalunguai_Fly);
        velocity.x = joinSpeedX;
        yield return new WaitForSeconds(joinTime);
        velocity.x = 0;
        isUseGravity = true;
        setDir(1);
        setState(StateName.kalunguai_Fly);
        while (controller.isGrounded == false)
        {
            yield return null;
        }
        setState(StateName.kalunguai_Idle);

        //相机移动----ui显示boss-移动
        gameUiScript.Instance.showBossCome(0);

        yield return new WaitForSeconds(3f);
        gameUiScript.Instance.closeBossCome();
        gameUiScript.Instance.uiMoveCome();
        yield return new WaitForSeconds(0.5f);
        gameUiScript.Instance.showBossHp(true , (int)hpMax);
        gameUiScript.Instance.setBossHead(0);
        setActionFinish();
    }
    //----------------------0铁拳技能-0
    private IEnumerator set_0_TieQuan()
    {
        // The first yield delays the skill by one frame after setDoSkill starts it. The loop below
        // then waits for act to call attDone when the Attack0 clip ends.
        yield return null;
        bossAI = BossAI_Attack;
        velocity.x = 0;
        setState(StateName.kalunguai_Attack0);
        eff_Attack_0.SetActive(true);
        // The hit box is set up with atk_tieQuan, which InitFunc sets to the level's attack value.
        enemyAttBox.init(atk_tieQuan);
        while (state == StateName.kalunguai_Attack0)
        {
            yield return null;
        }
        eff_Attack_0.SetActive(false);

        setState(StateName.kalunguai_Idle);
        // The hit box is switched off only after the clip has finished.
        enemyAttBox.gameObject.SetActive(false);
        setActionFinish();
        
    }

    //-----------1导弹追踪技能
    private IEnumerator set_1_DaoDan()
    {
        yield return null;
        bossAI = BossAI_Attack;
        velocity.x = 0;

        if (m_playerController.transform.position.x < transform.position.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }
        eff_Attack_1.SetActive(true);
        // This skill plays the Attack5 clip, not Attack1.
        setState(StateName.kalunguai_Attack5);
        while (state == StateName.kalunguai_Attack5)
        {
            yield return null;
        }

        eff_Attack_1.SetActive(false);
        setState(StateName.kalunguai_Idle);
        // The bullet cooldown starts only after the clip finishes.
        time_daodan = time_daodanMax;
        setActionFinish();
    }
    /// <summary>
    /// Spawns one bullet (the loop runs only for j = 0), aimed 0.5 above the hero and launched at 0
    /// degrees when facing right or 180 when facing left, from firePosition with z set to 0.
    /// </summary>
    public void doEvent_DaoDan()
    {
        float angle = 0;
        for (int j = 0; j < 1; j++)
        {
            Bullet_ZhuiZongDaoDan missile = Instantiate(bullet);
            missile.gameObject.SetActive(true);
            missile.init(dir, atk_daodan, bullet_Speed, bullet_lifeTime);
            Vector3 tagPos = new Vector3(m_playerController.transform.position.x, m_playerController.transform.position.y + 0.5f, 0);
            if (dir == 1)
            {
                missile.setTagPos(tagPos, angle + j*10);
            }
            else
            {
                missile.setTagPos(tagPos, 180f - (angle + j * 10));
            }


            missile.transform.position = new Vector3(firePosition.position.x, firePosition.position.y, 0);
        }
    }
    //----------------------2砸地技能-2
    private IEnumerator set_2_ZaDi()
    {
        yield return null;
        bossAI = BossAI_Attack;
        velocity.x = 0;
        eff_Attack_2.SetActive(true);
        setState(StateName.kalunguai_Attack2); 
        while (state == StateName.kalunguai_Attack2)
        {
            yield return null;
        }
        eff_Attack_2.SetActive(false);
        setState(StateName.kalunguai_Idle);
        setActionFinish();
       
    }
    public void doEvent_ZaDi()
    {
        // Only a hero on the ground or meeting isPigOnDiaoHuan takes atk_ZaDi, so a hero in
        // mid-jump avoids it.
        if (m_playerController.isControllerOnGround() || m_playerController.isPigOnDiaoHuan())
        {
            m_playerController.UnderAttack(atk_ZaDi);
        }
    }

    //召唤
    private IEnumerator set_3_ZhaoHuan()
    {
        yield return null;

        // Set before the animation starts, so setDoSkill already turns 3 into 4 while this summon
        // is still playing.
        GameRunSetting.setNum_enemySummon(1);

        bossAI = BossAI_Attack;
        velocity.x = 0;
        eff_Attack_3.SetActive(true);
        setState(StateName.kalunguai_Attack3);
        while (state == StateName.kalunguai_Attack3)
        {
            yield return null;
        }

        eff_Attack_3.SetActive(false);
        setState(StateName.kalunguai_Idle);
        setActionFinish();
    }

    public void doEvent_ZhaoHuan()
    {
        //场景外火球出现，目标是主角
        Bullet_ZhaoHuanHuoQiu fireball = Instantiate(obj_huoqiu);
        fireball.transform.position = new Vector3(BearCameraController.Instance.gameCam.transform.position.x, BearCameraController.Instance.gameCam.transform.position.y + 5, 0);
        float height = SampleHeight(fireball.transform.position);
        // Target x is the hero's; target y is the spawn height minus the ray distance, which is
        // measured from one unit higher, so it lands one unit below the ground hit. Example: spawn
        // y 10 and ground at y 3 give distance 8 and target y 2; with no ground in range, 999 is
        // subtracted.
        fireball.init(new Vector3(m_playerController.transform.position.x, (fireball.transform.position.y - height) , 0), atk_huoqiu, speed_huoqiu, 5);
        fireball.gameObject.SetActive(true);
    }

    //-----------------------------飞腿攻击------boss入场技能--飞腿
    private IEnumerator set_4_FeiTui()
    { 
        yield return null;

        // Gravity stays off until the dash ends. The hero and camera positions are taken once
        // here, so the climb target and the dash end point ignore any later movement.
        isUseGravity = false;
        Vector3 v3_player = m_playerController.transform.position;
        Vector3 v3_Cam = BearCameraController.Instance.gameCam.transform.position;
        bool isGoLeft = (v3_player.x < transform.position.x) ? true : false;
        bool isGoUp = (v3_player.y < transform.position.y) ? false : true;

        if (isGoLeft)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }
        setState(StateName.kalunguai_Fly);
        if (isGoUp)
        {
            velocity.y = feiTui_moveY;
        }
        else
        {
            velocity.y = -feiTui_moveY;
        }

        bool isMoving = true;

        // Climbs or sinks at feiTui_moveY until the boss crosses the stored hero y, re-applying
        // the facing every frame.
        while (isMoving)          //飞行匹配主角y的过程
        {
            if (isGoLeft)
            {
                setDir(-1);
            }
            else
            {
                setDir(1);
            }
            if (isGoUp)
            {
                if (transform.position.y > v3_player.y)
                {
                    isMoving = false;
                }
            }
            if (!isGoUp)
            {
                if (transform.position.y < v3_player.y)
                {
                    isMoving = false;
                }
            }
            yield return null;
        }
        velocity.y = 0;
        //进入飞腿状态
        setState(StateName.kalunguai_Attack4_start);

        // Attack4_start ends when its clip stops and act calls attDone.
        while (state == StateName.kalunguai_Attack4_start)
        {
            yield return null;
        }

        eff_Attack_4_run.SetActive(true);
        setState(StateName.kalunguai_Attack4_run);
        // Wind-up: the run effect shows for one second before the dash.
        yield return new WaitForSeconds(1);

        //---------------------------------等待1秒后启动飞腿
        eff_Attack_4_run.SetActive(false);
        eff_Attack_4_end.SetActive(true);
        setState(StateName.kalunguai_Attack4_end);
        att_feitui.SetActive(true);
        // The dash hit box uses the level's base att, the same value InitFunc copies into the
        // other skill damages.
        att_feitui.GetComponent<EnemyAttBox>().init(att);
        isMoving = true;
        // Example: with a stored camera x of 20 and the boss dashing left, the dash stops once x
        // drops below 12.
        while (isMoving)          //飞行过程
        {
            //攻击--飞到摄像机的左右+- 8个单位
            if (isGoLeft)
            {
                velocity.x = -feiTui_moveX;
            }
            else
            {
                velocity.x = feiTui_moveX;
            }
            if (isGoLeft)
            {
                if (transform.position.x < v3_Cam.x - 8f)
                {
                    isMoving = false;
                }
            }
            if (!isGoLeft)
            {
                if (transform.position.x > v3_Cam.x + 8f)
                {
                    isMoving = false;
                }
            }
            yield return null;
        }
        velocity.x = 0f;

        eff_Attack_4_end.SetActive(false);
        att_feitui.SetActive(false);
        setState(StateName.kalunguai_Fly);
        isUseGravity = true;
        //回到地面
        while (!controller.isGrounded)
        {
            yield return null;
        }
        if (transform.position.x > v3_player.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }
        setState(StateName.kalunguai_Idle);
        setActionFinish();

        time_flyWait = time_flyWaitMax;
    }

    //逃离----砸地逃离
    private IEnumerator set_5_TaoLi()
    {
        // Waits one second while bossAI stays Attack, then picks one of three spots from the
        // stored camera position. Rolls 0 to 32 go 4 below the camera centre, 33 to 65 go taoli_x
        // to the right and 3 below, and 66 to 99 go taoli_x to the left and 3 below.
        yield return new WaitForSeconds(1f);
        Vector3 v3_player = m_playerController.transform.position;
        Vector3 v3_Cam = BearCameraController.Instance.gameCam.transform.position;

        int ran = Random.Range(0, 100);
        Vector3 v3_target;
        if (ran < 33)
        {
            v3_target = new Vector3(v3_Cam.x, v3_Cam.y - 4, 0);
        }
        else if (ran < 66)
        {
            v3_target = new Vector3(v3_Cam.x + taoli_x, v3_Cam.y - 3, 0);
        }
        else
        {
            v3_target = new Vector3(v3_Cam.x - taoli_x, v3_Cam.y - 3, 0);
        }
        if (transform.position.x > v3_target.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }

        isUseGravity = false;
        velocity.x = 0;
        velocity.y = 0;
        bool isMoveFinish = false;
        setState(StateName.kalunguai_Fly);
        // DOMove drives the transform directly over 1 second with velocity zeroed and gravity off.
        // Its OnComplete callback sets the local flag that the loop polls.
        transform.DOMove(v3_target, 1f).OnComplete(delegate
        {
            isMoveFinish = true;
            Debug.Log("移动到位");
        });
        while (!isMoveFinish)
        {
            yield return null;
        }

        // Faces where the hero stood before the move, then falls back under gravity until
        // grounded.
        if (transform.position.x > v3_player.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }
        isUseGravity = true;
        while (!controller.isGrounded)
        {
            yield return null;
        }
        setState(StateName.kalunguai_Idle);
        setActionFinish();

        Debug.Log("逃离完毕------------");
    }
    //逃离---发射导弹
    private IEnumerator set_6_TaoLi_Daodan()
    {
        // Same one-second wait and three-way move as set_5_TaoLi, except the boss plays Attack5
        // while still in the air and only then lets gravity return.
        yield return new WaitForSeconds(1f);
        Vector3 v3_player = m_playerController.transform.position;
        Vector3 v3_Cam = BearCameraController.Instance.gameCam.transform.position;

        int ran = Random.Range(0, 100);
        Vector3 v3_target;
        if (ran < 33)
        {
            v3_target = new Vector3(v3_Cam.x, v3_Cam.y - 4, 0);
        }
        else if (ran < 66)
        {
            v3_target = new Vector3(v3_Cam.x + taoli_x, v3_Cam.y - 3, 0);
        }
        else
        {
            v3_target = new Vector3(v3_Cam.x - taoli_x, v3_Cam.y - 3, 0);
        }
        if (transform.position.x > v3_target.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }

        isUseGravity = false;
        velocity.x = 0;
        velocity.y = 0;
        bool isMoveFinish = false;
        setState(StateName.kalunguai_Fly);
        transform.DOMove(v3_target, 1f).OnComplete(delegate
        {
            isMoveFinish = true;
            Debug.Log("移动到位");
        });
        while (!isMoveFinish)
        {
            yield return null;
        }

        if (transform.position.x > v3_player.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }
        //----发射导弹
        setState(StateName.kalunguai_Attack5);
        eff_Attack_1.SetActive(true);
        while (state == StateName.kalunguai_Attack5)
        {
            yield return null;
        }
        Debug.Log("移动到位发射导弹------------");
        eff_Attack_1.SetActive(false);
        // The bullet cooldown starts after the airborne volley, before the boss lands.
        time_daodan = time_daodanMax;
        //------
        isUseGravity = true;
        while (!controller.isGrounded)
        {
            yield return null;
        }
        setState(StateName.kalunguai_Idle);
        setActionFinish();

        Debug.Log("逃离完毕------------");
    }

    /// <summary>
    /// Like doEvent_DaoDan, but the aim point is scattered: x within 1.5 of the hero and y 0.5 to 2
    /// above, drawn fresh for each bullet.
    /// </summary>
    public void doEvent_DaoDan2()
    {
        float angle = 0;
        for (int j = 0; j < 1; j++)
        {
            Bullet_ZhuiZongDaoDan missile = Instantiate(bullet);
            missile.gameObject.SetActive(true);
            missile.init(dir, atk_daodan, bullet_Speed, bullet_lifeTime);
            Vector3 tagPos = new Vector3(m_playerController.transform.position.x + Random.Range(-1.5f, 1.5f), m_playerController.transform.position.y + Random.Range(0.5f, 2f), 0);
            if (dir == 1)
            {
                missile.setTagPos(tagPos, angle + j * 10);
            }
            else
            {
                missile.setTagPos(tagPos, 180f - (angle + j * 10));
            }


            missile.transform.position = new Vector3(firePosition.position.x, firePosition.position.y, 0);
        }
    }
}
