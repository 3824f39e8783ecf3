/*
 * Runs a flying enemy through a per-frame state machine. Start calls InitFunc, which loads
 * map-specific stats from eData_5, caches the mesh and material, and builds forward and reversed
 * patrol paths. Update is skipped while the level is paused or no player controller exists.
 * Otherwise it runs act, moves the CharacterController, drains the trailing HP bar, and blinks the
 * mesh after death before deleting. In Idle the enemy alternates DOTween patrol legs; when the
 * player is in the attack box it winds up, dives at the player's captured position, then flies
 * back to oPoint in Run. Every damage method shares the same death sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Enemy14 : MyEnemy
{
    public string enemyname = "En14_";
    public Animation playerAnimation;
    public GameObject UnderAttackEffectGameObject;
    public GameObject Skill_huluan;
    public Slider sliderHp;
    public Slider sliderHp2;
    public float attRadius = 1.6f;
    public Vector3 attBox = Vector3.zero;
    public StateName state;
    public Transform[] idlePath;
    private Vector3[] path;
    private Vector3[] path2;
    public Transform centerPosition;
    public Transform attPos;
    public Transform oPoint;
    public float idleTimeMin = 4f;
    public float idleTimeMax = 6f;
    private float idleTime;
    private bool isReadyAttack;
    public float readyAttTimeMax = 0.5f;
    private float readyAttTime;
    private Vector3 tempAttPos;
    public float flyTime = 6f;
    public float flyAttTime = 2f;
    public float flyBackTime = 5f;
    public float flyAttSpeed = 10f;
    public float flyAttBackSpeed = 20f;
    private bool isBackOP;
    public float aSpeed_Idle = 1f;
    public float aSpeed_Run = 1f;
    public float aSpeed_AttReady = 1.5f;
    public float aSpeed_Die = 1f;
    public float aSpeed_Attack = 1f;
    public MyActor.enemyType CurEnemyType;
    private int bearDir = 1;
    public enum StateName
    {
        Idle,
        Run,
        Die,
        Attack,
        AttReady,
        UnderAttackByPetSkill
    }

    private Vector2 tempHP = Vector2.zero;

    private GameObject m_mesh;
    private bool isDead;
    private bool isFlash;
    private int flashCount;
    private Vector3 v3_dead = Vector3.zero;

    private bool isAttack;
    /// <summary>
    /// Toggles between 0 and 1 so successive patrol legs use path and then path2.
    /// </summary>
    private int moveState;
    /// <summary>
    /// Makes the Die branch set isDead only once; cleared again in InitFunc and Reset.
    /// </summary>
    private bool isDestroy;

    void Awake()
    {

    }

    public override void InitFunc()
    {
        tag = "Enemy";
        controller = GetComponent<CharacterController>();
        controller.enabled = true;
        resetIdleTime();

        initAnimationSpeed();

        // Stats come from the eData_5 row indexed by the current map id.
        hpMax = MyEnemyData.instance.eData_5.dataArray[GameRunSetting.getMapId()].Hp;
        hp = (int)hpMax;
        att = MyEnemyData.instance.eData_5.dataArray[GameRunSetting.getMapId()].Attack;
        bodyAtt = MyEnemyData.instance.eData_5.dataArray[GameRunSetting.getMapId()].Bodyhit;
        score = MyEnemyData.instance.eData_5.dataArray[GameRunSetting.getMapId()].Score;
        score_JiLv = MyEnemyData.instance.eData_5.dataArray[GameRunSetting.getMapId()].Jinbidiaolv;
        // hp / hpMax is the bar fill, e.g. 300 of 400 gives 0.75.
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;

        // Child 1 supplies both the material that flashes red on hits and the mesh object that
        // blinks after death.
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        setState(StateName.Idle);
        isDestroy = false;

        // path2 is path reversed: points P0,P1,P2 give path P0,P1,P2 and path2 P2,P1,P0, so
        // alternating legs go out and back.
        path = new Vector3[idlePath.Length];
        path2 = new Vector3[idlePath.Length];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = idlePath[i].position;
            path2[i] = idlePath[path.Length - i - 1].position;
        }

    }

    // Use this for initialization
    public void Start()
    {
        InitFunc();
        GameManager.Instance.myEnemyList.Add(this);
    }

    private void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.AttReady, aSpeed_AttReady);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(attPos.position, attBox);
    }

    private void resetIdleTime()
    {
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }

    public void randomDir()
    {
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }


    void Update()
    {

        if (LevelControl._Instance.isPause)
        {
            return;
        }
        // Re-read every frame; act and attLogic dereference it, so the early return below keeps
        // them from running without a player.
        m_playerController = GameManager.CurPigController;
        if (m_playerController == null)
            return;
        act();

        // tempMove is copied before the buff check clears velocity.x, so that clearing only
        // affects the next frame's move.
        tempMove.Set(velocity.x, velocity.y, 0);
        if (hp > 0)
        {
            if (buffTime > 0)
            {
                buffTime -= Time.deltaTime;
                velocity.x = 0;
            }
            // Movement through the controller happens only while alive; after death act_deadMove
            // moves the transform directly.
            controller.Move(tempMove * Time.deltaTime);
        }

        sliderHp.rectTransform().anchoredPosition3D = new Vector3(sliderHp.rectTransform().anchoredPosition.x, sliderHp.rectTransform().anchoredPosition.y, 0);
        sliderHp.rectTransform().rotation = Quaternion.Euler(0, 0, 0);
        // The second bar trails the real one, dropping hpDownSpeed per frame until it is no longer
        // above sliderHp; the Die branch waits for it to reach 0.
        if (sliderHp2.value > sliderHp.value)
            sliderHp2.value -= hpDownSpeed;

        if (isDead)
        {
            // isFlash toggles every 5 frames, so the mesh hides and shows in 5-frame runs. On
            // frame 51 delete runs, after ten toggles.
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

    private void moveFinish()
    {
        setState(StateName.Idle);
        // Clears any tween left on the transform after the patrol leg finishes.
        transform.DOKill();
    }

    private void attFinish()
    {
        setState(StateName.Idle);
    }

    private void movebackFinish()
    {
        // Ends the attack cycle, so the next Idle checks for the player again instead of counting
        // down to the return flight.
        isAttack = false;
        setState(StateName.Idle);
    }


    private void act()
    {
        // Runs before the state switch each frame, so body contact within attRadius deals damage
        // in any state while hp is above 0.
        attLogic();

        switch (state)
        {
            case StateName.Idle:

                // After a dive, Idle only waits idleTime before entering Run, whose isAttack
                // branch flies back to oPoint.
                if (isAttack)
                {
                    idleTime -= Time.deltaTime;
                    if (idleTime <= 0)
                    {
                        resetIdleTime();
                        setState(StateName.Run);
                    }
                }
                else
                {
                    // The enemy turns toward the player whenever MyTools.collisions reports the
                    // player against attBox at attPos.
                    if (MyTools.collisions(attPos.position, attBox, m_playerController.transform.position))
                    {
                        if (transform.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                        // While buffTime is positive the enemy only faces the player and falls
                        // through to the patrol countdown below.
                        if (buffTime <= 0)
                        {
                            setState(StateName.AttReady);
                            resetIdleTime();
                            break;
                        }
                    }
                    idleTime -= Time.deltaTime;
                    if (idleTime <= 0)
                    {
                        resetIdleTime();
                        // The next patrol leg starts here; the tween moves the body and moveFinish
                        // returns it to Idle.
                        if (moveState == 0)
                        {
                            moveState = 1;
                            transform.DOPath(path, flyTime).SetEase(Ease.Linear).OnComplete(moveFinish);
                        }
                        else if (moveState == 1)
                        {
                            moveState = 0;
                            transform.DOPath(path2, flyTime).SetEase(Ease.Linear).OnComplete(moveFinish);
                        }
                        setState(StateName.Run);
                    }
                }
                break;
            case StateName.Run:
                // Velocity is zero in Run so controller.Move adds nothing while the tween or
                // MoveTowards positions the enemy.
                velocity = Vector2.zero;
                if (!isAttack)
                {
                    if (MyTools.collisions(attPos.position, attBox, m_playerController.transform.position))
                    {
                        if (transform.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                        if (buffTime <= 0)
                        {
                            // Stops the patrol tween so it does not keep moving the transform
                            // during the wind-up and dive.
                            transform.DOKill();

                            setState(StateName.AttReady);
                            resetIdleTime();
                            break;
                        }
                    }
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, oPoint.position, flyAttBackSpeed * Time.deltaTime);
                    // Arrival within 0.5 units counts as reaching oPoint.
                    if (Vector3.Distance(oPoint.position, transform.position) < 0.5f)
                    {
                        movebackFinish();
                    }
                }
                break;
            case StateName.AttReady:
                // The timer is reset on transition, so each wind-up lasts just over
                // readyAttTimeMax, e.g. the first frame past 0.5 s.
                readyAttTime += Time.deltaTime;
                if (readyAttTime > readyAttTimeMax)
                {
                    readyAttTime = 0;
                    isAttack = true;
                    setState(StateName.Attack); //开始攻击
                    // The target is captured once, so the dive flies straight to where the player
                    // stood and does not track them.
                    tempAttPos = GameManager.CurPigController.transform.position;
                }
                break;
            case StateName.Attack:
                transform.position = Vector3.MoveTowards(transform.position, tempAttPos, flyAttSpeed * Time.deltaTime);
                // Reaching the target returns to Idle with isAttack still true, which leads to the
                // return flight.
                if (Vector3.Distance(tempAttPos, transform.position) < 0.5f)
                {
                    setState(StateName.Idle);
                }

                break;
            case StateName.Die:
                // Runs on every frame spent in Die, removing the parent object from the
                // nearby-item list.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                // Blinking waits until the trailing bar has drained to 0.
                if (sliderHp2.value <= 0 && !isDestroy)
                {
                    isDestroy = true;

                    isDead = true;
                }
                act_deadMove();
                break;
            case StateName.UnderAttackByPetSkill:
                buffTime -= Time.deltaTime;
                if (buffTime <= 0)
                {
                    setState(StateName.Idle);
                }

                break;
            default:
                break;
        }
    }


    private void act_deadMove()
    {
        // v3_dead starts at zero and its y falls by gravity·dt/2 each frame, so the fall speeds up
        // steadily, e.g. with gravity 20 at 60 fps about 0.17 per frame.
        v3_dead.y -= gravity * Time.deltaTime / 2;
        transform.position += v3_dead * Time.deltaTime;
    }

    private void DestroyByClone()
    {
    }
    private void attLogic()
    {
        if (hp <= 0)
            return;

        if (Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attRadius)
        {
            attPlayerb();
        }
    }

    private void setState(StateName statename)
    {
        // Die is terminal: once entered, no other state is accepted, including the Idle requested
        // by Reset.
        if (state == StateName.Die)
        {
            return;
        }

        state = statename;
        // The clip name is enemyname plus the state, e.g. "En14_Idle".
        setAnimation(statename);
        switch (statename)
        {
            case StateName.Idle:
                velocity.x = 0;
                break;
            case StateName.Run:
                break;
            case StateName.Die:

                Die();
                // isDieFly makes the controller get disabled only once.
                if (!isDieFly)
                {
                    controller.enabled = false;
                    isDieFly = true;
                }

                // The capsule is shrunk to zero and its center moved 10 units along z.
                controller.height = 0;
                controller.radius = 0;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                // This downward velocity is never passed to controller.Move, because Update moves
                // the controller only while hp is above 0.
                velocity.y = -2;
                break;
            case StateName.Attack:
                velocity.x = 0;
                break;
            case StateName.UnderAttackByPetSkill:
                break;
            default:
                break;
        }
    }

    private void setAnimation(StateName statename)
    {
        // state already holds the new value here, so entering UnderAttackByPetSkill plays no clip;
        // a null playerAnimation after Reset also skips it.
        if (state != StateName.UnderAttackByPetSkill && playerAnimation)
            playerAnimation.CrossFade(enemyname + statename + "", 0.1f);
    }

    private void setAnimationSpeed(StateName statename, float speed)
    {
        // Each state passed needs a clip named enemyname plus the state name.
        playerAnimation[enemyname + statename + ""].speed = speed;
    }

    public override void setDir(int d)
    {
        dir = d;

        // Values other than 1 and -1 are stored in dir but leave the rotation unchanged.
        if (dir == -1)
        {

            this.gameObject.transform.rotation = Quaternion.Euler(0, -130, 0);
        }
        else if (dir == 1)
        {
            this.gameObject.transform.rotation = Quaternion.Euler(0, 110, 0);
        }
    }

    /// <summary>
    /// Only bearAtk is used; dis, attPower and isDir have no effect on this enemy.
    /// </summary>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
            return;

        if (m_playerController == null)
            return;

        // e.g. hp 100 hit for 30 leaves 70 and a bar of 0.7 when hpMax is 100.
        hp -= bearAtk;
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            // Clamped so the bar and later checks never see a negative value.
            hp = 0;

            setState(StateName.Die);
            GameRunSetting.setAddNum_killEnemy();
            transform.DOKill();
            DropItem();
        }
        else
        {
            unAttChangedColor();
        }
        // The damage number is shown on the killing blow as well.
        showAttNum(bearAtk);
    }

    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
            return;

        base.UnderAttackBySkill();
        Debug.Log(name + " is underattack by skill");
        int hurt = 0;
        // Damage is a share of hpMax by type: with hpMax 400 an Ordinary enemy takes 400, Elite
        // 200, Boss 100; any other type takes 0 but still shows the number.
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                hurt = (int)hpMax; //100% 伤害
                break;
            case MyActor.enemyType.Elite:
                hurt = (int)(hpMax * 0.5f); //50% 伤害
                break;
            case MyActor.enemyType.Boss:
                hurt = (int)(hpMax * 0.25f); //25% 伤害
                break;
            default:
                break;
        }

        hp -= hurt;
        showAttNum(hurt);
        sliderHp.value = hp / hpMax;

        if (hp <= 0)
        {
            Debug.Log("dead");
            setState(StateName.Die);
            GameRunSetting.setAddNum_killEnemy();
            transform.DOKill();
            DropItem();
        }
    }

    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
            return;

        hp -= damage;
        showAttNum(damage);
        sliderHp.value = hp / hpMax;

        if (hp <= 0)
        {
            setState(StateName.Die);
            GameRunSetting.setAddNum_killEnemy();
            transform.DOKill();
            DropItem();
        }
    }

    private void unAttChangedColor()
    {
        // The material flashes red and back to white over 0.2 s.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(m_material.DOColor(Color.red, 0.1f));
        sequence.Append(m_material.DOColor(Color.white, 0.1f));
        sequence.Play();
    }

    public override void UnderAtcByPetSkill()
    {
        if (hp <= 0)
            return;

        base.UnderAtcByPetSkill();
    }

    private void Die()
    {

    }

    private void DropItem()
    {
        GameData.Instance.setRenwu(2, 1); //杀死小怪
        GameData.Instance.setChengjiu(0, 1);
    }

    public void OnDestroy()
    {
        // Only non-clone objects run Reset when destroyed.
        if (!isClone) //克隆体死亡 原型不会死亡
        {
            Reset();
        }
    }

    public void Reset()
    {
        setState(StateName.Idle);
        if (ItemSceneController.Instance != null)
        {
            // Removes this object itself, while the Die branch removes the parent object.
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
        // For the next second Update holds velocity.x at 0 and Idle/Run will not start a wind-up.
        buffTime = 1f;
    }

    private void delete()
    {
        isDead = false;
        isFlash = false;
        flashCount = 0;

        // Clones only reset the blink fields here; non-clones destroy the parent object, which
        // takes this one with it.
        if (!isClone)
        {
            Debug.Log("删除普通怪");
            Destroy(transform.parent.gameObject, 0);
        }

    }

    public override void fireAtt(int att) //灼烧伤害
    {
        if (hp <= 0)
        {
            return;
        }
        hp -= att;
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
            GameRunSetting.setAddNum_killEnemy();
            transform.DOKill();
            DropItem();
        }
        else
        {
            // No red flash while diving.
            if (state != StateName.Attack)
            {
                unAttChangedColor();
            }
        }
        showAttNum(att);
    }
}
