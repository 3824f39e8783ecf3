/*
 * Drives a patrolling melee enemy that alternates between Idle and Run, turns back at ledges and
 * lunges when the player enters attBox. Start loads per-map stats from eData_6, sets animation
 * speeds and enters the first Idle through setState. Each frame that is not paused, Update fetches
 * the player and skips everything if there is none. Otherwise it runs act, move, the HP bars and
 * the death blink. act first checks body contact through attLogic2, then runs the current state;
 * Idle and Run also call attLogic, which builds up the attack wait. The damage paths lower hp and
 * then either switch to UnderAttack for knockback or to the terminal Die state, counting the kill.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Enemy_6_snake : MyEnemy
{
    /// <summary>
    /// State names are joined with enemyname to form clip names; UnderAttackByPetSkill has no clip
    /// and gets no speed set.
    /// </summary>
    public enum StateName
    {
        Idle,
        Run,
        Die,
        Attack,
        UnderAttack,
        UnderAttackByPetSkill
    }
    /// <summary>
    /// Clip name prefix: the Idle clip is looked up as "En5_Idle".
    /// </summary>
    public string enemyname = "En5_";
    public GameObject UnderAttackEffectGameObject;
      public GameObject Skill_huluan;
    public Slider sliderHp;
    public Slider sliderHp2;
    private StateName state;
    public Transform centerPosition;
    public float attRadius = 1.6f;
    public Vector3 attBox = Vector3.zero;
    public float speed = 1f;
    public float attSpeed = 1f;
    /// <summary>
    /// Upward velocity applied when attMoveStart is called.
    /// </summary>
    public float attHeight = 15f;
    public float idleTimeMin = 4f;
    public float idleTimeMax = 6f;
    private float idleTime;
    public float runTimeMin = 2f;
    public float runTimeMax = 4f;
    private float runTime;
    public float readtAttTimeMax = 2f;
    /// <summary>
    /// Seconds gathered toward readtAttTimeMax while the player is in attBox; set to the full value
    /// whenever the player is outside.
    /// </summary>
    private float readyAttTime;
    /// <summary>
    /// While true, Attack pushes the snake forward at attSpeed; set by attMoveStart and cleared by
    /// attMoveEnd.
    /// </summary>
    private bool isAttMove;
    /// <summary>
    /// Playback speeds for each state's clip, applied once in Start.
    /// </summary>
    public float aSpeed_Idle = 1f;
    public float aSpeed_Run = 1f;
    public float aSpeed_Die = 1f;
    public float aSpeed_Attack = 1f;
    public float aSpeed_UnderAttack = 1f;
    public Animation playerAnimation;
    private int bearDir = 1;

    private GameObject m_mesh;
    private bool isDead = false;
    private bool isFlash = false;
    private int flashCount = 0;
    private Vector2 tempHP = Vector2.zero;

    private void Awake()
    {
    }
    /// <summary>
    /// Sets everything the rest of the class reads: controller, timers, stats from the map's
    /// eData_6 row and the mesh. hp / hpMax is a float division because hpMax is a float, so both
    /// bars start at 1.
    /// </summary>
    public void Start()
    {
        this.tag = "Enemy";
        this.gameObject.layer = TagLayerManager.Layer_Enemy;
        this.controller = this.GetComponent<CharacterController>();
        resetIdleTime();
        resetRunTime();
        initAnimationSpeed();
        this.groundLaskLayer = LayerMask.GetMask("Map");
        hpMax = MyEnemyData.instance.eData_6.dataArray[GameRunSetting.getMapId()].Hp;
        hp = (int)hpMax;
        att = MyEnemyData.instance.eData_6.dataArray[GameRunSetting.getMapId()].Attack;
        bodyAtt = MyEnemyData.instance.eData_6.dataArray[GameRunSetting.getMapId()].Bodyhit;
        score = MyEnemyData.instance.eData_6.dataArray[GameRunSetting.getMapId()].Score;
        score_JiLv = MyEnemyData.instance.eData_6.dataArray[GameRunSetting.getMapId()].Jinbidiaolv;
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;
        // state still holds its default, Idle, so this plays the Idle clip, zeroes x velocity and
        // rolls a run time.
        setState(state);
        // The second child is the mesh, used for the hit tint and the death blink.
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        GameManager.Instance.myEnemyList.Add(this);
    }
    void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, this.attRadius);
        Gizmos.DrawWireCube(centerPosition.position, this.attBox);
        // These calls cast the ledge rays so Debug.DrawLine shows them in the editor; their
        // results are discarded.
        isDownRight();
        isDownLeft();
    }
    void resetIdleTime()
    {
        this.idleTime = UnityEngine.Random.Range(this.idleTimeMin, this.idleTimeMax);
    }
    void resetRunTime()
    {
        this.runTime = UnityEngine.Random.Range(this.runTimeMin, this.runTimeMax);
    }
    public void randomDir()
    {
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }
    void OnEnable()
    {
    }
    void Update()
    {
        if (LevelControl._Instance.isPause)
        {
            return;
        }
        // The player is fetched again every frame.
        m_playerController = GameManager.CurPigController;

        // Without a player the frame ends here, so the snake neither acts, moves nor updates its
        // HP bars.
        if (m_playerController == null)
        {
            return;
        }
        this.act();

        move();
        // The bar sits the y scale plus 0.7 above the enemy: with scale 1 at (0, 0) it lands at
        // (0, 1.7), scaled by localScale times 0.01.
        tempHP.Set(base.transform.localPosition.x, base.transform.localPosition.y + base.transform.localScale.y + 0.7f);
        this.sliderHp.rectTransform().anchoredPosition = tempHP;
        this.sliderHp.rectTransform().localScale = base.transform.localScale * 0.01f;
        if (this.sliderHp2.value > this.sliderHp.value)
        {
            this.sliderHp2.value -= this.hpDownSpeed;
        }
        // Blink: the mesh toggles every 5 frames and delete runs on frame 51.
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
    /// <summary>
    /// attLogic2 runs in every state and does nothing after death, because it requires hp above
    /// zero.
    /// </summary>
    private void act()
    {
        attLogic2();
        switch (this.state)
        {
            case StateName.Idle:
                this.idleTime -= Time.deltaTime;
                // When the idle time runs out, the next heading is chosen so the snake walks away
                // from a ledge it faces, and is random otherwise. The idle timer is rolled again
                // either way, but Run starts only while buffTime is not positive, so a buffed
                // snake waits another idle period.
                if (this.idleTime <= 0f)
                {
                    if (isDownLeft())
                    {
                        this.setDir(1);
                    }
                    else if (isDownRight())
                    {
                        this.setDir(-1);
                    }
                    else
                    {
                        this.randomDir();
                    }
                    this.resetIdleTime();
                    if (buffTime <= 0)
                        this.setState(StateName.Run);
                }
                // Called after the state logic, so a snake that just switched to Run can still
                // switch to Attack in the same frame.
                attLogic();
                break;
            case StateName.Run:
                // Speed times facing: speed 1 and dir -1 give velocity.x = -1.
                this.velocity.x = this.speed;
                velocity.x *= this.dir;
                this.runTime -= Time.deltaTime;
                this.runDone();

                attLogic();
                break;
            case StateName.Die:
                // Runs each frame while dead; the blink starts once the trailing bar reaches zero.
                ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
                if (this.sliderHp2.value <= 0f)
                {
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.Attack:
                if (this.isAttMove)
                {
                    this.velocity.x = this.attSpeed;
                    this.velocity.x *= (float)this.dir;
                }
                if ((playerAnimation.isPlaying == false))
                {
                    this.attDone();
                }
                break;
            case StateName.UnderAttack:
                // Knockback: the snake is pushed at enmeyUnAttSpeed opposite its facing until the
                // clip finishes and buffTime has expired.
                this.velocity.x = this.enmeyUnAttSpeed;
                this.velocity.x *= (float)(-this.dir);
                if ((playerAnimation.isPlaying == false) && (buffTime <= 0))
                {
                    this.setState(StateName.Idle);
                }
                break;
        }
    }
    /// <summary>
    /// Checks body contact as the distance from centerPosition within attRadius. If the player's
    /// FSM is in HUAPO, the snake takes a hit of 999 damage at 999 range, not directional, with
    /// isDieFly set. Otherwise attPlayerb is called on every frame the player stays in range.
    /// </summary>
    private void attLogic2()
    {
        if ((hp > 0) && (Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attRadius))
        {
            if (m_playerController.FSM.CurrentStateName == U_STATE.HUAPO)
            {
                isDieFly = true;
                this.UnderAttack(999, 999f, Vector2.zero, false);
            }
            else
            {
                this.attPlayerb();
            }
        }
    }
    private void attLogic()
    {
        // Because readyAttTime rests at readtAttTimeMax while the player is outside the box, the
        // first frame the player enters fires Attack at once. After that the counter restarts from
        // 0, so with readtAttTimeMax 2 a player who stays inside is attacked after every 2 seconds
        // spent in Idle or Run.
        if (MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
        {
            if (centerPosition.position.x < m_playerController.transform.position.x)
            {
                setDir(1);
            }
            else
            {
                setDir(-1);
            }
            readyAttTime += Time.deltaTime;

            if (readyAttTime >= readtAttTimeMax)
            {
                readyAttTime = 0;
                setState(StateName.Attack);
            }
        }
        else
        {
            readyAttTime = readtAttTimeMax;
        }

    }
    /// <summary>
    /// Starts the forward lunge and launches the snake upward by attHeight.
    /// </summary>
    public void attMoveStart()
    {
        this.isAttMove = true;
        this.velocity.y = this.attHeight;
    }
    public void attMoveEnd()
    {
        this.isAttMove = false;
    }
    /// <summary>
    /// Die is terminal. Entering Idle stops horizontal motion and rolls a new run time; entering
    /// Attack stops horizontal motion before the lunge.
    /// </summary>
    private void setState(StateName statename)
    {
        if (this.state == StateName.Die)
        {
            return;
        }
        this.state = statename;
        this.setAnimation(statename);
        switch (statename)
        {
            case StateName.Idle:
                this.velocity.x = 0f;
                this.resetRunTime();
                break;
            case StateName.Run:
                break;
            // The controller is disabled unless isDieFly is set, then collapsed and moved 10 units
            // along z.
            case StateName.Die:
                this.Die();
                if (!isDieFly)
                {
                    this.controller.enabled = false;
                }
                this.controller.height = 0;
                this.controller.radius = 0;
                this.controller.center = Vector3.forward * 10;
                this.velocity.x = 0f;
                break;
            case StateName.Attack:
                this.velocity.x = 0f;
                break;
            case StateName.UnderAttack:
                break;
            default:
                break;
        }
    }
    private void setAnimation(StateName statename)
    {
        // The check reads the new state, since setState assigns it first, so entering
        // UnderAttackByPetSkill plays no clip.
        if (state != StateName.UnderAttackByPetSkill)
        {
            if ((bool)playerAnimation)
            {
                playerAnimation.CrossFade(enemyname + statename + string.Empty, 0.1f);
            }
        }
    }
    void setAnimationSpeed(StateName statename, float speed)
    {
        // Indexing the Animation by name needs a clip named enemyname plus the state, such as
        // "En5_Run".
        playerAnimation[this.enemyname + statename + string.Empty].speed = speed;
        
    }
    public override void setDir(int d)
    {
        this.dir = d;
        if (this.dir == -1)
        {
            base.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
        }
        else if (this.dir == 1)
        {
            base.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        }
    }
    /// <summary>
    /// Run stops at a ledge in the facing direction or when runTime reaches zero; setState(Idle)
    /// already rolls a new run time.
    /// </summary>
    public void runDone()
    {
        if (isDownLeft())
        {
            setState(StateName.Idle);
        }
        else if (isDownRight())
        {
            setState(StateName.Idle);
        }
        if (this.runTime <= 0f)
        {
            this.setState(StateName.Idle);
            this.resetRunTime();
        }
    }
    public void attDone()
    {
        this.setState(StateName.Idle);
    }
    /// <summary>
    /// isDir and attPower are not read here: any hit from within dis of centerPosition counts.
    /// </summary>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }
        if ((m_playerController == null) || (Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis))
        {
            return;
        }
        this.hp -= bearAtk;
        this.sliderHp.value = (float)this.hp / hpMax;
        if (this.hp <= 0)
        {
            this.hp = 0;
            setState(StateName.Die);
            GameRunSetting.setAddNum_killEnemy();
            DropItem();
        }
        else if (state != StateName.Attack)
        {
            // Reached only outside Attack, so damage taken during a lunge does not interrupt it.
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        showAttNum(bearAtk);
    }
    /// <summary>
    /// Applies the base skill handling and an upward velocity of 3; damage is zero here, so hp is
    /// unchanged.
    /// </summary>
    public override void UnderAttackBySkill()
    {
        if (this.hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(base.name + " is underattack by skill");
        this.velocity.y = 3f;
        int damage = 0;
        this.hp -= damage;
        showAttNum(damage);
        this.sliderHp.value = (float)this.hp / hpMax;
        if (this.hp <= 0)
        {
            setState(StateName.Die);
        }
    }
    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
        {
            return;
        }
        // UnderAttack is entered before subtracting; a lethal amount then moves the state on to
        // Die.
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
    public override void UnderAtcByPetSkill()
    {
        if (this.hp <= 0)
        {
            return;
        }
        base.UnderAtcByPetSkill();
    }
    void unAttChangedColor()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(m_material.DOColor(Color.red, 0.1f));
        seq.Append(m_material.DOColor(Color.white, 0.1f));
        seq.Play();
    }
    private void Die()
    {
    }
    /// <summary>
    /// Each kill also calls GameData.setRenwu(2, 1) and setChengjiu(0, 1) before the coin roll,
    /// which succeeds when Random.Range(0, 100), from 0 to 99, is below score_JiLv.
    /// </summary>
    void DropItem()
    {
        GameData.Instance.setRenwu(2, 1);
        GameData.Instance.setChengjiu(0, 1);
        if (Random.Range(0, 100) < score_JiLv)
        {
            Obj_poolManager.instance.addJinBi(transform.position, score);
        }
    }
    Ray ray;
    private int groundLaskLayer;

    /// <summary>
    /// Casts down from one unit above point with no length limit on the Map layer. It returns the
    /// world height of the hit, or -99999 if there is none, which reads as a drop.
    /// </summary>
    public float SampleHeight(Vector3 point)
    {
        Vector3 orgin = point;
        orgin.y += 1;
        ray.origin = orgin;
        ray.direction = Vector3.down;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, groundLaskLayer))
        {
            Debug.DrawLine(orgin, hit.point);
            return hit.point.y;
        }
        else
        {
            return -99999;
        }
    }
    /// <summary>
    /// Ledge test for the left side, only while facing left: the ground 2 units to the left is a
    /// drop when its floored height is below the snake's floored y. At y 3.4, ground at 2.9 gives 2
    /// &lt; 3, a drop; ground at 3.0 gives 3 &lt; 3, no drop.
    /// </summary>
    bool isDownLeft()
    {
        if (dir == -1)
        {
            return Mathf.Floor(SampleHeight(base.transform.position + UnityEngine.Vector3.left * 2)) < Mathf.Floor(base.transform.position.y);
        }
        return false;
    }
    /// <summary>
    /// Mirror of isDownLeft for facing right, sampling 2 units to the right.
    /// </summary>
    bool isDownRight()
    {
        if (dir == 1)
        {
            return Mathf.Floor(SampleHeight(base.transform.position + UnityEngine.Vector3.right * 2)) < Mathf.Floor(base.transform.position.y);
        }
        return false;
    }

    /// <summary>
    /// Runs for clones too; it removes this object from the nearby list and releases references.
    /// </summary>
    public void OnDestroy()
    {
        if (ItemSceneController.Instance)
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        m_playerController = null;
        this.controller = null;
        sliderHp = null;
        sliderHp2 = null;
        this.playerAnimation = null;
    }

    internal void SkillAttack()
    {
        this.buffTime = 1f;
    }
    /// <summary>
    /// Clears the blink state and destroys the parent object at once unless this is a clone.
    /// </summary>
    private void delete()
    {
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (!isClone)
        {
            Destroy(base.transform.parent.gameObject, 0);
        }
    }

    /// <summary>
    /// Same as UnderAttack without the range check and without clamping hp to zero.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }
        hp -= att;
        this.sliderHp.value = (float)this.hp / hpMax;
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
}
