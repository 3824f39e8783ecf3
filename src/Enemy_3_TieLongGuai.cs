/*
 * Runs an enemy that stays in place and shoots, with its stats loaded per map from
 * MyEnemyData.eData_3 in InitFunc. Start calls InitFunc, then caches the player and adds the enemy
 * to GameManager's enemy list. Each frame that is not paused, Update runs act (death and hit
 * recovery) and move, places the HP bar and drains the trailing bar. It then counts down toward
 * Attack while the player is inside attBox. doEveny_Bullet spawns one homing bullet aimed at a
 * jittered point near the player. Damage arrives through UnderAttack, the skill overloads and
 * fireAtt; reaching zero hp enters the terminal Die state, and once the trailing bar empties the
 * mesh blinks and delete removes the parent object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Enemy_3_TieLongGuai : MyEnemy
{
    /// <summary>
    /// Member names double as animation clip names: setAnimation cross-fades to the enum's text,
    /// such as "Attack".
    /// </summary>
    public enum StateName
    {
        Die = 0,
        Idle = 1,
        Attack = 2,
        Hit = 3,
    }
    /// <summary>
    /// sliderHp shows current hp as hp / hpMax. sliderHp2 trails it, dropping by hpDownSpeed each
    /// frame while it is still above sliderHp.
    /// </summary>
    public Slider sliderHp;
    public Slider sliderHp2;
    public StateName state = StateName.Idle;
    public Transform centerPosition;
    public float attRadius = 1.6f;
    /// <summary>
    /// attBox is the volume, centred on centerPosition, that starts the attack countdown; attRadius
    /// is only drawn as a gizmo in this class.
    /// </summary>
    public Vector3 attBox = Vector3.zero;
    public float idleTimeMin = 4f;
    public float idleTimeMax = 6f;
    private float idleTime;
    /// <summary>
    /// Overwritten in InitFunc with the map's Attackwait value, so the inspector value matters only
    /// until then.
    /// </summary>
    public float readtAttTimeMax = 0.5f;
    /// <summary>
    /// Seconds left before attacking. It counts down only while the player is inside attBox and is
    /// not reset when the player leaves, so a partial wait carries over to the next approach.
    /// </summary>
    private float readyAttTime = 0.5f;
    public Transform firePosition;
    private float collisionsTime = 1f;
    private float collisionsTimeMax = 1f;
    private bool isReadyAttack = false;
    public Animation playerAnimation;
    public MyActor.enemyType CurEnemyType;
    /// <summary>
    /// The player's facing as read in UnderAttack, compared with the player's side for directional
    /// hits.
    /// </summary>
    private int bearDir = 1;

    private GameObject m_mesh;
    /// <summary>
    /// isDead starts the blink-and-delete sequence in Update; isFlash is the current hide phase and
    /// flashCount the frames elapsed.
    /// </summary>
    private bool isDead = false;
    private bool isFlash = false;
    private int flashCount = 0;
    public Bullet_ZhuiZongDaoDan bullet;
    private int timeCount;
    public Transform oPoint;
    /// <summary>
    /// Set once the death blink has started, so act does not set isDead again after delete clears
    /// it.
    /// </summary>
    private bool isDestroy;
    private bool isAttack;
    /// <summary>
    /// Scratch value for the HP bar's anchored position, refilled each frame.
    /// </summary>
    private Vector2 tempHP = Vector2.zero;

    private void Awake()
    {

    }
    /// <summary>
    /// Every stat comes from the same row, indexed by GameRunSetting.getMapId(), so the map id must
    /// be a valid index into eData_3.dataArray. The state is assigned directly rather than through
    /// setState, which would refuse to leave Die.
    /// </summary>
    public override void InitFunc()
    {
        this.tag = "Enemy";
        this.controller = this.GetComponent<CharacterController>();
        controller.enabled = true;
        resetIdleTime();
        this.groundLaskLayer = LayerMask.GetMask("Map");
        hpMax = MyEnemyData.instance.eData_3.dataArray[GameRunSetting.getMapId()].Hp;
        hp = (int)hpMax;
        att = MyEnemyData.instance.eData_3.dataArray[GameRunSetting.getMapId()].Attack;
        bodyAtt = MyEnemyData.instance.eData_3.dataArray[GameRunSetting.getMapId()].Bodyhit;
        readtAttTimeMax = MyEnemyData.instance.eData_3.dataArray[GameRunSetting.getMapId()].Attackwait;
        score = MyEnemyData.instance.eData_3.dataArray[GameRunSetting.getMapId()].Score;
        score_JiLv = MyEnemyData.instance.eData_3.dataArray[GameRunSetting.getMapId()].Jinbidiaolv;
        sliderHp.value = 1;
        sliderHp2.value = 1;
        resetAttTime();
        // The second child is taken as the visible mesh: its material receives the hit tint and
        // the object itself is toggled during the death blink.
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        state = StateName.Idle;
        isDestroy = false;
    }
    public float bullet_Speed = 5f;
    public float bullet_lifeTime = 3f;
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, this.attRadius);
        Gizmos.DrawWireCube(centerPosition.position, this.attBox);
    }
    void resetIdleTime()
    {
        this.idleTime = UnityEngine.Random.Range(this.idleTimeMin, this.idleTimeMax);
    }
    void resetAttTime()
    {
        this.readyAttTime = readtAttTimeMax ;
    }
    /// <summary>
    /// Picks -1 or 1 with equal odds; Random.Range with int bounds excludes the upper bound, so it
    /// returns 0 or 1.
    /// </summary>
    public void randomDir()
    {
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }
    void Start()
    {
        InitFunc();
        m_playerController = GameManager.CurPigController;
        if (!m_playerController) { Debug.LogError("bear0 can not be found!"); }
        GameManager.Instance.myEnemyList.Add(this);
    }
    void Update()
    {
        if (LevelControl._Instance.isPause)
        {
            return;
        }
        this.act();
        move();
        // The bar sits above the enemy by its y scale plus 1.5: at localPosition (4, 2) with scale
        // 1 it is anchored at (4, 4.5). Its scale is localScale times 0.02.
        tempHP.Set(base.transform.localPosition.x, base.transform.localPosition.y + base.transform.localScale.y + 1.5f);
        this.sliderHp.rectTransform().anchoredPosition = tempHP;
        this.sliderHp.rectTransform().localScale = base.transform.localScale  * 0.01f * 2;
        if (this.sliderHp2.value > this.sliderHp.value)
        {
            this.sliderHp2.value -= this.hpDownSpeed;
        }
        // The enemy turns to face the player every frame the player is in attBox, and again when
        // the countdown ends, before switching to Attack.
        switch (this.state)
        {
            case StateName.Idle:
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
                    // Example: with Attackwait 0.5 the enemy attacks once 0.5 seconds of
                    // FrameworkInit.dTime have accumulated inside the box.
                    this.readyAttTime -= FrameworkInit.dTime;
                    if (this.readyAttTime <= 0f)
                    {
                        if (centerPosition.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                        this.setState(StateName.Attack);
                    }
                }
                break;
            case StateName.Attack:
                // Attack ends when its clip stops playing; the countdown is refilled to the full
                // wait, so the next shot needs another complete delay.
                if ((playerAnimation.isPlaying == false))
                {
                    this.setState(StateName.Idle);
                    this.readyAttTime = this.readtAttTimeMax;
                }
                break;
        }
        // Death blink: the mesh toggles every 5 frames, changing 10 times by frame 50 and ending
        // visible; on frame 51 delete runs.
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
            if (flashCount>50)
            {
                delete();
            }
        }
    }
    /// <summary>
    /// Fires one bullet per call, since the loop runs only for i = 0. The target is the player's
    /// position jittered by up to 1.5 on x and raised by 0.5 to 2 on y. The launch angle is 90 +
    /// 10i when facing right and its mirror 90 - 10i when facing left, so both directions give 90
    /// here.
    /// </summary>
    public void doEveny_Bullet()
    {
        for (int i = 0; i < 1; i++)
        {
            // 发射子弹
            Bullet_ZhuiZongDaoDan tempbullet = Instantiate(bullet);
            tempbullet.gameObject.SetActive(true);
            tempbullet.init(dir, att, bullet_Speed, bullet_lifeTime);
            Vector3 tagPos= new Vector3(m_playerController.transform.position.x + UnityEngine.Random.Range(-1.5f, 1.5f), m_playerController.transform.position.y + UnityEngine.Random.Range(0.5f, 2f),0);
            if (dir==1)
            {
                tempbullet.setTagPos(tagPos, 90 + i * 10);
            }
            else
            {
                tempbullet.setTagPos(tagPos, 180 - (90 + i * 10));
            }
            // The position is set after init and setTagPos and flattened to z = 0; the attack
            // effect is placed at that muzzle point for 1.5.
            tempbullet.transform.position = new Vector3(firePosition.position.x, firePosition.position.y, 0);
            Eff_poolManager.instance.addEff(tempbullet.transform.position, EffType.eff_TieLongGuaiAttack, 1.5f);
        }
    }
    public void doEveny_Die()
    {
        Eff_poolManager.instance.addEff(this.transform.position, EffType.eff_TieLongGuaiDie,1.5f);
    }
    /// <summary>
    /// attLogic is empty here; Idle and Attack are handled in Update instead.
    /// </summary>
    void act()
    {
        attLogic();
        switch (this.state)
        {
            case StateName.Die:
                // Runs every frame while dead and removes the parent object, whereas Reset removes
                // this object.
                ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
                // Waiting on sliderHp2 lets the trailing bar drain to zero before the blink
                // starts; isDestroy keeps this from firing again.
                if (this.sliderHp2.value <= 0f && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.Hit:
                if ((playerAnimation.isPlaying == false))
                {
                    this.setState(StateName.Idle);
                }
                break;
        }
    }
    private void DestroyByClone()
    {
    }
    private void attLogic()
    {
    }
    /// <summary>
    /// Die is terminal: once it is reached no other state can be set, including the Idle that Reset
    /// requests. Every accepted change restarts the clip and clears isAttack.
    /// </summary>
    private void setState(StateName statename)
    {
        if (this.state == StateName.Die)
        {
            return;
        }
        this.state = statename;
        this.setAnimation(statename);
        this.isAttack = false;
        switch (statename)
        {
            case StateName.Die:
                this.Die();
                // Unless isDieFly is set, the CharacterController is turned off. Either way it is
                // shrunk to nothing and its center moved 10 units along z.
                if (!isDieFly)
                {
                    this.controller.enabled = false;
                }
                this.controller.height = 0;
                this.controller.radius = 0;
                this.controller.center = Vector3.forward * 10;
                this.velocity.x = 0f;
                break;
            default:
                break;
        }
    }
    private void setAnimation(StateName statename)
    {
        if ((bool)playerAnimation)
        {
            // Appending string.Empty turns the enum into its name, so StateName.Hit cross-fades to
            // the clip "Hit" over 0.1 seconds.
            playerAnimation.CrossFade(statename + string.Empty, 0.1f);
        }
    }
    /// <summary>
    /// Only -1 and 1 rotate the model (yaw -90 or 90); any other value changes dir without turning
    /// it.
    /// </summary>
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
    /// isAttack is set here, cleared by attEnd and also cleared by every setState.
    /// </summary>
    public void attStart()
    {
        isAttack = true;
       
    }
    public void attEnd()
    {
        isAttack = false;

    }


    /// <summary>
    /// A hit is ignored when the enemy is already dead or when the player stands farther than dis
    /// from centerPosition.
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
        int idir = m_playerController.IsAtLeftOf(transform.position);
        bearDir = m_playerController.getDir();
        // A directional hit counts only if the player faces the enemy: when IsAtLeftOf yields -1
        // the player must face dir 1, otherwise it must face -1.
        if (isDir)
        {
            if (idir == -1)
            {
                if (this.bearDir != 1)
                {
                    return;
                }
            }
            else
            {
                if (this.bearDir != -1)
                {
                    return;
                }
            }
        }
        // Kill credit, the kill counter and the coin drop come only on the hit that brings hp to
        // zero or below, because later hits return early.
        this.hp -= bearAtk;
        this.sliderHp.value = (float)this.hp / hpMax;
        if (this.hp <= 0)
        {
            setState(StateName.Die); //死亡
            this.hp = 0;
            countKill();
            DropItem();
        }
        else if (state != StateName.Attack)
        {
            // This is reached only outside Attack, so hits during an attack deal damage without
            // interrupting it or flashing red.
            setState(StateName.Hit);
            unAttChangedColor();
        }

        showAttNum(bearAtk);
    }
    public override void UnderAttackBySkill()
    {
        if (this.hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(base.name + " is underattack by skill");
        // An upward velocity of 3 is set before the damage is applied.
        this.velocity.y = 3f;
        // Skill damage scales with the enemy type: Ordinary loses full hpMax (an outright kill),
        // Elite half and Boss a quarter.
        int damage = 0;
        // Example: with hpMax 300 an Elite takes 150 and a Boss 75 per skill, so a Boss needs
        // four. Unlike UnderAttack, hp is not clamped to zero here.
        switch (this.CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                damage = (int)this.hpMax;
                break;
            case MyActor.enemyType.Elite:
                damage = (int)(this.hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:
                damage = (int)(this.hpMax * 0.25f);
                break;
        }
        this.hp -= damage;
        showAttNum(damage);
        this.sliderHp.value = (float)this.hp / this.hpMax;
        if (this.hp <= 0)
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
        // Hit is entered before the damage is applied; if the damage is lethal, the next setState
        // still moves from Hit to Die.
        setState(StateName.Hit);
        hp -= damage;
        this.showAttNum(damage);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
            countKill();
            DropItem();
        }
    }
    /// <summary>
    /// Tints the material red over 0.1 seconds and back to white over another 0.1, ending white
    /// whatever the tint was before.
    /// </summary>
    void unAttChangedColor()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(m_material.DOColor(Color.red, 0.1f));
        seq.Append(m_material.DOColor(Color.white, 0.1f));
        seq.Play();
    }
    public override void UnderAtcByPetSkill()
    {
        if (this.hp <= 0)
        {
            return;
        }
        base.UnderAtcByPetSkill();
    }
    private void Die()
    {
    }
    /// <summary>
    /// Random.Range(0, 100) gives 0 to 99, so score_JiLv acts as a percentage: 30 drops coins worth
    /// score on 30 of 100 rolls, 0 never drops and 100 or more always does.
    /// </summary>
    void DropItem()
    {
        if (Random.Range(0,100)< score_JiLv)
        {
            Obj_poolManager.instance.addJinBi(this.transform.position, score);
        }
    }
    Ray ray;

    private int groundLaskLayer;
    /// <summary>
    /// Casts down from one unit above point, for at most 10 units on the Map layer. It returns the
    /// hit distance from that raised origin, so ground 2 units below point gives 3, and 999 when
    /// nothing is hit.
    /// </summary>
    public float SampleHeight(Vector3 point)
    {
        Vector3 orgin = point;
        orgin.y += 1;
        ray.origin = orgin;
        ray.direction = Vector3.down;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10, groundLaskLayer))
        {
            Debug.DrawLine(orgin, hit.point);
            return hit.distance;
        }
        else
        {
            return 999;
        }
    }
    /// <summary>
    /// Clones skip Reset when destroyed.
    /// </summary>
    public void OnDestroy()
    {
        if (!isClone)
        {
            Reset();
        }
    }
    /// <summary>
    /// setState(Idle) has no effect once dead; the remaining lines remove this object from the
    /// nearby list and release references.
    /// </summary>
    public void Reset()
    {
        this.setState(StateName.Idle);
        if (ItemSceneController.Instance)
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        isDestroy = false;
        m_playerController = null;
        this.controller = null;
        sliderHp = null;
        sliderHp2 = null;
        this.oPoint = null;
        this.playerAnimation = null;
    }

    internal void SkillAttack()
    {
        this.buffTime = 1f;
    }
    /// <summary>
    /// Clears the blink state, and only a non-clone is destroyed, by destroying its parent object.
    /// A clone stays in Die with its mesh visible.
    /// </summary>
    private void delete()
    {
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (!isClone)
        {
            Debug.Log("删除普通怪");
            Destroy(base.transform.parent.gameObject, 0);
        }
    }

    /// <summary>
    /// Same damage path as UnderAttack, without the range and facing checks and without clamping hp
    /// to zero.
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
            countKill();
            DropItem();
        }
        else if (state != StateName.Attack)
        {
            setState(StateName.Hit);
            unAttChangedColor();
        }

        showAttNum(att);
    }
}
