/*
 * Drives one enemy type in a side-view level. InitFunc reads its stats from the data row for the
 * current map. Each unpaused frame, Update moves it, keeps its health bars in place, and runs a
 * small state machine. In that machine, Idle turns to face the player inside a box and then
 * switches to Attack, and Attack returns to Idle once its animation stops. The damage entry points
 * lower hp and enter the terminal Die state on a lethal hit. After that, act waits for the
 * trailing bar to empty, and Update blinks the mesh before deleting the parent object.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using VacuumShaders.CurvedWorld;
using System;

public class Enemy_1_JieKeGuai : MyEnemy
{
    /// <summary>
    /// Shows the current hp fraction; the damage methods set it directly to hp / hpMax.
    /// </summary>
    public Slider sliderHp;
    /// <summary>
    /// Trails sliderHp by hpDownSpeed per frame, and the Die state waits for it to reach 0 before
    /// the blink-out starts.
    /// </summary>
    public Slider sliderHp2;
    /// <summary>
    /// Origin for the Idle attack box test, the hit-distance check in UnderAttack, and the gizmos.
    /// </summary>
    public Transform centerPosition;
    public Transform firePosition;
    public Transform oPoint;

    private float idleTime = 0;
    private bool isReadyAttack = false;
    public Animation playerAnimation;
    public MyActor.enemyType CurEnemyType;
    private GameObject m_mesh;
    /// <summary>
    /// isDead, isFlash and flashCount drive the blinking that follows death; delete clears all
    /// three.
    /// </summary>
    bool isDead = false;
    bool isFlash = false;
    int flashCount = 0;
    private int timeCount;
    /// <summary>
    /// Makes sure the Die state sets isDead only once.
    /// </summary>
    private bool isDestroy;
    private bool isAttack;
    private Ray ray;
    /// <summary>
    /// Mask for the "Map" layer, filled in InitFunc and used only by SampleHeight.
    /// </summary>
    private int groundLaskLayer;
    public enum StateName
    {
        Die,
        Idle,
        Attack,
        UnderAttack,
    };
    public StateName state = StateName.Idle;    
    public float attRadius = 1.6f;
    /// <summary>
    /// Size of the box that Idle tests the player's position against; at the default zero, the Idle
    /// branch never sees the player.
    /// </summary>
    public Vector3 attBox = Vector3.zero;
    private float idleTimeMin = 4;
    private float idleTimeMax = 6;
    /// <summary>
    /// Replaced in InitFunc by the row's Attackwait; readyAttTime counts down from it.
    /// </summary>
    private float readtAttTimeMax = 0.5f;
    private float readyAttTime = 0.5f;
    private float collisionsTime = 1;
    private float collisionsTimeMax = 1;
    private int bearDir = 1;
    Vector2 tempHP = Vector2.zero;

    public Bullet_JieKe bullet;
    public float bullet_Speed = 5;
    public float bullet_lifeTime = 3;
    private void Awake()
    {
    }
    /// <summary>
    /// Start calls this before Update runs, and Update depends on it for m_material and m_mesh,
    /// both taken from child index 1, which needs a Renderer. Every stat comes from the same row,
    /// chosen by the map id.
    /// </summary>
    public override void InitFunc()
    {
        tag = "Enemy";
        controller = GetComponent<CharacterController>();
        controller.enabled = true;
        resetIdleTime();
        groundLaskLayer = LayerMask.GetMask("Map");
        hpMax = MyEnemyData.instance.eData_1.dataArray[GameRunSetting.getMapId()].Hp;
        hp = (int)hpMax;
        att = MyEnemyData.instance.eData_1.dataArray[GameRunSetting.getMapId()].Attack;
        bodyAtt = MyEnemyData.instance.eData_1.dataArray[GameRunSetting.getMapId()].Bodyhit;
        readtAttTimeMax = MyEnemyData.instance.eData_1.dataArray[GameRunSetting.getMapId()].Attackwait;
        score = MyEnemyData.instance.eData_1.dataArray[GameRunSetting.getMapId()].Score;
        score_JiLv = MyEnemyData.instance.eData_1.dataArray[GameRunSetting.getMapId()].Jinbidiaolv;
        sliderHp.value = 1;
        sliderHp2.value = 1;
        resetAttTime();
        // Renderer.material returns an instance owned by this renderer, so the red flash tints
        // only this enemy.
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        state = StateName.Idle;
        isDestroy = false;
    }
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, attBox);
    }
    void resetIdleTime()
    {
        idleTime = UnityEngine.Random.Range(idleTimeMin, idleTimeMax);
    }
    void resetAttTime()
    {
        readyAttTime = readtAttTimeMax;
    }
    /// <summary>
    /// The integer Range(0, 2) returns 0 or 1, which maps to -1 or 1.
    /// </summary>
    public void randomDir()
    {
        setDir((UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1));
    }
    /// <summary>
    /// Only -1 and 1 rotate the body, to -90 or 90 degrees about y; any other value is stored
    /// without turning it.
    /// </summary>
    public override void setDir(int d)
    {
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
    /// <summary>
    /// Registers in GameManager's enemy list after init and logs an error when no player controller
    /// exists.
    /// </summary>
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
        if (LevelControl._Instance.isPause)
        {
            return;
        }
        act();
        move();
        // Puts the bar half a unit above the top of the body: a local y of 2 with scale.y 1 gives
        // 3.5. The bar is then scaled to 0.02 of the body's scale.
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y + 0.5f);
        sliderHp.rectTransform().anchoredPosition = tempHP;
        sliderHp.rectTransform().localScale = transform.localScale * 0.01f * 2;
        // Moves the trailing bar toward sliderHp without overshooting and keeps it within 0..1.
        // For example, a drop from 1 to 0.4 at an hpDownSpeed of 0.05 takes 12 frames.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
            if (sliderHp2.value <= sliderHp.value)
            {
                sliderHp2.value = sliderHp.value;
            }
            if (sliderHp2.value <= 0)
            {
                sliderHp2.value = 0;
            }
        }
        else if (sliderHp2.value < sliderHp.value)
        {
            sliderHp2.value += hpDownSpeed;
            if (sliderHp2.value >= sliderHp.value)
            {
                sliderHp2.value = sliderHp.value;
            }
            if (sliderHp2.value >= 1)
            {
                sliderHp2.value = 1;
            }
        }
        switch (state)
        {
            case StateName.Idle:
                // The countdown advances only while the player is inside attBox. It runs on
                // FrameworkInit.dTime, not on Unity's deltaTime.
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
                    readyAttTime -= FrameworkInit.dTime;
                    if (readyAttTime <= 0)
                    {
                        // Turns to face the player again in the frame the attack starts.
                        if (centerPosition.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                        setState(StateName.Attack);
                    }
                }
                break;

            case StateName.Attack:
                // Once the attack clip ends, the state goes back to Idle with a fresh wait and the
                // attack effect hidden.
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                    readyAttTime = readtAttTimeMax;
                    attackEffect[0].SetActive(false);
                }
                break;
        }
        // flashCount rises once per frame, and visibility flips every 5 frames, 10 times in all.
        // The counter passes 50 at frame 51, and delete runs then.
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
    /// Spawns a new copy of the bullet prefab at firePosition with z forced to 0. It passes the
    /// current facing and the attack value to the bullet.
    /// </summary>
    public void doEveny_Bullet()
    {
        Bullet_JieKe _bullet = GameObject.Instantiate(bullet);
        _bullet.gameObject.SetActive(true);
        _bullet.init(dir, att, bullet_Speed, bullet_lifeTime);
        _bullet.transform.position = new Vector3(firePosition.position.x, firePosition.position.y, 0);
    }
    /// <summary>
    /// In Die, the parent is removed from the nearby-item list and dieMove runs every frame. The
    /// blink-out is flagged only after the trailing bar has drained to 0.
    /// </summary>
    void act()
    {
        attLogic();
        switch (state)
        {
            case StateName.Idle:
                break;
            case StateName.Die:
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                if (sliderHp2.value <= 0 && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.UnderAttack:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            default:
                break;
        }
    }
    void DestroyByClone()
    {

    }
    void attLogic()
    {

    }
    /// <summary>
    /// Die is terminal: once it is reached, every later call returns here. Because of this, Reset's
    /// switch to Idle does nothing on a dead enemy.
    /// </summary>
    void setState(StateName statename)
    {
        if (state == StateName.Die)
            return;
        state = statename;
        setAnimation(statename);
        isAttack = false;
        switch (statename)
        {
            // Shrinks the controller to nothing and moves its center 10 units forward, which takes
            // it out of play. Horizontal velocity is zeroed, and the controller stays enabled only
            // when isDieFly is set.
            case StateName.Die:
                Die();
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
                attackEffect[0].SetActive(true);
                break;
            default:
                break;
        }
    }
    void setAnimation(StateName statename)
    {
        if (playerAnimation)
        {
            // Clip names must match the enum names, such as "Idle" or "UnderAttack", because the
            // state's name is the clip that gets cross-faded.
            playerAnimation.CrossFade(statename + string.Empty, 0.1f);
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

    /// <summary>
    /// Ignores hits once hp is 0 or below, and hits from a player farther than dis from
    /// centerPosition.
    /// </summary>
    public override void UnderAttack(int bearAtk, float dis, UnityEngine.Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }
        if (m_playerController == null || Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis)
        {
            return;
        }

        int curDir = m_playerController.IsAtLeftOf(transform.position);
        bearDir = m_playerController.getDir();
        // curDir is the side the player stands on and bearDir the way the player faces. With isDir
        // set, the hit therefore lands only when the player faces this enemy.
        if (isDir)
        {
            if (curDir == -1)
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
        sliderHp.value = (float)hp / hpMax;
        // On a lethal hit, hp is clamped to 0, the kill is counted, and a drop is rolled. On a
        // non-lethal hit outside Attack, the hurt animation and red flash play, so an attack in
        // progress is not interrupted. The damage number shows in both cases.
        if (hp <= 0)
        {
            setState(StateName.Die);
            hp = 0;
            countKill();
            DropItem();
        }
        else if (state != StateName.Attack)
        {
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        showAttNum(bearAtk);
    }
    /// <summary>
    /// Damage is a share of hpMax set by CurEnemyType. For an hpMax of 200, an Ordinary enemy takes
    /// 200, an Elite 100 and a Boss 50; any other type takes 0. The hit also gives an upward
    /// velocity of 3.
    /// </summary>
    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(name + " is underattack by skill");
        velocity.y = 3;
        int _att = 0;
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                _att = (int)hpMax;
                break;
            case MyActor.enemyType.Elite:
                _att = (int)(hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:
                _att = (int)(hpMax * 0.25f);
                break;
            default:
                break;
        }
        hp -= _att;
        showAttNum(_att);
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
        // This overload always plays the hurt state, even during an attack, whose effect it ends.
        attackEffect[0].SetActive(false);
        setState(StateName.UnderAttack);
        // The hurt state is entered before the damage is applied, so a lethal hit goes through
        // UnderAttack and then Die within this single call.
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
    /// <summary>
    /// Tints the material red and back to white over 0.1 seconds each.
    /// </summary>
    void unAttChangedColor()
    {
        Sequence s = DOTween.Sequence();
        s.Append(m_material.DOColor(Color.red, 0.1f));
        s.Append(m_material.DOColor(Color.white, 0.1f));
        s.Play();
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
    /// <summary>
    /// Range(0, 100) returns 0 to 99, so score_JiLv is a percent chance: a value of 30 drops score
    /// coins on 30 of the 100 outcomes.
    /// </summary>
    void DropItem()
    {
        if (UnityEngine.Random.Range(0, 100) < score_JiLv)
        {
            Obj_poolManager.instance.addJinBi(transform.position, score);
        }
    }
    /// <summary>
    /// Casts up to 10 units down from one unit above the point on the Map layer. A hit 0.5 below
    /// the point returns 1.5; no hit returns 999.
    /// </summary>
    public float SampleHeight(Vector3 point)
    {
        Vector3 p = point;
        p.y++;
        ray.origin = p;
        ray.direction = Vector3.down;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10, groundLaskLayer))
        {
            Debug.DrawLine(p, hit.point);
            return hit.distance;
        }

        return 999;
    }
    /// <summary>
    /// Only non-clone instances clear their state when destroyed.
    /// </summary>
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
    /// <summary>
    /// Removes this object from the nearby-item list when that controller exists, then drops its
    /// references to the controller, the sliders, the animation and the player.
    /// </summary>
    public void Reset()
    {
        setState(StateName.Idle);
        if (ItemSceneController.Instance != null)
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
        buffTime = 1f;
    }
    /// <summary>
    /// Lowers the summon count only while it is positive, then resets the blink state. Only a
    /// non-clone destroys its parent object.
    /// </summary>
    private void delete()
    {
        if (GameRunSetting.getNum_enemySummon() > 0)
        {
            GameRunSetting.setNum_enemySummon(-1);
        }
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (isClone)
        {

        }
        else
        {
            Debug.Log("删除普通怪");
            Destroy(transform.parent.gameObject, 0f);

        }
    }
    /// <summary>
    /// Applies damage like UnderAttack, but without the distance and facing checks.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }
        hp -= att;
        sliderHp.value = (float)hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
            countKill();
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
