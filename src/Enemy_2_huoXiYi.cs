/*
 * Drives one patrolling enemy as a five-state machine that Update advances each frame unless the
 * level is paused. It idles and wanders for random times and turns back at ledges found by
 * downward raycasts. When the player enters a detection box it gives chase, stops once the player
 * is within reach, waits out a wind-up, and then plays its attack clip; a ledge met mid-chase
 * sends it back toward a return point instead. Several hit methods share the same hp, health bar,
 * kill count and coin drop, and at zero hp it enters Die, which no later state change leaves,
 * flickers, and destroys its parent object. Stats come from per-map data in InitFunc, which Start
 * calls before looking up the player.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Enemy_2_huoXiYi : MyEnemy
{
    public Slider sliderHp;
    public Slider sliderHp2;
    /// <summary>
    /// Changed through setState, which also cross-fades the matching clip and ignores every request
    /// once Die is reached.
    /// </summary>
    public StateName state;
    public Transform centerPosition;
    /// <summary>
    /// After a chase is dropped at a ledge, the enemy walks until its x passes this point's x.
    /// </summary>
    public Transform oPoint;
    private float idleTime;
    private float runTime;
    /// <summary>
    /// isGoAttack marks a chase, isReadyAttack a wind-up before attacking, and isBackOP the walk
    /// back to oPoint.
    /// </summary>
    private bool isGoAttack;
    private bool isReadyAttack;
    private bool isBackOP;
    public Animation playerAnimation;
    public MyActor.enemyType CurEnemyType;

    public enum StateName
    {
        Idle,
        Run,
        Die,
        Attack,
        UnderAttack
    }

    /// <summary>
    /// attBody is the radius of body contact, attRadius the reach along x that ends a chase, and
    /// attBox the size of the detection box, all centered on centerPosition.
    /// </summary>
    public float attBody = 1.6f;
    public float attRadius = 1.6f;
    public Vector3 attBox = Vector3.zero;
    public float speed = 1f;
    public float speedPursuit = 2f;
    public float speedBack = 1.5f;
    private float idleTimeMin = 4f;
    private float idleTimeMax = 6f;
    public float runTimeMin = 2f;
    public float runTimeMax = 4f;
    /// <summary>
    /// Wind-up seconds; InitFunc replaces the inspector value with the map's Attackwait.
    /// </summary>
    public float readtAttTimeMax = .5f;
    private float readyAttTime = .5f;
    private float collisionsTime = 1f;
    private float collisionsTimeMax = 1f;
    public float aSpeed_Idle = 1f;
    public float aSpeed_Run = 1f;
    public float aSpeed_RunBack = 2f;
    public float aSpeed_RunAttack = 1.5f;
    public float aSpeed_Die = 1f;
    public float aSpeed_Attack = 1f;
    public float aSpeed_UnderAttack = 1f;

    private int bearDir = 1;
    private Vector2 tempHP = Vector2.zero;
    private GameObject m_mesh;
    private bool isDead;
    private bool isFlash;
    /// <summary>
    /// Frames counted since the death flicker began.
    /// </summary>
    private int flashCount;
    public GameObject eff_fire;

    private void Awake()
    {
    }

    public EnemyAttBox enemyAttBox;
    private int timeCount;
    private bool isDestroy;
    private bool isAttack;
    
    public override void InitFunc()
    {
        tag = "Enemy";
        controller = this.GetComponent<CharacterController>();
        controller.enabled = true;
        resetIdleTime();
        resetRunTime();
        initAnimationSpeed();
        groundLaskLayer = LayerMask.GetMask("Map");
        
        // Every stat is read from the same eData_2 row, chosen by the current map id; hp is hpMax
        // truncated to an int.
        hpMax = MyEnemyData.instance.eData_2.dataArray[GameRunSetting.getMapId()].Hp;
        hp = (int)hpMax;
        att = MyEnemyData.instance.eData_2.dataArray[GameRunSetting.getMapId()].Attack;
        bodyAtt = MyEnemyData.instance.eData_2.dataArray[GameRunSetting.getMapId()].Bodyhit;
        readtAttTimeMax = MyEnemyData.instance.eData_2.dataArray[GameRunSetting.getMapId()].Attackwait;
        score = MyEnemyData.instance.eData_2.dataArray[GameRunSetting.getMapId()].Score;
        score_JiLv = MyEnemyData.instance.eData_2.dataArray[GameRunSetting.getMapId()].Jinbidiaolv;
        enemyAttBox.init(att);
        sliderHp.value = 1;
        sliderHp2.value = 1;
        resetAttTime();
        // Child index 1 supplies both the material tinted on hits and the mesh hidden during the
        // death flicker, so the prefab must keep that child order.
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        // Set directly rather than through setState, so no clip is cross-faded and no Idle side
        // effects run here.
        state = StateName.Idle;
        isDestroy = false;
    }

    private void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attBody);
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, attBox);
        // The ledge probes are called so that any ground hits they find are drawn as lines in the
        // scene view.
        isDownRight();
        isDownLeft();
    }

    void resetIdleTime()
    {
        // Float Random.Range, so each idle lasts between idleTimeMin and idleTimeMax seconds, 4 to
        // 6 by default.
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }

    void resetRunTime()
    {
        runTime = Random.Range(runTimeMin, runTimeMax);
    }

    void resetAttTime()
    {
        readyAttTime = readtAttTimeMax;
    }

    public void randomDir()
    {
        // Integer Random.Range excludes its upper bound, so this yields 0 or 1 with equal odds.
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }

    void Start()
    {
        InitFunc();
        m_playerController = GameManager.CurPigController;

        if (!m_playerController)
        {
            Debug.LogError("bear0 can not be found!");
        }

        GameManager.Instance.myEnemyList.Add(this);
    }

    
    void Update()
    {
        // While paused, nothing advances, the death flicker included.
        if (LevelControl._Instance.isPause)
        {
            return;
        }
        act();
        // During the wind-up, move is skipped so the enemy holds its position.
        if (!isReadyAttack)
        {
            move();
        }
        // Keeps the bar above the body, e.g. local position (3, 1) with a y scale of 1 puts it at
        // (3, 3.5).
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y + 1.5f);
        sliderHp.rectTransform().anchoredPosition = tempHP;
        sliderHp.rectTransform().localScale = transform.localScale * 0.01f * 2;
        // The trailing bar drops by hpDownSpeed each frame until it meets the real one; the Die
        // state waits for it to reach zero.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }

        if (m_playerController != null)
        {
            // New chases start only while alive, neither chasing nor returning.
            if (!isBackOP && !isGoAttack && hp > 0)
            {
                if (collisionsTime > 0)
                {
                    collisionsTime = collisionsTimeMax;
                    if (MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
                    {
                        isGoAttack = true;

                        if (centerPosition.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }

                        setAnimationSpeed(StateName.Run, aSpeed_RunAttack);

                        // While buffTime is positive (SkillAttack sets it to 1), the chase is
                        // flagged but the current state is kept.
                        if (buffTime <= 0)
                        {
                            setState(StateName.Run);
                        }
                    }
                }
            }
            else
            {
                // While chasing, returning or dead, a player outside the box ends the chase and
                // restores the normal run clip speed.
                if (!MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
                {
                    setAnimationSpeed(StateName.Run, aSpeed_Run);
                    isGoAttack = false;
                }
            }
        }

        if (isDead)
        {
            // The mesh is hidden and shown in alternating runs of 5 frames, and delete runs on
            // frame 51.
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

    void act()
    {
        if (isReadyAttack)
        {
            // With the default 0.5 seconds at 60 fps, this wind-up lasts about 30 frames.
            readyAttTime -= Time.deltaTime;

            if (readyAttTime <= 0)
            {
                readyAttTime = readtAttTimeMax;
                setState(StateName.Attack);
            }
        }

        // Body contact is checked in every state, and attLogic's own hp test stops it after death.
        attLogic();

        switch (state)
        {
            case StateName.Idle:
                // The chase ends by switching to Idle, so during the wind-up the idle timer is
                // frozen.
                if (isReadyAttack)
                {
                    return;
                }

                idleTime -= Time.deltaTime;

                if (idleTime <= 0)
                {
                    // isDownLeft can only be true while facing left, so the enemy turns away from
                    // the drop it faces.
                    if (isDownLeft())
                    {
                        //向右走
                        setDir(1);
                    }
                    else if (isDownRight())
                    {
                        //向左走
                        setDir(-1);
                    }
                    else
                    {
                        randomDir();
                    }


                    resetIdleTime();

                    // If the player is in the box when idling ends, the run begins as a chase at
                    // the faster clip speed.
                    if (MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
                    {
                        isGoAttack = true;
                        setAnimationSpeed(StateName.Run, aSpeed_RunAttack);
                    }

                    setState(StateName.Run);
                }


                break;
            case StateName.Run:
                if (isBackOP)
                {
                    velocity.x = speedBack;
                    velocity.x *= dir;
                    // The stop test compares x only in the current direction of travel, which the
                    // ledge handling below sets by turning away from the drop.
                    if (dir == -1)
                    {
                        if (gameObject.transform.position.x <= oPoint.position.x)
                        {
                            isBackOP = false;
                            setState(StateName.Idle);
                            setAnimationSpeed(StateName.Run, aSpeed_Run);
                        }
                    }
                    else if (dir == 1)
                    {
                        if (gameObject.transform.position.x >= oPoint.position.x)
                        {
                            isBackOP = false;
                            setState(StateName.Idle);
                            setAnimationSpeed(StateName.Run, aSpeed_Run);
                        }
                    }
                }
                else if (isGoAttack)
                {
                    velocity.x = speedPursuit;
                    velocity.x *= dir;
                    // A ledge ends the chase, turns the enemy around, and starts the walk back to
                    // oPoint.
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

                    // timeCount counts chase frames, so the enemy re-faces the player only every
                    // 60th frame, about once a second at 60 fps.
                    timeCount++;
                    if (timeCount % 60 == 0)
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

                    // Facing right with center x 0 and attRadius 1.6, a player at x 1.0 gives 1.6
                    // > 1.0 and starts the wind-up; any player x below 1.6 passes this test.
                    if (dir == 1)
                    {
                        if (centerPosition.position.x + attRadius > m_playerController.transform.position.x)
                        {
                            isReadyAttack = true;
                        }
                    }
                    else
                    {
                        if (centerPosition.position.x - attRadius < m_playerController.transform.position.x)
                        {
                            isReadyAttack = true;
                        }
                    }

                    if (isReadyAttack)
                    {
                        // Idle zeroes horizontal speed, and the Idle case then returns early until
                        // the wind-up ends in Attack.
                        setState(StateName.Idle);
                    }
                }
                else
                {
                    velocity.x = speed;
                    velocity.x *= dir;
                    // A wander lasts until runTime runs out or runDone finds a ledge ahead.
                    runTime -= Time.deltaTime;
                    runDone();
                }


                break;
            case StateName.Die:
                // Runs on every Die frame and removes the parent object from the nearby list.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                // isDestroy makes the flicker start once, after the trailing bar has emptied.
                if (sliderHp2.value <= 0 && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                }

                dieMove();
                break;
            case StateName.Attack:
                // The attack ends when the clip stops playing. The fire effect is switched off
                // here, though no script switches it on.
                if (!playerAnimation.isPlaying)
                {
                    eff_fire.SetActive(false);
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
            case StateName.UnderAttack:
                // Knockback opposite to the facing lasts as long as the hit clip, and then the
                // enemy chases.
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

    private void DestroyByClone()
    {
    }

    void attLogic()
    {
        // Example: facing right with center at x 0, a player at (1, 0, 0) is 1 unit away, within
        // attBody 1.6, and on the facing side, so attPlayerb is called.
        if (hp > 0 && Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attBody)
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

    void setState(StateName statename)
    {
        // Die is final, so later calls, including the one in Reset, change nothing.
        if (state == StateName.Die)
        {
            return;
        }

        state = statename;

        setAnimation(statename);

        // Every state change clears isAttack, which attStart sets.
        isAttack = false;

        switch (statename)
        {
            case StateName.Idle:
                velocity.x = 0;
                // Entering Idle stops horizontal motion and draws a fresh run time.
                resetRunTime();
                break;
            case StateName.Run:


                break;
            case StateName.Die:
                Die();
                // Unless isDieFly is set, the controller is disabled; either way its capsule is
                // shrunk to zero and its center moved 10 units forward.
                if (!isDieFly)
                {
                    controller.enabled = false;
                }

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

    void setAnimation(StateName statename)
    {
        if (playerAnimation)
        {
            // Clip names must match the enum names exactly, e.g. StateName.UnderAttack plays the
            // clip "UnderAttack".
            playerAnimation.CrossFade(statename + string.Empty, 0.1f);
        }
    }

    void setAnimationSpeed(StateName statename, float speed)
    {
        // Uses the same naming as setAnimation, so each enum value needs a clip of that name.
        playerAnimation[statename + string.Empty].speed = speed;
    }

    public override void setDir(int d)
    {
        // Turns the model to face along +x or -x; any other value stores dir but leaves the
        // rotation as it was.
        dir = d;
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }

    public void runDone()
    {
        // A ledge ahead stops the wander early.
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
        isAttack = false;
        // Clearing all three flags makes the next Idle a plain wander rather than a wind-up or
        // chase.
        isGoAttack = false;
        isReadyAttack = false;
        setState(StateName.Idle);
    }


    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }

        if (m_playerController == null)
        {
            return;
        }

        // side is which side the player stands on and bearDir the way the player faces, so a
        // directional hit lands only when the player faces this enemy.
        int side = m_playerController.IsAtLeftOf(transform.position);
        // Directional hits need the player facing toward this enemy: one on its left must face 1,
        // one on its right must face -1; any other pairing returns without damage.
        bearDir = m_playerController.getDir();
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

        hp -= bearAtk;
        // The bar shows the remaining share, e.g. 30 of 100 hp gives 0.3.
        sliderHp.value = (float)hp / hpMax;

        if (hp <= 0)
        {
            // Die is set before hp is clamped to 0.
            setState(StateName.Die);
            hp = 0;
            countKill(); //击杀1个火西猪
            DropItem();
        }
        else
        {
            // An ongoing attack is not interrupted; damage still applies but no knockback or tint
            // follows.
            if (state != StateName.Attack)
            {
                setState(StateName.UnderAttack);
                unAttChangedColor();
            }
        }

        // The number is shown even for a killing hit.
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
        velocity.y = 3;
        int damage = 0;
        // With hpMax 100, an Ordinary enemy takes 100 and dies at once, an Elite takes 50 and a
        // Boss 25; any other type takes 0.
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                damage = (int)hpMax;
                break;
            case MyActor.enemyType.Elite:
                damage = (int)(hpMax * .5f);
                break;
            case MyActor.enemyType.Boss:
                damage = (int)(hpMax * .25f);
                break;
            default:
                break;
        }
        // Unlike UnderAttack, hp is not clamped here and can go below zero.
        hp -= damage;
        showAttNum(damage);
        sliderHp.value = (float)hp / hpMax;

        if (hp <= 0)
        {
            setState(StateName.Die);
            countKill();
            DropItem();
        }
    }


    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
        {
            return;
        }
        // The hit state is entered before damage is applied, even during an attack.
        setState(StateName.UnderAttack);
        hp -= damage;
        showAttNum(damage);
        sliderHp.value = (float)hp / hpMax;

        if (hp <= 0)
        {
            setState(StateName.Die);
            countKill();
            DropItem();
        }
    }

    private void unAttChangedColor()
    {
        var seq = DOTween.Sequence();
        // Red for 0.1 s, then back to white over another 0.1 s.
        seq.Append(m_material.DOColor(Color.red, 0.1f));
        seq.Append(m_material.DOColor(Color.white, 0.1f));
        seq.Play();
    }

    public override void UnderAtcByPetSkill()
    {
        if (hp <= 0)
        {
            return;
        }

        base.UnderAtcByPetSkill();
    }

    void Die()
    {
    }

    void DropItem()
    {
        // Integer range 0 to 99, so a score_JiLv of 30 matches 0 to 29 and drops coins with a 30%
        // chance.
        if (Random.Range(0, 100) < score_JiLv)
        {
            Obj_poolManager.instance.addJinBi(transform.position, score);
        }
    }

    private Ray ray;
    int groundLaskLayer;

    public float SampleHeight(Vector3 point)
    {
        Vector3 rayOrigin = point;
        // Starting 1 unit above the point lets the ray find ground slightly higher than the feet.
        rayOrigin.y += 1f;

        ray.origin = rayOrigin;
        ray.direction = Vector3.down;

        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 10, groundLaskLayer))
        {
            Debug.DrawLine(rayOrigin, hitInfo.point);
            // Distance from the raised origin, so ground level with the point gives 1.
            return hitInfo.distance;
        }
        else
        {
            // No Map ground within 10 units counts as a deep drop.
            return 999;
        }
    }

    private bool isDownLeft()
    {
        if (dir == -1)
        {
            // Probes 2 units ahead; above 2 means the ground lies more than 1 unit below the feet,
            // e.g. a hit 3.5 units down is a ledge.
            return SampleHeight(transform.position + Vector3.left * 2) > 2;
        }

        return false;
    }

    private bool isDownRight()
    {
        if (dir == 1)
        {
            return SampleHeight(transform.position + Vector3.right * 2) > 2;
        }

        return false;
    }

    public void OnDestroy()
    {
        // Clones skip the reset.
        if (!isClone)
        {
            Reset();
        }
    }

    public void Reset()
    {
        // Drops this enemy from the nearby list and releases its references, so nothing here
        // should run after Reset.
        setState(StateName.Idle);
        if (ItemSceneController.Instance!=null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);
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
        // Makes the next player detection flag a chase without entering Run.
        buffTime = 1;
    }
    private void delete()
    {
        // Flicker fields are cleared so a clone, which is not destroyed, stops flickering.
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (!isClone)
        {
            Debug.Log("删除普通怪");
            // Destroying the parent also destroys this component, which triggers OnDestroy.
            Destroy(transform.parent.gameObject, 0);
        }
    }

    /// <summary>
    /// Same handling as UnderAttack but with no facing check, so the hit always lands while hp is
    /// above zero.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0) return;
        hp -= att;
        sliderHp.value = (float) hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
            countKill();
            DropItem();
        }
        else
        {
            if (state != StateName.Attack)
            {
                setState(StateName.UnderAttack);
                unAttChangedColor();
            }
        }

        showAttNum(att);
    }
}
