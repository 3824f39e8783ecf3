/*
 * Runs the second boss as a per-frame state machine. Awake puts it in Wait, and Start registers it
 * with the game manager and loads hp and attack values. The set_JoinGame coroutine plays the intro
 * and then moves the boss to Idle. Each Update refreshes the player and calls act, or actScript in
 * scripted mode, then applies gravity and moves the CharacterController. act deals contact damage,
 * works out where the player is, and lets logic cycle logicState through waiting, ranged or near
 * attacks and retreat. The damage methods lower hp, lead to Die or a hit reaction, and may switch
 * the boss into its faster baozou mode.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class Boss2_shuren : MyEnemy {
    public enum StateName
    {
        Idle = 0,
        Die = 1,
        UnderAttack = 2,
        Attack = 3,
        Run = 4,
        MoveBack = 5,
        Skill1 = 6,
        Skill2 = 7,
        Skill3 = 8,
        UnderAttackByPetSkill = 9,
        ShowAttack = 10,
        Wait = 11,
    }
    public string enemyname = "Boss1_";
    protected Bear0Controller m_playerController;
    public Animation playerAnimation;
    public GameObject m_mesh;
    [HideInInspector]
    public StateName state = StateName.Wait;
    public GameObject showSpine;
    public float moveSpeed = 2;
    public float attRadius = 1.6f;
    public float handAttRadius = 0.8f;
    public Vector3 nearAttZone = Vector3.one;
    public Vector3 farAttZone = Vector3.one;
    public int farAttCountMax = 2;//远程攻击最大次数，超过进入近战
    public int nearAttCountMax = 2;//超过次数，逃离
    public float attWaitTimeMax = 1.5f;
    public float waitTimeMax = 1.0f;
    public float moveBackTimeMin = 0.6f;
    public float moveBackTimeMax = 1.2f;
    public float pursuitTimeMax = 6;//追击时间
    public Transform centerPosition;
    public Transform leftHandPos;
    public Transform rightHandPos;
    public Transform skill2Pos;
    public Transform skill3Pos;
    public GameObject skill2Ci;
    public GameObject skill3Ball;

    public float aSpeed_Idle = 1;
    public float aSpeed_Attack = 1;
    public float aSpeed_Die = 1;
    public float aSpeed_Run = 1;
    public float aSpeed_MoveBack = 1;
    public float aSpeed_UnderAttack = 1;
    public float aSpeed_Skill1 = 1;
    public float aSpeed_Skill2 = 1;
    public float aSpeed_Skill3 = 1;
    [Range(0, 100)]
    public int baozouHpBaifenbi = 40;
    [Range(0, 1)]
    public float baozouValue = 0.3f;
    public float baozouSudu = 2;
    public float baozou_Idle = 1;
    public float baozou_Attack = 1;
    public float baozou_Die = 1;
    public float baozou_Run = 1;
    public float baozou_MoveBack = 1;
    public float baozou_UnderAttack = 1;
    public float baozou_Skill1 = 1;
    public float baozou_Skill2 = 1;
    public float baozou_Skill3 = 1;
    /// <summary>
    /// Multiplier on every logic timer: direction update, wait and attack delay. It stays 1 until
    /// baozou mode sets it to baozouValue; with 0.3, an attWaitTimeMax of 1.5 becomes 0.45 seconds.
    /// </summary>
    private float baozouCD = 1f;
    public int lianXuAiDaFanji = 3;
    private Vector2 tempHP = Vector2.zero;

    private int farAttCount = 0;
    private int nearAttCount = 0;
    /// <summary>
    /// Shared delay timer for attacks in both phase 1 and phase 2; it resets only when an attack
    /// fires.
    /// </summary>
    private float attFarWaitTime;
    private float waitTime;
    private float moveBackTime;
    private float pursuitTime;
    public int[] attOrder;
    private int attCount = 0;
    private bool isDead = false;
    private bool isFlash = false;
    private int flashCount = 0;
    /// <summary>
    /// Phase of logic. 0 waits before running, 1 is the ranged phase counted by farAttCount, and 2
    /// is the near phase with a pursuit timer that ends in MoveBack and returns to 0.
    /// </summary>
    private int logicState = 0;
    /// <summary>
    /// Counts non-lethal bear and skill hits; it resets only when it exceeds lianXuAiDaFanji and
    /// starts Skill1.
    /// </summary>
    private int lianXuAiDaCount = 0;
    private float dirUpdateTimeMax = 1;
    private float dirUpdateTime = 0;
    [Range(0, 1)]
    public float dazhaofeixuebaifenbi = 0.1f;
    private bool isBaozou = false;

    /// <summary>
    /// Holds the ball between skill3ReadyBall and skill3Shoot.
    /// </summary>
    private GameObject ball;
    public Vector3 ciSacle = Vector3.one;
    private Vector3 tempBallPos = Vector3.zero;
    /// <summary>
    /// Set by skill3SavePlayerPos so that skill3ReadyBall keeps the earlier aim point instead of
    /// sampling the player again.
    /// </summary>
    private bool isSaveBallPos;

    public float joinTime = 1;

    public void OnDrawGizmos()
    {
        if (centerPosition==null)
        {
            return;
        }

        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, nearAttZone);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(leftHandPos.position,handAttRadius);

        Gizmos.DrawWireSphere(rightHandPos.position, handAttRadius);

        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(centerPosition.position, farAttZone);
    }
    void Awake()
    {
        tag = "Enemy";

        controller = GetComponent<CharacterController>();

        // initAnimationSpeed looks up a clip named enemyname plus each state name, so all those
        // clips must exist on playerAnimation before Awake runs.
        initAnimationSpeed();
        resetMoveTime();
        resetMoveBackTime();

        setDir(-1);
        state = StateName.Wait; //一开始等玩家走进区域
        setState(state);
    }
    private void init()
    {
        int i = 0;
        // Map id 17 selects entry 0 of the boss2 data arrays; every other map selects entry 1.
        if (GameRunSetting.getMapId() == 17)
        {  
            i = 0;
        }
        else
        {
            i = 1;
        }
		hp = BossDataAll.instance.boss2_hp[i];
		// hpMax is fixed here from the starting hp and later drives the HP bar, the baozou
		// threshold and the 99999 damage case.
		hpMax = hp;
		att = BossDataAll.instance.boss2_attackHit[i];
		bodyAtt = BossDataAll.instance.boss2_bodyHit[i];

    }
    public void Start()
    {
        GameManager.Instance.myEnemyList.Add(this);
        init();
    }

    private void initAnimationSpeed()   //动画帧和动画
    {
        setAnimationSpeed(StateName.Idle,aSpeed_Idle);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.MoveBack, aSpeed_MoveBack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
        setAnimationSpeed(StateName.Skill1, aSpeed_Skill1);
        setAnimationSpeed(StateName.Skill2, aSpeed_Skill2);
        setAnimationSpeed(StateName.Skill3, aSpeed_Skill3);
    }
    private void initAnimationSpeedBaozou()    //暴走动画
    {
        setAnimationSpeed(StateName.Idle, baozou_Idle);
        setAnimationSpeed(StateName.Attack, baozou_Attack);
        setAnimationSpeed(StateName.Die, baozou_Die);
        setAnimationSpeed(StateName.Run, baozou_Run);
        setAnimationSpeed(StateName.MoveBack, baozou_MoveBack);
        setAnimationSpeed(StateName.UnderAttack, baozou_UnderAttack);
        setAnimationSpeed(StateName.Skill1, baozou_Skill1);
        setAnimationSpeed(StateName.Skill2, baozou_Skill2);
        setAnimationSpeed(StateName.Skill3, baozou_Skill3);
    }
    private void resetMoveTime()
    {
    }
    private void resetMoveBackTime()
    {
        moveBackTime = Random.Range(moveBackTimeMin, moveBackTimeMax);
    }
    void Update()
    {
        // While paused nothing runs, including gravity and the death blinking.
        if (LevelControl._Instance.isPause)
        {
            return;
        }
        // Fetched every frame, so the boss always targets whichever player controller is current.
        m_playerController = GameManager.CurPigController;
        if (m_playerController == null)
        {
            Debug.LogError("m_playerController is null");
            return;
        }

        if (isScript) actScript();
        else act();

            // Gravity accumulates every frame, dead or alive; only the move below is skipped once
            // hp reaches 0.
            velocity.y -= gravity * Time.deltaTime;
        tempMove.Set(velocity.x, velocity.y, 0);
        if (hp > 0)
        {
            // A positive buffTime pins horizontal speed to 0 before moving.
            if (buffTime > 0)
            {
                buffTime -= Time.deltaTime;
                velocity.x = 0;
                if (buffTime <= 0)
                {
                }
            }
            controller.Move(tempMove * Time.deltaTime);
        }
        if (controller.isGrounded)
        {
            // On the ground the fall speed is reset to one frame of gravity, which keeps a small
            // downward push so that isGrounded stays true on the next frame.
            velocity.y = -gravity * Time.deltaTime;
        }
        if (isDead)
        {
            flashCount++;
            // Toggles mesh visibility every 5 frames so the dying boss blinks.
            if (flashCount % 5 == 0)
                isFlash = !isFlash;
            if(isFlash)
                m_mesh.SetActive(false);
            else
                m_mesh.SetActive(true);
            // On the first dead frame, before the parent is destroyed, the coin shower and the exit
            // opening fire once.
            if (flashCount == 1)
            {
               BossMoney.instance.play();
               
                Boss_2_Shureni_Box.instance.openShiMen();
            }
        }
    }
    private void actScript()
    {
        switch (state)
        {
            case StateName.Run:
                // In scripted mode only Run and Idle set velocity; other states leave it
                // unchanged.
                velocity.x = moveSpeed * dir;
                break;
            case StateName.Idle:
                velocity = Vector2.zero;
                break;
            default:
                break;
        }
    }
    private void act()
    {

        // Contact damage runs in every state except Die, Wait included. It repeats on each frame
        // the player stays within the body radius or either hand radius.
        if (Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attRadius)
            attPlayer();
        else if (Vector3.Distance(m_playerController.transform.position, leftHandPos.position) <= handAttRadius)
            attPlayer();
        else if (Vector3.Distance(m_playerController.transform.position, rightHandPos.position) <= handAttRadius)
            attPlayer();

        bool isNear = false, isFar = false;
        // isNear means the player is inside the nearAttZone box around centerPosition. isFar means
        // the player is more than 2 units above the boss's origin, and that is what triggers the
        // ranged Skill3.
        if (MyTools.collisions(centerPosition.position, nearAttZone, m_playerController.transform.position))
            isNear = true;

        //判断玩家是否在自己上方
        if (transform.position.y + 2.0f < m_playerController.transform.position.y)
            isFar = true;


        switch (state)
        {
            case StateName.Idle:
                velocity.x = 0;
                // After an attack ends in Idle, the boss resumes running unless it can attack from
                // where it stands: in phase 1 when the player is above it, in phase 2 when the
                // player is in nearAttZone.
                switch (logicState)
                {
                    case 1:
                        if (!isFar)
                            setState(StateName.Run);
                        break;
                    case 2:
                        if (!isNear)
                            setState(StateName.Run);
                        break;
                    default:
                        break;
                }
                logic(isNear, isFar);
                break;
            case StateName.Run:
                velocity.x = moveSpeed * dir;
                logic(isNear, isFar);
                break;
            case StateName.MoveBack:
                // Retreats opposite to its facing for a random moveBackTime, then rerolls that
                // time and idles.
                velocity.x = moveSpeed * -dir;
                moveBackTime -= Time.deltaTime;
                if (moveBackTime <= 0)
                {
                    resetMoveBackTime();
                    setState(StateName.Idle);
                }
                break;

            case StateName.Die:
                // Once the death clip finishes, the parent object is scheduled for destruction
                // after 1 second, and isDead starts the blinking and rewards in Update.
                if (!playerAnimation.isPlaying)
                {
                    ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);   //场景内所有物品
                    Destroy(transform.parent.gameObject, 1.0f);
                    isDead = true;
                }
                break;
            case StateName.UnderAttack:
                // A hit reaction returns to Idle when its clip ends, and logic then resumes from
                // the current logicState.
                velocity.x = 0;
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Attack:
            case StateName.Skill1:
            case StateName.Skill2:
            case StateName.Skill3:
                // Attacks and skills stand still and return to Idle as soon as their clip stops
                // playing.
                velocity.x = 0;
                if (!playerAnimation.isPlaying) //判断动画
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttackByPetSkill:
                // buffTime was set to 4 by setState, and Idle resumes when it runs out.
                buffTime -= Time.deltaTime;
                if (buffTime <= 0)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Wait:
                break;
            case StateName.ShowAttack:
                if (!playerAnimation.isPlaying)
                {
                    showBossInfor();
                    setState(StateName.Wait);
                }
                break;
            default:
                break;
        }

    }
    private void nearAtt()
    {
        // attOrder must hold at least one entry. Its values pick the move: 0, 1 and 2 map to
        // Attack, Skill1 and Skill2, and anything else maps to Attack. With attOrder {0, 2, 1} the
        // moves are Attack, Skill2, Skill1, then the cycle repeats.
        switch (attOrder[attCount])
        {
            case 0:
                setState(StateName.Attack);
                break;
            case 1:
                setState(StateName.Skill1);
                break;
            case 2:
                setState(StateName.Skill2);
                break;
            default:
                setState(StateName.Attack);
                break;
        }
        attCount++;
        if (attCount >= attOrder.Length)
        {
            attCount = 0;
        }
    }
    private void logic(bool isNear, bool isFar)
    {
        // Facing turns toward the player only every dirUpdateTimeMax*baozouCD seconds, so the boss
        // keeps running its old way for a while after the player crosses over it. Equal x faces
        // right.
        dirUpdateTime += Time.deltaTime;
        if (dirUpdateTime > dirUpdateTimeMax*baozouCD)   //方向更新
        {
            dirUpdateTime = 0;
            if (m_playerController.transform.position.x < transform.position.x)
            {
                setDir(-1);
            }
            else
            {
                setDir(1);
            }
        }
        switch (logicState)
        {
            case 0:
                // Phase 0: after waitTimeMax*baozouCD seconds spent in Idle or Run, the boss
                // starts running and enters phase 1.
                waitTime += Time.deltaTime;
                if (waitTime > waitTimeMax*baozouCD)
                {
                    waitTime = 0;
                    logicState = 1;
                    setState(StateName.Run);

                }
                break;
            case 1:
                // Once past the delay, the boss attacks on the first frame the player is above it
                // (Skill3) or inside nearAttZone (nearAtt). Both kinds of attack count toward
                // farAttCount.
                attFarWaitTime += Time.deltaTime;
                if (attFarWaitTime > attWaitTimeMax* baozouCD)     //远程
                {
                    if (isFar)
                    {
                        attFarWaitTime = 0;
                        farAttCount++;
                        setState(StateName.Skill3);
                    }
                    else if (isNear)
                    {
                        attFarWaitTime = 0;
                        farAttCount++;
                        nearAtt();
                    }
                }
                // With farAttCountMax 2, the second attack in phase 1 moves to phase 2 with
                // farAttCount cleared.
                if (farAttCount >= farAttCountMax)  //近战之后就追人
                {
                    farAttCount = 0;
                    logicState = 2;
                }
                break;
            case 2:
                attFarWaitTime += Time.deltaTime;
                if (attFarWaitTime > attWaitTimeMax * baozouCD)    //近战
                {
                    if (isFar)
                    {
                        attFarWaitTime = 0;
                        // Skill3 here still increments farAttCount, which phase 2 does not read,
                        // so the count carries into the next phase 1.
                        farAttCount++;
                        setState(StateName.Skill3);
                    }
                    else if (isNear)
                    {
                        attFarWaitTime = 0;
                        nearAttCount++;
                        nearAtt();
                    }
                }
                // Reaching nearAttCountMax sets pursuitTime to its limit, so the deltaTime added
                // next pushes it over and the phase ends this frame. Otherwise phase 2 lasts
                // pursuitTimeMax seconds of time spent in Idle or Run, for example 6.
                if (nearAttCount >= nearAttCountMax)
                {
                    pursuitTime = pursuitTimeMax;
                }
                pursuitTime += Time.deltaTime;
                if (pursuitTime > pursuitTimeMax)
                {
                    nearAttCount = 0;
                    pursuitTime = 0;
                    logicState = 0;
                    // Ending phase 2 clears its counters, returns to phase 0 and retreats.
                    setState(StateName.MoveBack);
                }
                break;
            default:

                break;
        }
    }
    private void setAnimationSpeed(StateName statename,float speed)
    {
        // Clip names are enemyname plus the enum name, for example "Boss1_Skill3" with the default
        // prefix.
        playerAnimation[enemyname + statename  + ""].speed = speed;
    }
    public void setState(StateName statename)
    {
        // state is assigned before setAnimation, which checks the new state.
        state = statename;
        setAnimation(statename);
        switch (statename)
        {
            case StateName.Idle:
                velocity.x = 0;
                break;
            case StateName.Die:
                // Die starts the death camera and records progress. Disabling the controller stops
                // all further movement and collision.
                Die();
                controller.enabled = false;
                velocity.x = 0;
                break;
            case StateName.UnderAttack:
                break;
            case StateName.Attack:
                break;
            case StateName.Run:
                break;
            case StateName.MoveBack:
                break;
            case StateName.Skill1:
                break;
            case StateName.Skill2:
                break;
            case StateName.Skill3:
                break;
            case StateName.UnderAttackByPetSkill:
                velocity.x = 0;
                // Holds the pet-skill stun for 4 seconds, counted down in act.
                buffTime = 4;
                break;
            default:
                break;
        }
    }
    private void setAnimation(StateName statename)
    {
        // Entering UnderAttackByPetSkill starts no crossfade, so the clip already playing
        // continues.
        if (state != StateName.UnderAttackByPetSkill)
        {
            if (playerAnimation)
            {
                playerAnimation.CrossFade(enemyname + statename + "", 0.1f);
            }
        }
    }
    public override void setDir(int d)
    {
        dir = d;
        // Only -1 and 1 rotate the model; other values change dir without turning it.
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }
    private void updateBaozouState()     //暴走
    {
        if (!isBaozou)
        {
            // Triggers once, when hp falls below baozouHpBaifenbi percent: 390 of 1000 gives 39,
            // which is under 40. The speed and timer changes are permanent because isBaozou blocks
            // re-entry.
            if (hp / hpMax * 100 < baozouHpBaifenbi)
            {
                isBaozou = true;
                baozouCD = baozouValue;
                moveSpeed *= baozouSudu;
                initAnimationSpeedBaozou();
            }
        }
    }
    public override void UnderAttack(int bearAtk ,float dis,Vector2 attPower,bool isDir)
    {
        Debug.Log("under attack by bear!");
        // A bearAtk of 99999 is replaced by a fraction of maximum hp: hpMax 1000 with
        // dazhaofeixuebaifenbi 0.1 deals 100.
        if(bearAtk== 99999)
        {
            bearAtk = (int)(hpMax * dazhaofeixuebaifenbi);
        }
        // Bear hits are ignored in Wait; the Box and skill damage paths below do not check Wait.
        if(state == StateName.Wait)
        {
            return;
        }
        if (hp <= 0)
			return;
        // Hits from farther than dis, measured from the boss's origin, are ignored.
        if (Vector3.Distance(transform.position, m_playerController.transform.position) > dis)
            return;
        hp -= bearAtk;

        showAttNum(bearAtk);
        if (hp <= 0)    //HP为0，死亡状态
        {
            // hp is clamped at 0 and the game's boss-dead flag is set.
            hp = 0;
            setState(StateName.Die);
            GameRunSetting.setBossDead(true);
        }
        else
        {
            lianXuAiDaCount++;
            // With lianXuAiDaFanji 3, every fourth non-lethal hit starts Skill1 as a counter and
            // returns early. That hit skips the HP bar update and the baozou check.
            if (lianXuAiDaCount > lianXuAiDaFanji){
                lianXuAiDaCount = 0;
                setState(StateName.Skill1);
                return;
            }
            // Hits during Skill1 to Skill3 do not interrupt the skill animation.
            if (state != StateName.Skill1 && state != StateName.Skill2 && state != StateName.Skill3)
            {
                setState(StateName.UnderAttack);
            }
            unAttChangedColor();
        }
        gameUiScript.Instance.setBossHp(hp,(int)hpMax);
        updateBaozouState();
    }
    public override void UnderAttack(int damage,MyActor.AttackType atkType)
    {
        Debug.Log("under attack by bear prop one!");
        if (hp <= 0)
            return;
        // Only Box attacks do damage here; Bear and Ememy types just reach the baozou check.
        switch (atkType)
        {
            case MyActor.AttackType.Bear:
                break;
            case MyActor.AttackType.Box:
                hp -= damage;
                if (hp <= 0)
                {
                    hp = 0;
                    setState(StateName.Die);
                    GameRunSetting.setBossDead(true);
                }
                else
                {
                    // Unlike the bear path, the red flash plays only when the hit reaction starts,
                    // and there is no consecutive-hit counter.
                    if (state != StateName.Skill1 && state != StateName.Skill2 && state != StateName.Skill3)
                    {
                        setState(StateName.UnderAttack);
                        unAttChangedColor();
                    }
                }
                showAttNum(damage);
                gameUiScript.Instance.setBossHp(hp,(int)hpMax);
                break;
            case MyActor.AttackType.Ememy:
                break;
            default:
                break;
        }
        updateBaozouState();
    }
    private void unAttChangedColor()
    {
        // Flashes the material red and then back to white over 0.2 seconds in total.
        Sequence s = DOTween.Sequence();
        s.Append(m_mesh.GetComponent<Renderer>().material.DOColor(Color.red, 0.1f));
        s.Append(m_mesh.GetComponent<Renderer>().material.DOColor(Color.white, 0.1f));
        s.Play();
    }
	public override void UnderAttackBySkill(int damage)
    {
		if(hp <= 0)
			return;
        // Skill hits pop the boss upward and, unlike the bear overload, do not check Wait or
        // distance.
        velocity.y = 3;
        hp -= damage;
        showAttNum(damage);
        if (hp <= 0)
        {
            hp = 0;
			setState(StateName.Die);
            GameRunSetting.setBossDead(true);
        }
        else
        {
            lianXuAiDaCount++;
            if (lianXuAiDaCount > lianXuAiDaFanji){
                lianXuAiDaCount = 0;
                setState(StateName.Skill1);
                return;
            }
            if (state != StateName.Skill1 && state != StateName.Skill2 && state != StateName.Skill3)
            {
                setState(StateName.UnderAttack);
            }
            unAttChangedColor();
        }
        gameUiScript.Instance.setBossHp(hp,(int)hpMax);
        updateBaozouState();
    }
    public override void UnderAtcByPetSkill()
    {   
        if (hp <= 0)
            return;
        base.UnderAtcByPetSkill();
    }
    private void attPlayer()
    {
        
        // Only the Die state blocks contact damage; att is the value loaded in init.
        if (state == StateName.Die)
        {
            return;
        }
        m_playerController.UnderAttack(att);

    }
    private void Die()
    {
        // Requires a BossDeadControl on the same object.
        transform.GetComponent<BossDeadControl>().setLook();
        GameData.Instance.setRenwu(4, 1);
        GameData.Instance.setChengjiu(4, 1);
    }
    private void DropItem()
    {
    }
    public void OnDestroy()
    {
		// Removes this object from the list; the Die branch of act removed the parent.
		if(ItemSceneController.Instance!=null)	ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);
        m_playerController = null;
        controller = null;
        leftHandPos = null;
        rightHandPos = null;
        skill3Pos = null;
        playerAnimation = null;
    }
    public void skill2Fire()
    {
        // SetActive(true) below lets the template itself be kept inactive.
        GameObject ci = Instantiate(skill2Ci);
        ci.transform.position = skill2Pos.position;
        // The x scale is multiplied by dir so that the spawned object mirrors to the side the boss
        // faces.
        ci.transform.localScale = new Vector3(dir*ciSacle.x,ciSacle.y,ciSacle.z);
        ci.SetActive(true);
        // Passes att to the spawned object's Boss1CiGroup, and the object is destroyed after 1
        // second.
        ci.GetComponent<Boss1CiGroup>().reset(att);
        Destroy(ci, 1.0f);
    }
    public void skill3SavePlayerPos()
    {
        isSaveBallPos = true;
        tempBallPos = m_playerController.transform.position;
    }
    public void skill3ReadyBall()
    {
        ball = null;
        ball = Instantiate(skill3Ball);
        // The ball moves with the hand's parent until skill3Shoot detaches it; the fixed scale of
        // 55 is in that parent's space.
        ball.transform.parent = leftHandPos.parent;
        ball.transform.position = skill3Pos.position;
        ball.transform.rotation = skill3Pos.rotation;
        ball.transform.localScale = new Vector3(55, 55, 55);
        // Aims at the player's current position unless skill3SavePlayerPos stored one earlier. The
        // flag is cleared either way, so the next ball samples afresh.
        if (!isSaveBallPos)
        {
            tempBallPos = m_playerController.transform.position;
        }
        isSaveBallPos = false;
    }
    public void skill3Shoot()
    {
        // Must follow skill3ReadyBall, which creates ball.
        ball.transform.parent = null;
        // The ball is detached, lifted 0.5 and set to z 0 before launch. Baozou speed is applied
        // to this ball's own speed field, and isStart enables its trigger hits.
        ball.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y + 0.5f, 0);
        Boss2Ball ba = ball.GetComponent<Boss2Ball>();
        if (isBaozou)
        {
            ba.speed *= baozouSudu;
        }
        ba.isStart = true;
        ba.att = att;
        ba.toTarget(tempBallPos);
        isSaveBallPos = false;
    }
    public void cameraShake() 
    { 
    
    }
    public void showBossInfor()
    {
    }

    public IEnumerator set_JoinGame()
    {
        // Intro timeline: music starts, the boss banner appears after 1.5 s for 3 s and the UI
        // moves in. The HP bar and head show after another 0.5 s, then the boss holds Wait for
        // joinTime seconds before Idle starts the fight.
        Music.Instance().playMusic("bg_boss"); 
        yield return new WaitForSeconds(1.5f);
        gameUiScript.Instance.showBossCome(2);
        yield return new WaitForSeconds(3f);
        gameUiScript.Instance.closeBossCome();
        gameUiScript.Instance.uiMoveCome();
        yield return new WaitForSeconds(0.5f);
        gameUiScript.Instance.showBossHp(true, (int)hpMax);
        gameUiScript.Instance.setBossHead(2);
        velocity.y = 0;
        velocity.x = 0;
        setDir(-1);
        setState(StateName.Wait);
        yield return new WaitForSeconds(joinTime);
        Debug.Log("asdasdasdasdasdasd");
        setState(StateName.Idle);
    }
}
