/*
 * Drives a ground enemy through the Idle, Run, Attack, UnderAttack and Die states. Start loads
 * stats for the current map and registers the enemy with GameManager. Each unpaused Update then
 * runs act for the state logic and the inherited move for motion, keeps the health bars over the
 * body, and starts a chase when the player is inside attBox. In Run the enemy patrols, chases or
 * walks back to oPoint, and it casts rays two units ahead to turn at ledges. Hits arrive through
 * the UnderAttack, skill and fireAtt overrides, which share one death path (Die state, kill count,
 * DropItem). Death ends with a blinking mesh and removal of the parent object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Enemy13 : MyEnemy
{
    public string enemyname = "En13_";

    /// <summary>
    /// attRadius is the reach measured from centerPosition in attLogic; attBox is the box passed to
    /// MyTools.collisions around centerPosition to decide when to chase.
    /// </summary>
    public float attRadius = 1.6f;
    public Vector3 attBox = Vector3.zero;

    public float speed = 1.0f;
    public float speedPursuit = 2.0f;
    public float speedBack = 1.5f;
    public float idleTimeMin = 4f;
    public float idleTimeMax = 6f;
    public float runTimeMin = 2f;
    public float runTimeMax = 4f;
    /// <summary>
    /// Overwritten in InitFunc by the Attackwait value for the current map.
    /// </summary>
    public float readtAttTimeMax = 0.5f;

    private float idleTime = 0f;
    private float runTime = 0f;
    /// <summary>
    /// Counts down only while isReadyAttack is true; at zero it refills and the Attack state
    /// starts.
    /// </summary>
    private float readyAttTime = 0.5f;
    /// <summary>
    /// Update refills collisionsTime to collisionsTimeMax just before each sight check, so with a
    /// maximum of 1 the guard passes on every frame that reaches it.
    /// </summary>
    private float collisionsTime = 1;
    private float collisionsTimeMax = 1;

    /// <summary>
    /// isGoAttack marks a chase and isBackOP a walk back toward oPoint after a ledge ended a chase;
    /// act tests isBackOP first, so returning wins over chasing.
    /// </summary>
    private bool isGoAttack;
    private bool isReadyAttack;
    private bool isBackOP;

    public GameObject Skill_huluan;
    public Slider sliderHp;
    public Slider sliderHp2;
    public StateName state;
    public Animation playerAnimation;
    public Transform centerPosition;
    public Transform oPoint;
    public MyActor.enemyType CurEnemyType;
    /// <summary>
    /// Animation clip playback speeds; aSpeed_RunAttack replaces the Run clip speed while chasing,
    /// and aSpeed_Run restores it.
    /// </summary>
    public float aSpeed_Idle = 1, aSpeed_Run = 1, aSpeed_RunBack = 2, aSpeed_RunAttack = 1.5f, aSpeed_Die = 1, aSpeed_Attack = 1, aSpeed_UnderAttack = 1;
    private GameObject m_mesh;
    private bool isDead = false;
    /// <summary>
    /// isFlash and flashCount drive the blink after death; timeCount counts chase frames for
    /// re-aiming.
    /// </summary>
    private bool isFlash = false;
    int flashCount = 0;
    int bearDir = 1;
    int timeCount = 0;
    bool isDestroy;
    bool isAttack;

    Ray ray;
    /// <summary>
    /// Mask holding only the Map layer, so the rays in SampleHeight hit ground geometry and pass
    /// through other layers.
    /// </summary>
    int groundLaskLayer;
    Vector2 tempHP = Vector2.zero;

    void Awake()
    {

    }
    /// <summary>
    /// 猴子出生的方法
    /// </summary>
    public override void InitFunc()
    {
        tag = "Enemy";
        // Enabled again because entering Die can disable the controller.
        controller = GetComponent<CharacterController>();
        controller.enabled = true;

        resetIdleTime();
        resetRunTime();
        initAnimationSpeed();
        groundLaskLayer = LayerMask.GetMask("Map");

        // Every stat comes from the same eData_4 row, chosen by the current map id; hp starts as
        // the integer part of hpMax.
        hpMax = MyEnemyData.instance.eData_4.dataArray[GameRunSetting.getMapId()].Hp;
        hp = (int)hpMax;
        att = MyEnemyData.instance.eData_4.dataArray[GameRunSetting.getMapId()].Attack;
        bodyAtt = MyEnemyData.instance.eData_4.dataArray[GameRunSetting.getMapId()].Bodyhit;
        readtAttTimeMax = MyEnemyData.instance.eData_4.dataArray[GameRunSetting.getMapId()].Attackwait;
        score = MyEnemyData.instance.eData_4.dataArray[GameRunSetting.getMapId()].Score;
        score_JiLv = MyEnemyData.instance.eData_4.dataArray[GameRunSetting.getMapId()].Jinbidiaolv;

        // hpMax is a float, so this is a fraction; for example, hp 30 of hpMax 120 gives 0.25.
        // Both bars start full.
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;
        resetAttTime();
        // Child index 1 must be the visible mesh: its material is tinted on hits, and the object
        // is toggled for the death blink.
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        // Assigned directly because setState refuses to leave Die, so this is the only way a
        // reused enemy starts over in Idle.
        state = StateName.Idle;
        isDestroy = false;
    }

    private void initAnimationSpeed()
    {
        // Clips are looked up by enemyname plus the state name, for example En13_Run; the
        // Animation component needs clips with those names, or setting speed fails on a null
        // state.
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, attBox);

        // Calling the ledge checks here draws their ground rays in the editor whenever a ray hits.
        isDownRight();
        isDownLeft();
    }

    private void resetIdleTime()
    {
        // With float bounds, Random.Range can return any value between the two ends, for example 4
        // to 6 seconds.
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

    public void randomDir()
    {
        // With int bounds the upper limit is excluded, so this picks 0 or 1 evenly and maps it to
        // left or right.
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }

    void Start()
    {
        InitFunc();
        // The player is fetched again every Update, so a missing player here only logs an error.
        m_playerController = GameManager.CurPigController;
        if (!m_playerController)
        {
            Debug.LogError("bear0 can not be found!");
        }
        GameManager.Instance.myEnemyList.Add(this);
    }

    void Update()
    {
        if (LevelControl._Instance.isPause)
            return;

        // Refreshed every frame so the enemy always acts on the controller GameManager currently
        // holds.
        m_playerController = GameManager.CurPigController;
        act();
        // During the early guide steps (guideProgress below 3) the enemy neither moves nor chases.
        if(FrameworkInit.Instance.isShowGuide && GameData.guideProgress <3){
		
        }else
            move();
        // The bar sits 1.5 units above the body top in anchored coordinates; for example, local y
        // 2 and scale y 1 give 4.5.
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y + 1.5f);
        sliderHp.rectTransform()
            .anchoredPosition = tempHP;
        // The bar scale is 0.02 times the enemy scale.
        sliderHp.rectTransform().localScale = transform.localScale * 0.01f * 2;
        // sliderHp2 is a trailing bar that drains by hpDownSpeed per frame until it meets
        // sliderHp; the Die state waits for it to reach zero before removal starts.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }

        if(FrameworkInit.Instance.isShowGuide && GameData.guideProgress <3){
		
        }else if (m_playerController != null)
        {
            // A chase starts only when the enemy is alive and neither returning nor already
            // chasing. Otherwise, a player outside attBox cancels any chase and restores the
            // normal Run clip speed.
            if (!isBackOP && !isGoAttack && hp > 0)
            {
                if (collisionsTime > 0)
                {
                    collisionsTime = collisionsTimeMax;
                    if (MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
                    {
                        isGoAttack = true;
                        // The enemy faces whichever side of centerPosition the player stands on.
                        if (centerPosition.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                        setAnimationSpeed(StateName.Run, aSpeed_RunAttack);
                        // While buffTime is positive, the enemy is marked as chasing but does not
                        // switch to Run.
                        if (buffTime <= 0)
                            setState(StateName.Run);
                    }
                }
            }
            else if (!MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
            {
                setAnimationSpeed(StateName.Run, aSpeed_Run);
                isGoAttack = false;
            }
        }
        // Frame-based blink: the mesh toggles every 5 frames, giving five hide-and-show cycles by
        // frame 50, and delete runs on frame 51.
        if (isDead)
        {
            flashCount++;
            if (flashCount % 5 == 0)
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
            if (flashCount > 50)
            {
                delete();
            }
        }
    }

    private void act()
    {
        // In the guide phase only death handling runs, the same as the Die case below.
        if (FrameworkInit.Instance.isShowGuide && GameData.guideProgress < 3)
        {
            if (state == StateName.Die)
            {
                // This runs on every frame the enemy stays in Die.
                ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
                // isDestroy makes this a one-shot step: the blink starts only once the trailing
                // bar has drained to zero.
                if (sliderHp2.value <= 0 && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                }
                dieMove();
            }
            return;
        }
        if (isReadyAttack)
        {
            readyAttTime -= Time.deltaTime;
            if (readyAttTime <= 0)
            {
                readyAttTime = readtAttTimeMax;
                setState(StateName.Attack);
            }
        }
        // Runs before the state switch, so attPlayerb is called in any state whenever the living
        // enemy has the player within attRadius.
        attLogic();

        switch (state)
        {
            // When idle time ends, a ledge on the facing side turns the enemy away; otherwise it
            // picks a random side. It then runs, chasing at once if the player is inside attBox.
            case StateName.Idle:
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
                    else
                        randomDir();
                    resetIdleTime();
                    if (m_playerController != null && MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
                    {
                        isGoAttack = true;
                        setAnimationSpeed(StateName.Run, aSpeed_RunAttack);
                    }
                    setState(StateName.Run);

                }
                break;
            case StateName.Run:

                // Returning moves at speedBack until x reaches or passes oPoint on the facing
                // side; for example, facing -1 from x 3 with oPoint at x 0, it stops once x <= 0,
                // then idles.
                if (isBackOP)
                {
                    velocity.x = speedBack;
                    velocity.x *= dir;
                    if (dir == -1)//朝左边
                    {
                        if (this.gameObject.transform.position.x <= oPoint.position.x)
                        {
                            isBackOP = false;
                            setState(StateName.Idle);
                            setAnimationSpeed(StateName.Run, aSpeed_Run);
                        }
                    }
                    else if (dir == 1)
                    {
                        if (this.gameObject.transform.position.x >= oPoint.position.x)
                        {
                            isBackOP = false;
                            setState(StateName.Idle);
                            setAnimationSpeed(StateName.Run, aSpeed_Run);
                        }
                    }
                }
                else if (isGoAttack)
                {
                    // Chasing: a ledge ahead ends the chase, turns the enemy around and starts the
                    // return to oPoint. The early return skips the rest of act for this frame.
                    velocity.x = speedPursuit;
                    velocity.x *= dir;
                    if (isDownLeft())
                    {
                        isGoAttack = false;
                        isBackOP = true;
                        setDir(1);
                        return;
                    }
                    else if (isDownRight())
                    {
                        isGoAttack = false;
                        isBackOP = true;
                        setDir(-1);
                        return;
                    }

                    // Re-aims at the player every 60 chase frames, roughly once a second at 60
                    // fps, instead of every frame.
                    timeCount++;
                    if (timeCount % 60 == 0 && m_playerController != null)
                    {

                        if (centerPosition.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                    }
                }
                else
                {
                    // Patrol walks at speed, and runDone switches to Idle at a ledge or when
                    // runTime ends.
                    velocity.x = speed;
                    velocity.x *= dir;
                    runTime -= Time.deltaTime;
                    runDone();
                }
                break;
            case StateName.Die:
                ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
                if(sliderHp2.value <= 0 && !isDestroy){
                    isDestroy = true;
                    isDead = true;
                }
                dieMove();
                break;
            // The attack finishes when its clip stops playing, and attDone returns the enemy to
            // Idle.
            case StateName.Attack:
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
            // Knockback slides at enmeyUnAttSpeed opposite to the facing direction while the hit
            // clip plays, then resumes the chase.
            case StateName.UnderAttack:
                velocity.x = enmeyUnAttSpeed;
                velocity.x *= -dir;
                if (!playerAnimation.isPlaying)
                {
                    isGoAttack = true;
                    setState(StateName.Run);
                }
                break;
            default:
                break;
        }
    }

    private void DestroyByClone(){
		
    }

    private void attLogic()
    {
        if (hp > 0 && m_playerController != null && Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attRadius)
        {
            attPlayerb();
        }
    }

    private void setState(StateName statename)
    {
        // Die is terminal: once set, no later call changes the state or the animation.
        if(state== StateName.Die)
            return;
        state = statename;
        setAnimation(statename);
        // Any state change clears isAttack, which attStart and attEnd otherwise set and clear.
        isAttack = false;
        switch (statename)
        {
            case StateName.Idle:
                velocity.x = 0;
                resetRunTime();
                break;
            case StateName.Run:
                break;
            case StateName.Die:
                // In Die the controller shrinks to zero height and radius, with its center 10
                // units along z, and it is disabled unless isDieFly is set.
                Die();
                if(!isDieFly)
                    controller.enabled = false;
                controller.height = 0;
                controller.radius = 0;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;
            case StateName.Attack:
                velocity.x = 0;
                break;
            case StateName.UnderAttack:
                break;
            default:
                break;
        }
    }

    private void setAnimation(StateName statename)
    {
        if (playerAnimation)
        {
            // Crossfades over 0.1 s to the clip named enemyname plus the state, for example
            // En13_Attack.
            playerAnimation.CrossFade(enemyname + statename + string.Empty, 0.1f);
        }
    }

    private void setAnimationSpeed(StateName statename, float speed)
    {
        playerAnimation[enemyname + statename + string.Empty].speed = speed;
    }
    public override void setDir(int d)
    {
        // Faces -x for -1 or +x for 1 by a yaw of -90 or 90; any other value is stored without
        // rotating.
        dir = d;
        if (dir == -1)
        {
            this.gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else if (dir == 1)
        {
            this.gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }

    public void runDone()
    {
        // A ledge ahead or an expired runTime returns the enemy to Idle.
        if (isDownLeft())
        {
            setState(StateName.Idle);
        }
        else if (isDownRight())
        {
            setState(StateName.Idle);
        }
        if (runTime <= 0)
        {
            setState(StateName.Idle);
            resetRunTime();
        }
    }

    public void attStart()
    {
        isAttack = true;
    }

    public void attEnd()
    {
        isAttack = false;
    }

    public void attDone()
    {
        // Clears every attack flag before Idle, so the chase does not resume straight away.
        isAttack = false;
        isGoAttack = false;
        isReadyAttack = false;
        setState(StateName.Idle);
    }

    /// <summary>
    /// 受到角色攻击
    /// </summary>
    /// <param name="bearAtk"></param>
    /// <param name="dis"></param>
    /// <param name="attPower"></param>
    /// <param name="isDir"></param>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower,bool isDir)
    {
        // Dead enemies ignore hits, and without a player the facing check cannot be made, so the
        // hit is dropped.
        if (hp <= 0)
        {
            return;
        }
        if (m_playerController == null)
        {
            return;
        }
        int side = m_playerController.IsAtLeftOf(transform.position);
        bearDir = m_playerController.getDir();

        // side is which side the player stands on and bearDir the way the player faces, so with
        // isDir set the hit lands only when the player faces this enemy.
        if (isDir)
        {
            if (side == -1)
            {
                if (bearDir == 1)
                {

                }
                else
                {
                    return;
                }
            }
            else if (side == 1)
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

        // A killing hit clamps hp to 0, enters Die, counts the kill and drops loot. A non-fatal
        // hit during Attack only lowers hp, so the attack is not interrupted.
        hp -= bearAtk;
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            hp = 0;
            setState(StateName.Die);

            GameRunSetting.setAddNum_killEnemy();

            DropItem();
        }
        else if (state != StateName.Attack)
        {
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        // The damage number shows for fatal and non-fatal hits alike.
        showAttNum(bearAtk);
    }

    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(name + " is underattack by skill");
        // The skill hit pops the enemy upward with a vertical speed of 3.
        velocity.y = 3;
        int damage = 0;
        // Damage depends on enemy type: Ordinary loses all of hpMax, Elite half and Boss a
        // quarter. For hpMax 200 that is 200, 100 or 50; any other type takes 0.
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                damage = (int)hpMax;
                break;
            case MyActor.enemyType.Elite:
                damage = (int)(hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:
                damage = (int)(hpMax * 0.25f);
                break;
            default:
                break;
        }
        hp -= damage;
        showAttNum(damage);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
            GameRunSetting.setAddNum_killEnemy();
            DropItem();
        }
    }

    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
        {
            return;
        }
        // UnderAttack is entered before the damage, so a killing blow passes through it and then
        // switches to Die.
        setState(StateName.UnderAttack);
        hp -= damage;
        showAttNum(damage);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
            GameRunSetting.setAddNum_killEnemy();
            DropItem();
        }
    }

    private void unAttChangedColor()
    {
        // Tints the material red over 0.1 s, then back to white over 0.1 s, as one DOTween
        // sequence.
        DG.Tweening.Sequence mySequence = DG.Tweening.DOTween.Sequence();
        mySequence.Append(m_material.DOColor(Color.red, 0.1f));
        mySequence.Append(m_material.DOColor(Color.white, 0.1f));

        mySequence.Play();
    }

    public override  void UnderAtcByPetSkill()
    {
        if (hp <= 0)
            return;
        base.UnderAtcByPetSkill();
       
    }

    private void Die()
    {

    }

    /// <summary>
    /// 掉落物品
    /// </summary>
    private void DropItem()
    {
        // Kill progress is recorded in GameData before the drop roll, so it counts even when no
        // coin drops.
        GameData.Instance.setRenwu(2, 1);
        GameData.Instance.setChengjiu(0, 1);

        // score_JiLv works as a percent chance: Random.Range(0, 100) yields 0 to 99, so a value of
        // 30 drops coins 30 times in 100.
        if (Random.Range(0, 100) < score_JiLv)
        {
            Obj_poolManager.instance.addJinBi(transform.position, score);
        }
    }

    public float SampleHeight(Vector3 point)
    {
        // Casts down from one unit above point for at most 10 units against Map only, returning
        // the hit distance, or 999 when nothing is hit.
        Vector3 p = point;
        p.y++;
        ray.origin = p;
        ray.direction = Vector3.down;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit,10,groundLaskLayer))
        {
            Debug.DrawLine(p, hit.point);
            return hit.distance;
        }
        return 999;
    }

    private bool isDownLeft()
    {
        if (dir == -1)
        {
            // Any drop deeper than 1 unit below the enemy, 2 units ahead, counts as a ledge,
            // because the ray starts 1 unit up and must travel more than 2. Only the facing side
            // is checked.
            return SampleHeight(transform.position + Vector3.left*2) > 2;
            
        }
        return false;
    }

    private bool isDownRight()
    {
        if (dir == 1)
        {
            return SampleHeight(transform.position + Vector3.right*2) > 2;
        }
        return false;
    }

    public void OnDestroy()
    {
        // Unity calls this on destruction; for non-clones, Reset clears the list entry and the
        // references.
        if (!isClone)
        {
            Reset();
        }
    }

    public void Reset()
    {
        setState(StateName.Idle);
        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        }
        isDestroy = false;
        m_playerController = null;
        controller = null;
        sliderHp = null;
        sliderHp2 = null;
        oPoint = null;
        playerAnimation = null;
    }

    internal void SkillAttack()
    {
        // Sets buffTime to 1, which stops Update from switching to Run when the player is sighted.
        buffTime = 1.0f;
    }

    private void delete()
    {
        // Blink state is cleared first; for a non-clone the whole parent object is destroyed.
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (isClone)
        {
        	//小兵被克隆了
        }
        else
        {
            Debug.Log("删除普通怪");
            Object.Destroy(this.transform.parent.gameObject, 0f);
        }
    }
     
    /// <summary>
    /// Like UnderAttack, a fire kill gives the kill count and the drop.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }
        // Unlike UnderAttack, no facing check and no player are required.
        hp -= att;
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
            GameRunSetting.setAddNum_killEnemy();
            DropItem();
        }
        else if (state != StateName.Attack)
        {
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }

        showAttNum(att);
    }

/// <summary>
/// 定义怪物的状态
/// </summary>
    public enum StateName
    {
        /// <summary>
        /// The member names form the animation clip names, so renaming a member means renaming its
        /// clip.
        /// </summary>
        Idle,
        Run,
        Die,
        Attack,
        UnderAttack
    }
}
