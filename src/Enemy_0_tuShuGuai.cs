/*
 * Drives an enemy through a per-frame state machine with a first phase (Idle0, UnderAttack0) and a
 * second phase (Idle1, Attack1, UnderAttack1), joined by the Drilling0 and Unthread1 animations.
 * Update first runs act, which handles dying and hit recovery, then places the health bar and
 * steps the other states, most of which move on once the current animation stops. The damage entry
 * points lower hp, update sliderHp and call setState, which refuses every change once Die is
 * reached. The trailing sliderHp2, the Die branch of act and the flash counter in Update then
 * decide when the parent object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Enemy_0_tuShuGuai : MyEnemy
{
    public enum StateName
    {
        Die,

        Idle0,
        UnderAttack0,
        Drilling0,//钻地
        Idle1,
        Attack1,
        UnderAttack1,
        Unthread1//出地
    }

    /// <summary>
    /// sliderHp shows current health at once, while sliderHp2 trails it downward by hpDownSpeed per
    /// frame. In the Die state, sliderHp2 reaching zero starts the flash-out.
    /// </summary>
    public Slider sliderHp;
    public Slider sliderHp2;
    public Transform centerPosition;
    public Transform oPoint;
    /// <summary>
    /// Changed through setState, which also crossfades to the clip named after the value; InitFunc
    /// sets Idle0 directly without touching the animation.
    /// </summary>
    public StateName state = StateName.Idle0;
    public float attRadius = 1.6f;                  //攻击半径
    public Vector3 attBox = Vector3.zero;           //攻击范围
    float idleTime;//idle时间
    float idleTimeMin = 4;
    float idleTimeMax = 6;
    /// <summary>
    /// Attack cooldown: readyAttTime counts down from this in Idle1 and is refilled only after an
    /// Attack1 ends. InitFunc overwrites the default with the table's Attackwait value.
    /// </summary>
    float readtAttTimeMax = 0.5f;      //攻击时间max
    float readyAttTime = 0.5f;           //开始攻击时间
    bool isReadyAttack;

    public Animation playerAnimation;
    public MyActor.enemyType CurEnemyType;
    float collisionsTime = 1;
    float collisionsTimeMax = 1;

    /// <summary>
    /// Facing read from the player in UnderAttack and compared with the player's side for
    /// directional hits.
    /// </summary>
    int bearDir = 1;
    GameObject m_mesh;
    /// <summary>
    /// isDead, isFlash and flashCount drive the blinking removal in Update; delete clears all
    /// three.
    /// </summary>
    bool isDead;
    bool isFlash;
    int flashCount;
    public Boss1CiGroup obj_diCi;
    int timeCount;

    bool isDestroy;
    bool isAttack;
    Ray ray;
    int groundLaskLayer;
    /// <summary>
    /// Reused each frame for the health bar's anchored position.
    /// </summary>
    Vector2 tempHP = Vector2.zero;
    void Awake()
    {

    }
    /// <summary>
    /// Loads hp, attack, body hit, attack wait, score and coin-drop chance from the eData_0 row
    /// indexed by the current map id. Child 1 must hold a Renderer: its material is tinted on hits
    /// and its object is hidden while flashing.
    /// </summary>
    public override void InitFunc()
    {
        tag = "Enemy";
        controller = GetComponent<CharacterController>();
        controller.enabled = true;
        resetIdleTime();
        groundLaskLayer = LayerMask.GetMask("Map");

        hpMax = MyEnemyData.instance.eData_0.dataArray[GameRunSetting.getMapId()].Hp;
        hp = (int)hpMax;
        att = MyEnemyData.instance.eData_0.dataArray[GameRunSetting.getMapId()].Attack;
        bodyAtt = MyEnemyData.instance.eData_0.dataArray[GameRunSetting.getMapId()].Bodyhit;
        readtAttTimeMax = MyEnemyData.instance.eData_0.dataArray[GameRunSetting.getMapId()].Attackwait;
        score = MyEnemyData.instance.eData_0.dataArray[GameRunSetting.getMapId()].Score;
        score_JiLv = MyEnemyData.instance.eData_0.dataArray[GameRunSetting.getMapId()].Jinbidiaolv;//jinbidiaolv
        sliderHp.value = 1;
        sliderHp2.value = 1;
        // Must come after readtAttTimeMax is loaded, so the first cooldown uses the table value.
        resetAttTime();
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
        m_mesh = transform.GetChild(1).gameObject;
        state = StateName.Idle0;
        isDestroy = false;
    }
    public void OnDrawGizmos()
    {
        // Draws the Attack1 reach as a sphere and the detection box as a cube around
        // centerPosition; the two cliff probes below also draw their hit lines.
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, attBox);
        isDownRight();
        isDownLeft();


    }

    void resetIdleTime()
    {
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }
    void resetAttTime()
    {
        readyAttTime = readtAttTimeMax;
    }
    /// <summary>
    /// 随机方向
    /// </summary>
    public void randomDir()
    {
        // Random.Range with int bounds returns 0 or 1, giving an even choice of left or right.
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }
    void Start()
    {
        InitFunc();
        // Read once here; every state check in Update measures against it.
        m_playerController = GameManager.CurPigController;
        if (!m_playerController)
        {
            Debug.LogError("bear0 can not be found!");
        }
        GameManager.Instance.myEnemyList.Add(this);
    }
    void Update()
    {
        // While paused nothing runs, including the health-bar trail and the death flash.
        if (LevelControl._Instance.isPause)
        {
            return;
        }
        // act handles Die and the two hit states first; when it returns a hit state to Idle0, the
        // Idle0 check below already runs in the same frame.
        act();
        // The bar sits above the body at local y plus the y scale. For example, local position (3,
        // 1) with scale 2 puts it at (3, 3), with a scale of 0.04.
        tempHP.Set(this.transform.localPosition.x, this.transform.localPosition.y + this.transform.localScale.y);
        sliderHp.rectTransform().anchoredPosition = tempHP;
        sliderHp.rectTransform().localScale = this.transform.localScale * 0.01f * 2;
        // Lowering by hpDownSpeed each frame makes the trailing bar catch up over several frames
        // rather than at once.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }
        switch (state)
        {

            case StateName.Idle0://闲置
                    // The player entering attBox turns the enemy toward the player and starts
                    // Drilling0.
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
                        setState(StateName.Drilling0);
                    }
                    break;

            case StateName.Idle1://闲置
                    // The cooldown ticks only in Idle1. An attack needs it spent and the player
                    // within attRadius of centerPosition.
                    readyAttTime -= FrameworkInit.dTime;
                    if (readyAttTime <= 0 && Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= attRadius)
                    {
                        if (centerPosition.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                        setState(StateName.Attack1);                  
                    }

                    // Runs after the attack check, so on a frame where both conditions hold,
                    // Unthread1 replaces Attack1.
                    if (!MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
                    {
                        setState(StateName.Unthread1);
                    }
                
                    break;
                case StateName.Attack1://攻击
                    if (!playerAnimation.isPlaying)
                    {
                        setState(StateName.Idle1);
                        // setState does not touch the cooldown, so it is refilled here.
                        readyAttTime = readtAttTimeMax;
                    }
                    break;
                case StateName.Drilling0://钻地
                    if (!playerAnimation.isPlaying)
                    {
                        setState(StateName.Idle1);
                        // setState(Idle1) goes through setState's default branch, which turns
                        // attackEffect[0] on, so the effect must be switched off after that call,
                        // not before.
                        attackEffect[0].SetActive(false);
                    }
                    break;
                case StateName.Unthread1://出地
                    if (!playerAnimation.isPlaying)
                    {
                        setState(StateName.Idle0);
                        // Same ordering as at the end of Drilling0.
                        attackEffect[0].SetActive(false);
                    }
                    break;
        }
        // isDead is set only once the Die state sees sliderHp2 at zero. flashCount counts frames,
        // toggling visibility every 5th frame and deleting after frame 50, so the body blinks ten
        // times.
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
    /// Resets obj_diCi with this enemy's att value and shows it.
    /// </summary>
    public void doEvent_DiCi()
    {
        obj_diCi.reset(att);
        obj_diCi.gameObject.SetActive(true);
    }
    void act()                               //动作执行逻辑
    {
        attLogic();
       
        switch (state)
        {
            case StateName.Die:
                // Removes the parent object from the nearby-item list, and repeats this every
                // frame while in Die.
                ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
                // isDestroy makes the hand-off to the flash happen once, even though this branch
                // runs every frame.
                if (sliderHp2.value <= 0 && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.UnderAttack0://受击
            case StateName.UnderAttack1:
                // Both hit states return to Idle0 when the hit animation ends, so a hit in the
                // second phase also goes back to the first.
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle0);
                }
                break;
        }
    }
    void DestroyByClone()
    {

    }

    /// <summary>
    /// 攻击逻辑
    /// </summary>
    void attLogic()
    {        
    }
    #region  状态设置

    /// <summary>
    /// 设置某状态
    /// </summary>
    /// <param name="statename"></param>
    void setState(StateName statename)
    {
        // Die is final: once it is reached, no later call, Reset included, changes the state or
        // the animation.
        if (state == StateName.Die)
            return;
        state = statename;
        setAnimation(statename);
        // Any state change clears the flag that attStart sets.
        isAttack = false;
        switch (statename)
        {
            case StateName.Die:
                Die();
                // With isDieFly set, the controller stays enabled. Either way its capsule shrinks
                // to zero, its center moves 10 units along forward and horizontal velocity stops.
                if (!isDieFly)
                {
                    controller.enabled = false;
                }
                controller.height = 0;
                controller.radius = 0;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;
            case StateName.Drilling0:
            // default catches every state except Die and Unthread1, so entering Idle0, Idle1,
            // Attack1 or a hit state also turns attackEffect[0] on.
            default:
                attackEffect[0].SetActive(true);
                break;
            case StateName.Unthread1:
                attackEffect[0].SetActive(true);
                break;
        }
    }

    void setAnimation(StateName statename)
    {
        if (playerAnimation)
        {
            // The clip is named exactly as the enum value, e.g. "Attack1", and is crossfaded over
            // 0.1 s. With no Animation assigned, the state still changes.
            playerAnimation.CrossFade(statename + string.Empty, 0.1f);
        }
    }
    public override void setDir(int d)                  //设置方向
    {
        // Only -1 and 1 rotate the model (to -90 and 90 degrees about Y); any other value is
        // stored without turning.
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

    #endregion

    public void attStart()
    {
        isAttack = true;
    }
    public void attEnd()
    {
        isAttack = false;
    }
    /// <summary>
    /// 受击
    /// </summary>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }
        // A hit counts only while the player is within dis of centerPosition.
        if (m_playerController == null || (Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis))
        {
            return;
        }
        // dirs is the side the player stands on and bearDir the way the player faces, so with
        // isDir set the hit lands only when the player faces this enemy.
        int dirs = m_playerController.IsAtLeftOf(transform.position);
        bearDir = m_playerController.getDir();
        if (isDir)
        {
            if (dirs == -1)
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
        // hpMax is not an int (hp needs a cast from it), so the quotient keeps its fraction: hp 30
        // with hpMax 100 sets the bar to 0.3.
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            // On a killing blow, Die locks the state, hp is clamped at 0, the kill is counted and
            // a coin drop is rolled.
            setState(StateName.Die);
            hp = 0;
            countKill();
            DropItem();
        }
        else if (state != StateName.Attack1 && state != StateName.Drilling0 && state != StateName.Unthread1)
        {
            if (state == StateName.Idle0)
            {
                setState(StateName.UnderAttack0);
            }
            else
            {
                setState(StateName.UnderAttack1);
            }
            unAttChangedColor();
        }
        // The damage number shows even on the killing blow.
        showAttNum(bearAtk);
    }

    /// <summary>
    /// 设置被玩家技能攻击 
    /// </summary>
    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(name + " is underattack by skill");
        // Skill hits add upward velocity 3 and skip the hit state and red flash.
        velocity.y = 3;
        int damageNum = 0;
        // Damage depends on enemy type rather than on a passed value: Ordinary loses all of hpMax,
        // Elite half, Boss a quarter. For example, hpMax 100 as Boss loses 25, and any other type
        // takes 0.
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:

                damageNum = (int)hpMax;

                break;
            case MyActor.enemyType.Elite:
                damageNum = (int)(hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:

                damageNum = (int)(hpMax * 0.25f);

                break;
            default:
                break;
        }
        hp -= damageNum;
        showAttNum(damageNum);
        sliderHp.value = hp / hpMax;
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
        // This overload always enters a hit state first, even during Attack1, Drilling0 or
        // Unthread1, then applies the given damage.
        if (state == StateName.Idle0)
        {
            setState(StateName.UnderAttack0);
        }
        else
        {
            setState(StateName.UnderAttack1);
        }
        hp -= damage;
        showAttNum(damage);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {

            setState(StateName.Die);
            countKill();
            DropItem();
        }
    }
    #region 受击
    void unAttChangedColor()
    {
        // Tints the material red, then back to white, 0.1 s each.
        Sequence s = DOTween.Sequence();
        s.Append(m_material.DOColor(Color.red, 0.1f));
        s.Append(m_material.DOColor(Color.white, 0.1f));
        s.Play();
    }
    #endregion
    public override void UnderAtcByPetSkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAtcByPetSkill();

    }
    #region 栗子怪方法

    void Die()
    {

    }
    void DropItem()
    {

        // Random.Range with int bounds returns 0 to 99, so score_JiLv works as a percent: a value
        // of 30 drops coins worth score on rolls 0 to 29, 30 in 100.
        if (Random.Range(0, 100) < score_JiLv)
        {
            Obj_poolManager.instance.addJinBi(this.transform.position, score);
        }
    }
    #endregion




    #region 辅助方法




    public float SampleHeight(Vector3 point)
    {
        // The ray starts 1 unit above point and reaches 10 units down, on the Map layer only. It
        // returns the hit distance, or 999 when nothing is there.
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
    /// Probes 2 units ahead on the facing side. A result over 2 means ground more than 1 unit below
    /// the probe point, or no ground at all.
    /// </summary>
    bool isDownLeft()
    {
        if (dir == -1)
        {
            return SampleHeight(this.transform.position + Vector3.left * 2) > 2;
        }
        return false;
    }
    bool isDownRight()
    {
        if (dir == 1)
        {
            return SampleHeight(this.transform.position + Vector3.right * 2) > 2;
        }

        return false;
    }
    #endregion

    public void OnDestroy()
    {
        // Clones skip Reset on destruction.
        if (!isClone)
        {
            Reset();
        }
    }
    public void Reset()
    {
        // Goes through setState, so a dead enemy keeps Die here; the references are cleared
        // afterwards.
        this.setState(StateName.Idle0);

        if (ItemSceneController.Instance != null)
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);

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
        buffTime = 1;
    }

    void delete()
    {
        // Clones only have their flash state cleared; other instances also destroy the parent
        // object at once.
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (isClone)
        {

        }
        else
        {
            Debug.Log("删除普通怪");
            Destroy(this.transform.parent.gameObject, 0);
        }
    }
    /// <summary>
    /// Same damage path as UnderAttack, but without the range or facing checks.
    /// </summary>
    public override void fireAtt(int att)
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
            countKill();
            DropItem();
        }
        else if (state != StateName.Attack1 && state != StateName.Drilling0 && state != StateName.Unthread1)
        {
            if (state == StateName.Idle0)
            {
                setState(StateName.UnderAttack0);
            }
            else
            {
                setState(StateName.UnderAttack1);
            }
            unAttChangedColor();
        }
        showAttNum(att);
    }
}
