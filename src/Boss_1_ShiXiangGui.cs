/*
 * Runs a boss enemy as a loop of waiting and skills. Update skips paused or dead frames, runs act
 * (contact damage, death, end of attack clips) and move, and while bossAI is wait it counts
 * collisionsTime down. At zero it faces the player, and setDoSkill starts one of three coroutines:
 * dash, cannon volley or laser. Each coroutine takes bossAI out of wait and hands it back through
 * setActionFinish, so only one skill runs at a time. The damage methods lower hp and update the
 * boss bar; at zero the Die state leads to remove, which reopens the arena.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss_1_ShiXiangGui : MyEnemy
{
    //BOSS
    public enum StateName
    {
        shixiangguai_idle = 0,
        shixiangguai_luoxia,//落下
        shixianggui_chuchang,//出场
        shixiangguai_fly,
        shixiangguai_chongci,
        shixianggu_attack1,
        shixianggu_attack2,
        shixiangguai_Die = 7,
    }
    /// <summary>
    /// Enum member names double as animation clip names in setAnimation, so renaming a member needs
    /// a clip of the same name in playerAnimation.
    /// </summary>
    public StateName state = StateName.shixianggui_chuchang;
    private bool isFly;//是否状态 在天上
    public Transform centerPosition;//中心点
    public Transform firePosition;//发射点
    public EnemyAttBox enemyAttBox;//身体伤害区域 Box
    public Transform oPoint;
    public float attBody = 1.6f;
    public float attRadius = 1.6f;
    public float attRadius_ChongCi = 5f;
    public float attRadius_missile = 5f;
    public Vector3 attBox = Vector3.zero;
    public float speed = 1;
    public float speedPursuit = 2;
    public float speedEscape = 5;
    public float speedBack = 1.5f;
    public float idleTimeMin = 4;
    public float idleTimeMax = 6;
    public float runTimeMin = 2;
    public float runTimeMax = 4;
    public float readtAttTimeMax = 0.5f;
    private float idleTime;
    private float runTime;
    private float readyAttTime = 0.5f;
    private bool isGoAttack;
    private bool isReadyAttack;
    private bool isBackOP;
    /// <summary>
    /// Seconds left before the next skill while bossAI is wait. Update refills it from
    /// collisionsTimeMax when it drops below zero, so the first skill comes about one second after
    /// the entrance and later ones come collisionsTimeMax after the previous skill ends.
    /// </summary>
    private float collisionsTime = 1;//碰撞时间
    private float collisionsTimeMax = 3;
    private const int BossAI_wait = 0;              //待机状态
    private const int BossAI_Attack1 = 1;           //攻击1状态
    private const int BossAI_Attack2 = 2;           //攻击2状态
    private const int BossAI_Join = 3;              //战斗状态
    private const int BossAI_ChongCi = 5;           //冲刺状态
    private const int BossAI_Move = 6;              //移动状态
    /// <summary>
    /// Starts at Join, so Update picks no skill until set_JoinGame finishes and calls
    /// setActionFinish. Any value other than wait keeps the skill countdown frozen.
    /// </summary>
    private int bossAI = BossAI_Join;
    //set asm
    public float aSpeed_Idle = 1;
    public float aSpeed_Run = 1;
    public float aSpeed_RunBack = 2;
    public float aSpeed_RunAttack = 1.5f;
    public float aSpeed_Die = 1;
    public float aSpeed_Attack = 1;
    public float aSpeed_UnderAttack = 1;//溹动速度
    public Animation playerAnimation;
    int bearDir = 1;
    private Vector2 tempHP = Vector2.zero;

    public GameObject eff_ChongCi;
    public GameObject eff_Attack_1;
    public GameObject eff_Attack_2;
    public GameObject eff_Attack_3;
    public GameObject eff_Attack_4_run;
    public GameObject eff_Attack_4_end;

    public MyActor.enemyType CurEnemyType;

    private GameObject m_mesh;

    private bool isDead;
    private bool isFlash;
    private int flashCount;

    private float time_flyWait = 4;
    private float time_flyWaitMax = 4;
    /// <summary>
    /// The station the boss last finished a move at: -1 left, 0 middle, 1 right, measured from the
    /// camera x read when a skill starts. It starts at 0. It steers the dash target, blocks the
    /// cannon from the middle and picks the side the cannon skill lands on.
    /// </summary>
    private int indexChongCiTag = 0;
    private Vector3 v3_parent = Vector3.zero;

    private int stateEscape = -1;

    private bool isEscape;
    private int timeCount = 0;


    
    private bool isDestroy = false;

    private int[] skill_land = { 0, 1, 2 };
    private int[] skill_land_near = { 0 };
    /// <summary>
    /// Pairs of {weight out of 100, skill index} read by randomIndex. Skill 0 is the dash, 1 the
    /// cannon volley, 2 the laser. The near weights add up to 100, the far ones to 65.
    /// </summary>
    private int[][] skill_near = { new int[2] { 35, 0 }, new int[2] { 35, 1 }, new int[2] { 30, 2 } };
    private int[][] skill_far = { new int[2] { 50, 1 }, new int[2] { 15, 2 }, };
    /// <summary>
    /// Horizontal distance threshold in setDoSkill. Beyond 5 units the skill_near table is used,
    /// within 5 units skill_far.
    /// </summary>
    private float near_L = 5;

    private bool isAttack = false;

    private Ray ray;
    int groundLaskLayer;
    private float joinTime = 2f;
    public Bullet_ShiXiangGui obj_paoDan;
    public EnemyAttBox enemyJiGuangAttBox;
    public float speen_chongCi = 10f;
    /// <summary>
    /// 冲刺 x坐标标记 左右，盲人位置，+-=标记之间的冲刺 =中
    /// </summary>
    private float chongci_TagX = 0;
    /// <summary>
    /// The dash's side stations sit this far from camera x. For example, with camera x 20, station
    /// -1 is x 11 and station 1 is x 29.
    /// </summary>
    private float chongci_TagMiddleOffx = 9;
    private float time_attack1_jump = 1f;
    private float speed_attack1_move = 6f;
    /// <summary>
    /// After its volleys the cannon skill flies to camera x plus or minus this value (8), not to
    /// the dash stations at plus or minus 9.
    /// </summary>
    private float r_attack1_tagOffx = 8f;
    private int atk_paoDan = 3;
    private int speed_paoDan = 6;
    private int att_jiguang = 2;

    private void Awake()
    {
    }

    //当第一次初始化的时候调用
    public override void InitFunc()
    {
        tag = "Enemy";
        controller = GetComponent<CharacterController>();
        controller.enabled = true;
        resetIdleTime();
        resetRunTime();
        groundLaskLayer = LayerMask.GetMask("Map");
        int modelIndex = 0;
        if (GameRunSetting.getMapId() == 11)
        {
            modelIndex = 0;
        }
        else
        {
            modelIndex = 1;
        }
        hp = BossDataAll.instance.boss1_hp[modelIndex];
        hpMax = hp;
        att = BossDataAll.instance.boss1_attackHit[modelIndex];
        atk_paoDan = att;
        att_jiguang = att;
        bodyAtt = BossDataAll.instance.boss1_bodyHit[modelIndex];
        collisionsTimeMax = BossDataAll.instance.boss1_attackWait[modelIndex];
        Debug.Log("hp==" + hp + " att=" + att + "  bodyAtt=" + bodyAtt + " collisionsTimeMax=" + collisionsTimeMax);

        resetAttTime();

        // Child index 1 must carry the Renderer. Its material is tinted on hits, and the same
        // child is hidden on death in remove.
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        state = StateName.shixianggui_chuchang;
        isDestroy = false;
    }




    public void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(centerPosition.position, attBody);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius_missile);
        Gizmos.color = Color.white;
        Gizmos.DrawWireCube(centerPosition.position, attBox);
        // The return values are discarded. In the editor these calls only make SampleHeight draw
        // its ground ray for the side the boss faces.
        isDownRight();
        isDownLeft();
    }

    //重置站立时间
    void resetIdleTime()
    {
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }
    //重置奔跑时间
    void resetRunTime()
    {
        runTime = Random.Range(runTimeMin, runTimeMax);
    }
    //重置攻击准备时间
    void resetAttTime()
    {
        readyAttTime = readtAttTimeMax;
    }


    public void randomDir()
    {
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }

    void Start()
    {
        InitFunc();
        //获取玩家脚本
        m_playerController = GameManager.CurPigController;
        if (!m_playerController)
        {
            Debug.LogError("bear0 can not be found!");
        }
        GameManager.Instance.myEnemyList.Add(this);
    }




    private void Update()
    {
        if (LevelControl._Instance.isPause)
        {
            return;
        }
        // Once remove has started, isDead stops act and move for good. The death coroutine keeps
        // running because Update does not drive it.
        if (isDead) { return; }
        act();
        move();
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y + 1.5f);

        // Only the wait value runs the countdown. While a skill coroutine holds bossAI at Join or
        // Attack1 nothing happens here, so skills never overlap.
        if (bossAI == BossAI_Join) { }
        else if (bossAI == BossAI_wait)
        {
            velocity.x = 0;
            collisionsTime -= Time.deltaTime;
            if (collisionsTime < 0)
            {
                collisionsTime = collisionsTimeMax;
                // The boss turns to face the player before the skill coroutine starts, and each
                // skill then sets its own direction again.
                if (centerPosition.position.x < m_playerController.transform.position.x)
                {
                    setDir(1);
                }
                else
                {
                    setDir(-1);
                }
                setDoSkill();
            }

        }
    }


    /// <summary>
    /// 行为
    /// </summary>
    private void act()
    {
        attLogic();//攻击玩家逻辑
        switch (state)
        {
            case StateName.shixiangguai_Die:
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);


                // isDestroy makes the death effect and remove start once. isDead then stops
                // Update, so this case normally runs for a single frame.
                if (hp <= 0 && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                    Eff_poolManager.instance.addEff(transform.position, EffType.eff_ShiXiangGuiSiWang, 3);
                    StartCoroutine(remove());
                }

                break;
            // Attack states end when their clip stops playing. attDone then switches to idle, and
            // that is the signal the cannon and laser coroutines poll for.
            case StateName.shixianggu_attack1:
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                }
                else
                {
                    if (m_playerController == null) { return; }
                }
                break;
            case StateName.shixianggu_attack2:
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                }
                else
                {
                    if (m_playerController == null) { return; }
                }
                break;
        }
    }

    /// <summary>
    /// 随机选择攻击方式
    /// </summary>
    private void setDoSkill(bool isNear)
    {
        int index = 0;
        if (isNear)
        {
            index = skill_land_near[Random.Range(0, skill_land_near.Length)];
        }
        else
        {
            index = skill_land[Random.Range(0, skill_land.Length)];
        }

        Debug.Log("  doSkill  ----->" + index + "   isFly==" + isFly);
        switch (index)
        {
            case 0:
                StartCoroutine(set_0_Chongci());
                break;
            case 1:
                StartCoroutine(set_1_NengLiangPao());
                break;
            case 2:
                StartCoroutine(set_2_JiGuang());
                break;
        }
    }

    private void setDoSkill(bool isNear,int index)
    {
        Debug.Log("  doSkill  ----->" + index + "   isFly==" + isFly);
        switch (index)
        {
            case 0:
                StartCoroutine(set_0_Chongci());
                break;
            case 1:
                StartCoroutine(set_1_NengLiangPao());
                break;
            case 2:
                StartCoroutine(set_2_JiGuang());
                break;
        }
    }

    /// <summary>
    /// 油漆地上选择攻击方式
    /// </summary>
    private void setDoSkill()
    {
        int index = 0;
        // When the boss is more than near_L from the player along x, the skill_near table is used;
        // otherwise skill_far. A -1 from randomIndex matches no case, so no skill starts and
        // bossAI stays wait for another full countdown.
        if (near_L < Mathf.Abs(transform.position.x - m_playerController.transform.position.x))
        {
            index = randomIndex(skill_near);
        }
        else
        {
            index = randomIndex(skill_far);
        }

        // From the middle station the cannon (1) is swapped for the dash (0), so this path starts
        // the cannon only from a side station.
        if (indexChongCiTag == 0)
        {
            if (index == 1)
            {
                index = 0;
            }
        }

        switch (index)
        {
            case 0:
                StartCoroutine(set_0_Chongci());
                break;
            case 1:
                StartCoroutine(set_1_NengLiangPao());
                break;
            case 2:
                StartCoroutine(set_2_JiGuang());
                break;
        }
    }


    /// <summary>
    /// 随机出攻击方法
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    private int randomIndex(int[][] array)
    {
        int index = -1;
        // Rolls 0 to 99 and walks the cumulative weights. With skill_near, a roll of 50 passes 35,
        // stops at 70 and returns skill 1. With skill_far, a roll of 70 passes 50 and 65 and falls
        // through to -1.
        int rand = Random.Range(0, 100);
        int zhongjian = 0;
        for (int i = 0; i < array.Length; i++)
        {
            zhongjian += array[i][0];
            if (rand < zhongjian)
            {
                return array[i][1];
            }
        }
        return index;
    }

    void DestroyByClone()
    {
    }

    //玩家做成出攻击
    void attLogic()
    {
        if (hp <= 0) return;

        // The player takes contact damage only when within attBody of centerPosition and on the
        // side the boss faces. A player behind it is not hit.
        if (Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attBody)
        {
            if (dir == 1)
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

    private void setState(StateName statename)
    {
        // Die is terminal: once it is set, every later setState call returns here, so Die() and
        // the collider changes run only once.
        if (state == StateName.shixiangguai_Die) { return; }
        state = statename;
        setAnimation(statename);
        isAttack = false;
        switch (statename)
        {
            case StateName.shixiangguai_idle:
                velocity.x = 0;
                resetRunTime();
                break;
            case StateName.shixiangguai_Die:
                Die();
                if (!isDieFly)
                {
                    controller.enabled = false;
                }
                // The CharacterController is collapsed to zero size and its center pushed 10 units
                // forward. This also applies when isDieFly keeps the controller enabled.
                controller.height = 0f;
                controller.radius = 0f;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="statename"></param>
    private void setAnimation(StateName statename)
    {
        if (playerAnimation)
        {
            // CrossFade blends over 0.1 seconds to the clip named exactly like the enum member,
            // for example shixianggu_attack1.
            playerAnimation.CrossFade(statename + "", 0.1f);
        }
    }

    /// <summary>
    /// 变速
    /// </summary>
    /// <param name="statename"></param>
    /// <param name="speed"></param>
    private void setAnimationSpeed(StateName statename, float speed)
    {
        playerAnimation[statename + ""].speed = speed;
    }

    public override void setDir(int d)
    {
        dir = d;
        // A yaw of 90 turns the object's forward axis to +x, and -90 turns it to -x. Any value
        // other than 1 or -1 is stored but leaves the rotation unchanged.
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }

    /// <summary>
    /// 拉到老家
    /// </summary>
    public void runDone()
    {

    }


    public void attStart()
    {
        isAttack = true;
    }

    public void attEnd()
    {
        isAttack = false;
    }

    /// <summary>
    /// Called from act when attack1 or attack2 finishes. Clearing the flags and going idle releases
    /// the coroutine that is waiting on that state.
    /// </summary>
    public void attDone()
    {
        isAttack = false;
        isGoAttack = false;
        isReadyAttack = false;
        setState(StateName.shixiangguai_idle);
    }



    /// <summary>
    /// 被玩家攻击
    /// </summary>
    /// <param name="bearAtk"></param>
    /// <param name="dis"></param>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0) { return; }
        if (m_playerController == null) { return; }

       
            // A directional hit counts only when the hero faces the boss: the hero's side of the
            // boss and its facing must be opposite.
            int bearSide = m_playerController.IsAtLeftOf(centerPosition.position);
            bearDir = m_playerController.getDir();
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
                else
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


            // A lethal hit clamps hp to 0 and enters Die before countBossKill; non-lethal hits
            // flash red. Hits rejected by the facing check return before the boss bar and the
            // damage number update.
            hp -= bearAtk;
            float hpP = hp / hpMax;
            if (hp <= 0)
            {
                hp = 0;
                setState(StateName.shixiangguai_Die);

                countBossKill();
            }
            else
            {
                unAttChangedColor();
            }
       

        gameUiScript.Instance.setBossHp(hp, (int)hpMax);

        showAttNum(bearAtk);
    }

    public override void UnderAttackBySkill()
    {
        if (hp <= 0) return;
        base.UnderAttackBySkill();
        Debug.Log(name + " is underattack by skill");
        velocity.y = 3;
        int attackNum = 0;
        // Skill damage is a share of hpMax chosen by CurEnemyType, not a hit value. For example,
        // with hpMax 400 a Boss loses 100 per skill, so four skills kill it, while Ordinary loses
        // all of hpMax at once.
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                attackNum = (int)hpMax;
                break;
            case MyActor.enemyType.Elite:
                attackNum = (int)(hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:
                attackNum = (int)(hpMax * 0.25f);
                break;
        }
        hp -= attackNum;
        showAttNum(attackNum);
        float hpP = hp / hpMax;
        if (hp <= 0)
        {
            hp = 0;
            setState(StateName.shixiangguai_Die);
            countBossKill();
        }
        gameUiScript.Instance.setBossHp(hp, (int)hpMax);
    }

    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0) return;
        hp -= damage;
        showAttNum(damage);
        float hpP = hp / hpMax;
        if (hp <= 0)
        {
            hp = 0;
            setState(StateName.shixiangguai_Die);
            countBossKill();
        }
        gameUiScript.Instance.setBossHp(hp, (int)hpMax);
    }

    /// <summary>
    /// Tweens the material to red over 0.1 seconds, then to white over 0.1 seconds. It always ends
    /// on white, whatever color the material started with.
    /// </summary>
    private void unAttChangedColor()
    {
        //设置颜色变化
        DOTween.Sequence().Append(m_material.DOColor(Color.red, 0.1f)).Append(m_material.DOColor(Color.white, 0.1f)).Play();
    }

    public override void UnderAtcByPetSkill()
    {
        if (hp <= 0) return;
        base.UnderAtcByPetSkill();
    }

    private void Die()
    {
        DropItem();
    }

    private void DropItem()
    {
    }

    /// <summary>
    /// 获得高度
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public float SampleHeight(Vector3 point)
    {
        Vector3 _point = point;
        // The ray starts 1 unit above point and reaches 10 units down on the Map layer. Ground
        // level with point returns 1, and no ground within reach returns 999.
        _point.y += 1;
        ray.origin = _point;
        ray.direction = Vector3.down;
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 10, groundLaskLayer))
        {
            Debug.DrawLine(_point, hitInfo.point);
            return hitInfo.distance;
        }
        return 999;

    }

    private bool isDownLeft()
    {
        // Looks 2 units ahead on the facing side. A result above 2 means the ground there is more
        // than 1 unit below the boss's position, or missing. Facing the other way always returns
        // false.
        if (dir == -1)
        {
            return SampleHeight(transform.position + Vector3.left * 2) > 2f;
        }
        return false;
    }
    private bool isDownRight()
    {
        if (dir == 1)
        {
            return SampleHeight(transform.position + Vector3.right * 2) > 2f;
        }
        return false;
    }

    //跳转重置
    public void OnDestroy()
    {
        if (!isClone)
        {
            Reset();
        }
        else
        {

        }
    }

    public void Reset()
    {
        // Forcing Die runs Die() and the collider changes only if the boss was not already dead,
        // since setState ignores calls after Die. The references are then cleared.
        setState(StateName.shixiangguai_Die);
        if (ItemSceneController.Instance != null)
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        isDestroy = false;
        m_playerController = null;
        controller = null;
        oPoint = null;
        playerAnimation = null;
    }

    internal void SkillAttack()
    {
        buffTime = 1.0f;
    }


    /// <summary>
    /// 骷髅怪删除动画
    /// </summary>
    private void delete()
    {

        // Calls BossMoney.instance.play() and destroys the boss's parent object, which also
        // destroys this component. Clones are left in place.
        BossMoney.instance.play();
        flashCount = 0;
        if (isClone)
        {

        }
        else
        {
            //删除普通怪
            Debug.Log("删除普通怪");
            Destroy(transform.parent.gameObject, 0);
        }
    }

    IEnumerator remove()
    {
        // Order of the death sequence: the view is handed to BossDeadControl and the mesh is
        // hidden at once, the arena organs reactivate through Boss_1_ShiXiangGui_Box.instance
        // after 2 seconds, and only then is the object destroyed. That box instance must exist in
        // the scene.
        transform.GetComponent<BossDeadControl>().setLook();
        m_mesh.SetActive(false);
        yield return new WaitForSeconds(2f);
        Boss_1_ShiXiangGui_Box.instance.openShiMen();
        delete();
    }

    /// <summary>
    /// 开始状态
    /// </summary>
    /// <returns></returns>
    public IEnumerator set_JoinGame()
    {
        // Entrance timeline: 1.5 s, then the boss banner for 3 s, 0.5 s for the UI to return, then
        // the HP bar and the entrance clip for joinTime (2 s). About 7 seconds pass before bossAI
        // becomes wait and the skill countdown starts.
        bossAI = BossAI_Join;
        Music.Instance().playMusic("bg_boss");
        yield return new WaitForSeconds(1.5f);
        gameUiScript.Instance.showBossCome(1);
        yield return new WaitForSeconds(3f);
        gameUiScript.Instance.closeBossCome();
        gameUiScript.Instance.uiMoveCome();
        yield return new WaitForSeconds(0.5f);
        gameUiScript.Instance.showBossHp(true, (int)hpMax);
        gameUiScript.Instance.setBossHead(1);

        velocity.y = 0;
        velocity.x = 0;
        setDir(-1);
        setState(StateName.shixianggui_chuchang);
        yield return new WaitForSeconds(joinTime);
        Debug.Log("asdasdasdasdasdasd");
        setState(StateName.shixiangguai_idle);
        setActionFinish();
        yield return null;
    }

    public override void fireAtt(int att)
    {
        if (hp <= 0) return;
        hp -= att;
        float hpP = hp / hpMax;
        if (hp <= 0)
        {
            hp = 0;
            setState(StateName.shixiangguai_Die);
            countBossKill();
        }
        else
        {
            unAttChangedColor();
        }
        gameUiScript.Instance.setBossHp(hp, (int)hpMax);
        showAttNum(att);
    }

    private void setActionFinish()
    {
        // Hands control back to Update's countdown. collisionsTime was refilled when the skill
        // began, so the next skill comes collisionsTimeMax seconds after this call.
        bossAI = BossAI_wait;
    }

    public IEnumerator set_0_Chongci()
    {
        // The camera position is read once, so the stations stay fixed for the whole dash even if
        // the camera moves.
        Vector3 v3_Cam = BearCameraController.Instance.gameCam.transform.position;
        bossAI = BossAI_Join;//先站定
        List<int> tagIndex = new List<int>();
        tagIndex.Add(-1);
        tagIndex.Add(0);
        tagIndex.Add(1);
        // The candidates are the two stations other than the current one; for example, from 1 the
        // choice is -1 or 0.
        tagIndex.Remove(indexChongCiTag);

        int newTagIndex = tagIndex[UnityEngine.Random.Range(0, tagIndex.Count)];

        // From the middle the target is forced to the player's side: a boss to the right of the
        // player gets -1, otherwise 1.
        if (indexChongCiTag == 0)
        {
            if (transform.position.x > m_playerController.transform.position.x)
            {
                newTagIndex = -1;
            }
            else
            {
                newTagIndex = 1;
            }
        }

        chongci_TagX = chongci_TagMiddleOffx * newTagIndex;

        if ((v3_Cam.x + chongci_TagX) < transform.position.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }
        setState(StateName.shixiangguai_chongci);
        eff_ChongCi.SetActive(true);
        bool isMoving = true;
        while (isMoving)
        {
            // The dash stops on the first frame the boss reaches or passes the target x, and the
            // station is recorded only on arrival.
            if (dir == -1)
            {
                velocity.x = -speen_chongCi;
                if (transform.position.x <= (v3_Cam.x + chongci_TagX))
                {
                        velocity.x = 0;
                        isMoving = false;
                        indexChongCiTag = newTagIndex;
                }
            }
            else
            {
                velocity.x = speen_chongCi;
                if (transform.position.x >= (v3_Cam.x + chongci_TagX))
                {
                    velocity.x = 0;
                    isMoving = false;
                    indexChongCiTag = newTagIndex;
                }
            }
            yield return null;
        }

        eff_ChongCi.SetActive(false);
        setState(StateName.shixiangguai_idle);
        setActionFinish();
        yield return null;
    }

    public IEnumerator set_1_NengLiangPao()
    {
        Vector3 v3_Cam = BearCameraController.Instance.gameCam.transform.position;
        bossAI = BossAI_Attack1;//先站定
        // After the volleys the boss crosses to the opposite side: from -1 it goes to 1, and from
        // 0 or 1 it goes to -1.
        int moveTag = indexChongCiTag == -1 ? 1 : -1;

        if (transform.position.x > m_playerController.transform.position.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }

        // Gravity is turned off and the boss is given an upward velocity of 5 for
        // time_attack1_jump seconds, then hovers.
        isUseGravity = false;
        velocity.y = 5f;
        setState(StateName.shixiangguai_fly);
        yield return new WaitForSeconds(time_attack1_jump);
        velocity.y = 0;


        // Three volleys in a row. Each restarts attack1 with its effect and waits until act sees
        // the clip end and attDone switches to idle. bossAI stays Attack1 meanwhile, so Update
        // starts no other skill.
        setState(StateName.shixianggu_attack1);
        eff_Attack_1.SetActive(true);
        while (state == StateName.shixianggu_attack1)
            yield return null;
        eff_Attack_1.SetActive(false);

        setState(StateName.shixianggu_attack1);
        eff_Attack_1.SetActive(true);
        while (state == StateName.shixianggu_attack1)
            yield return null;
        eff_Attack_1.SetActive(false);

        setState(StateName.shixianggu_attack1);
        eff_Attack_1.SetActive(true);
        while (state == StateName.shixianggu_attack1)
            yield return null;
        eff_Attack_1.SetActive(false);

        setState(StateName.shixiangguai_fly);
        float movexTag = moveTag * r_attack1_tagOffx;

        // Flies sideways at speed_attack1_move until it reaches or passes camera x plus movexTag.
        // For example, with camera x 20 and moveTag -1 it stops at x 12 or less.
        bool isMoving = true;
        while (isMoving)
        {
            if (movexTag < 0)
            {
                velocity.x = -speed_attack1_move;
                if (transform.position.x <= (movexTag + v3_Cam.x))
                {
                    isMoving = false;
                }
            }
            else
            {
                velocity.x = speed_attack1_move;
                if (transform.position.x >= (movexTag + v3_Cam.x))
                {
                    isMoving = false;
                }
            }
            yield return null;
        }
        velocity.x = 0;

        if (transform.position.x > m_playerController.transform.position.x)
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
        setState(StateName.shixiangguai_idle);
        indexChongCiTag = moveTag;
        setActionFinish();
        yield return null;
    }

    public void doEvent_PaoDan()
    {
        Bullet_ShiXiangGui shixiangBullet = Instantiate<Bullet_ShiXiangGui>(obj_paoDan);
        shixiangBullet.transform.position = firePosition.position;
        float h = SampleHeight(shixiangBullet.transform.position);
        shixiangBullet.init(m_playerController.transform.position, atk_paoDan, speed_paoDan, 8);
        shixiangBullet.gameObject.SetActive(true);
    }

    public IEnumerator set_2_JiGuang()
    {
        bossAI = BossAI_Attack1;//先站定
        if (transform.position.x > m_playerController.transform.position.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }
        setState(StateName.shixianggu_attack2);
        // The laser hit box is armed with att_jiguang. The coroutine then waits until the attack2
        // clip ends and act returns the boss to idle.
        enemyJiGuangAttBox.init(att_jiguang);
        while (state == StateName.shixianggu_attack2)
        {
            yield return null;
        }
        setState(StateName.shixiangguai_idle);
        setActionFinish();
        yield return null;
    }

}
