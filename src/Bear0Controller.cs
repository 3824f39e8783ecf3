/*
 * Runs one player hero. It holds the hero's HP, shield and post-hit protection timers, turns the
 * hero left or right, and turns gameplay events into state changes on a UnitFSM. Those events are
 * damage, healing, and contact with swings, vines, jump beds, boxes, slopes and bars.
 * InitPigController must run before almost every other member, because it creates the FSM, Props
 * and EffectPlayer that they dereference. BasePigUpdate counts the timers down; it is protected
 * and nothing here calls it, so the timers only run if a subclass calls it each frame.
 * GetTransition and SetTransition copy position, facing, parent, FSM state and that state's
 * attached object from one hero to another.
 */
using System.Collections;
using UnityEngine;

public class Bear0Controller : MonoBehaviour
{
    /// <summary>
    /// Seconds used for two things: the invulnerability after a non-fatal hit, and how long the
    /// healing effect stays on.
    /// </summary>
    public const float PRT_TIME = 1.5f;

    /// <summary>
    /// Assigned in InitPigController, so it points at whichever hero was initialized last.
    /// </summary>
    public static Bear0Controller Instance;

    public GameObject Weapon;

    /// <summary>
    /// Seconds of invulnerability left. UnderAttack sets it to PRT_TIME after a hit, and
    /// BasePigUpdate counts it down and clamps it at 0.
    /// </summary>
    public float dmgProtection;

    public GameObject pigMesh;

    public UnitProperties Props;

    public PigEffectPlayer EffectPlayer;

    protected bool isPushing;

    protected bool isWinning;

    public Animation m_animation;

    public UnitFSM FSM;

    public CharacterController characterController;

    public GameObject Shadow;

    public float speed = 6f;

    public float jumpSpeed = 8f;

    public float gravity = 20f;

    /// <summary>
    /// Velocity written by jump beds and bars. Jump beds write x and y separately, so a bed can
    /// override one axis and leave the other as it was.
    /// </summary>
    public Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// Prefix for animation clip names; each clip is this prefix plus an ActionState name, e.g.
    /// "Bear_" with Win gives "Bear_Win".
    /// </summary>
    public string heroName = "Bear_";

    public float ShieldDuration = 10f;

    public int HeroID { get; set; }

    public bool IsAlive { get; set; }

    public bool YongYou { get; set; }

    /// <summary>
    /// 1 means facing right (yaw 90) and -1 means facing left (yaw 270). setDir stores any other
    /// value but does not rotate for it.
    /// </summary>
    protected int dir;

    /// <summary>
    /// Shield seconds left; while it is above zero, UnderAttack ignores all damage.
    /// </summary>
    private float shieldTimer;

    public void faceToPlayer()
    {
        // Sets a fixed yaw of 180 but leaves dir unchanged, so getDir and IsFaceTo still report
        // the earlier facing.
        this.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
    }

    public void faceToFront()
    {
    }

    public bool IsPushing { get; set; }

    public bool IsWinning { get; set; }

    public void SetShadowVisible(bool val)
    {
        this.Shadow.SetActive(val);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Sets up the hero for the given index, which becomes both HeroID and the key for
    /// UnitProperties. A missing component is only logged and setup goes on.
    /// </summary>
    public virtual void InitPigController(int pigIndex)
    {
        this.HeroID = pigIndex;
        Instance = this;
        this.IsAlive = true;
        this.characterController = GetComponent<CharacterController>();
        if (!this.characterController)
        {
            Debug.LogError("None CharacterController at Bear0");
        }

        // An Animation assigned in the inspector takes priority; GetComponent is only tried as a
        // fallback.
        if (!this.m_animation)
        {
            this.m_animation = GetComponent<Animation>();
        }

        if (!this.m_animation)
        {
            Debug.LogError("None Animation Component attached to Hero");
        }

        // Virtual hook, empty here, that subclasses can use to set clip wrap modes once
        // m_animation is known.
        this.SetAnimationWrapMode();
        // The FSM is built against this gameObject and initialized before any state change; later
        // members cast its states to concrete types.
        this.FSM = new UnitFSM(this.gameObject);
        this.FSM.InitFSM();
        this.Props = new UnitProperties(pigIndex);
        // EffectPlayer must sit on a child named "Effect"; the heal and shield effects are driven
        // through it.
        this.EffectPlayer = this.transform.FindChild("Effect").GetComponent<PigEffectPlayer>();
        if (!this.EffectPlayer)
        {
            Debug.LogError("None EffectPlayer attached to Pig prefab");
        }

        // Every hero starts with its weapon hidden and facing right.
        this.SetWeaponVisibility(false);
        this.setDir(1);
    }

    /// <summary>
    /// Coroutine: only the hero whose HeroID matches GameData.heroID waits 0.5 s and then switches
    /// to RUCHANG; any other hero finishes at once.
    /// </summary>
    public IEnumerator setRuChang()
    {
        if (GameData.heroID == this.HeroID)
        {
            yield return new WaitForSeconds(0.5f);
            this.FSM.ChangeState(U_STATE.RUCHANG);
        }

        yield return null;
    }

    protected void BasePigUpdate()
    {
        // Counts down by frame time and clamps at zero, e.g. after a hit the value goes from 1.5
        // to 0 over about 90 frames at 60 fps.
        this.dmgProtection -= Time.deltaTime;
        if (this.dmgProtection < 0f)
        {
            this.dmgProtection = 0f;
        }

        // Only ticks while positive. When it crosses zero, SetShield(false) resets it to 0 and
        // hides the effect, so that happens once per shield.
        if (this.shieldTimer > 0f)
        {
            this.shieldTimer -= Time.deltaTime;
            if (this.shieldTimer <= 0f)
            {
                this.SetShield(false);
            }
        }
    }

    private void FixedUpdate()
    {
        // Forces z back to 0 every physics step, which keeps the hero on a single 2D plane
        // whatever moved it.
        Vector3 pos = this.transform.position;
        this.transform.position = new Vector3(pos.x, pos.y, 0);
    }

    /// <summary>
    /// True if the CharacterController reports grounded, or if a 0.2-unit downward ray hits a
    /// non-trigger collider. Only the nearest hit is tested, so a trigger right below gives false.
    /// </summary>
    public bool IsNearGround()
    {
        if (this.characterController.isGrounded)
        {
            return true;
        }

        float rayLength = 0.2f;
        RaycastHit raycastHit;
        if (Physics.Raycast(this.transform.position, Vector3.down, out raycastHit, rayLength))
        {
            if (raycastHit.collider.isTrigger)
            {
                return false;
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    public void setDir(int d)
    {
        this.dir = d;
        if (d == -1)
        {
            this.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
        }
        else if (d == 1)
        {
            this.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        }
    }

    public int getDir()
    {
        return this.dir;
    }

    public virtual void SetAnimationWrapMode()
    {
    }

    public void setPlayerAnimation(ActionState state)
    {
        // Adding string.Empty turns the enum into its name, the same as ToString below. A missing
        // clip is logged and the CrossFade is skipped.
        if (this.m_animation[this.heroName + state + string.Empty] == null)
        {
            Debug.Log(this.heroName + state + "animation not exist");
            return;
        }

        this.m_animation.CrossFade(this.heroName + state.ToString(), 0.1f);
    }

    protected void setAnimationSpeed(ActionState state, float speed)
    {
        // Unlike setPlayerAnimation, there is no check that the clip exists here.
        this.m_animation[this.heroName + state + string.Empty].speed = speed;
    }

    public void AddHP(int amount)
    {
        // Caps at MaxHP but not at zero, e.g. HP 90, MaxHP 100, amount 20 gives 100.
        this.Props.HP += amount;
        if (this.Props.HP > this.Props.MaxHP)
        {
            this.Props.HP = this.Props.MaxHP;
        }

        this.EffectPlayer.SetJiaxueEffect(true);
        // Every call starts its own coroutine, and each one hides the effect PRT_TIME after it
        // started, so an earlier heal can hide the effect of a later one.
        this.StartCoroutine(this.SetJiaxueEffectDisable());
    }

    private IEnumerator SetJiaxueEffectDisable()
    {
        yield return new WaitForSeconds(Bear0Controller.PRT_TIME);
        this.EffectPlayer.SetJiaxueEffect(false);
    }

    public void SetShield(bool enable)
    {
        if (enable)
        {
            // Enabling always restarts the shield at the full ShieldDuration, even if one is
            // already active.
            this.shieldTimer = this.ShieldDuration;
        }
        else
        {
            this.shieldTimer = 0f;
        }

        this.EffectPlayer.SetHudunEffect(enable);
    }

    public void addRunEffect()
    {
    }

    public void Win()
    {
        this.setPlayerAnimation(ActionState.Win);
        this.IsWinning = true;
    }

    /// <summary>
    /// Gives the sign of f as -1, 0 or 1, in the same form as dir.
    /// </summary>
    public static int GetUnitDirection(float f)
    {
        if (f > 0f)
        {
            return 1;
        }

        if (f < 0f)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Captures where the hero is and what it is doing. For swing, vine and push states it also
    /// takes the object the current state is holding, so another hero can resume it.
    /// </summary>
    public UnitTransition GetTransition()
    {
        UnitTransition transition = new UnitTransition();
        transition.dir = this.dir;
        transition.position = this.transform.position;
        transition.rotation = this.transform.rotation;
        transition.parent = this.transform.parent;
        transition.unitState = this.FSM.CurrentStateName;
        // These casts rely on the FSM's current state object being the matching class for each of
        // these three state names.
        switch (transition.unitState)
        {
            case U_STATE.DIAOHUAN:
                transition.diaohuanCtrl = ((StateDiaoHuan) this.FSM.GetCurrentState()).currentDiaohuan;
                break;
            case U_STATE.TENGWAN:
                transition.tengwanCtrl = ((StateTengwan) this.FSM.GetCurrentState()).CurrentTengWan;
                break;
            case U_STATE.PUSH:
                transition.boxCtrl = ((StatePushItem) this.FSM.GetCurrentState()).boxController;
                break;
            default:
                break;
        }

        return transition;
    }

    public void OnTransitionOut()
    {
    }

    /// <summary>
    /// Applies a captured transition. The swing, vine or box is put into the target state before
    /// ChangeState, so that state finds its object on entry.
    /// </summary>
    public void SetTransition(UnitTransition transit)
    {
        this.setDir(transit.dir);
        this.transform.position = transit.position;
        this.transform.rotation = transit.rotation;
        this.transform.parent = transit.parent;
        switch (transit.unitState)
        {
            case U_STATE.DIAOHUAN:
            {
                StateDiaoHuan state = (StateDiaoHuan) this.FSM.GetState(U_STATE.DIAOHUAN);
                state.currentDiaohuan = transit.diaohuanCtrl;
                break;
            }

            case U_STATE.TENGWAN:
            {
                StateTengwan state = (StateTengwan) this.FSM.GetState(U_STATE.TENGWAN);
                state.CurrentTengWan = transit.tengwanCtrl;
                break;
            }

            case U_STATE.PUSH:
            {
                StatePushItem state = (StatePushItem) this.FSM.GetState(U_STATE.PUSH);
                state.boxController = transit.boxCtrl;
                break;
            }

            // Some states are not resumed directly: CLIMB becomes JUMP, DIE becomes IDLE and IDLE
            // becomes RUCHANG. The early return skips the final ChangeState.
            case U_STATE.CLIMB:
                this.FSM.ChangeState(U_STATE.JUMP);
                return;
            case U_STATE.DIE:
                this.FSM.ChangeState(U_STATE.IDLE);
                return;
            case U_STATE.IDLE:
                this.FSM.ChangeState(U_STATE.RUCHANG);
                return;
            default:
                break;
        }

        this.FSM.ChangeState(transit.unitState);
    }

    /// <summary>
    /// Damage is ignored while the level is paused, after the boss is dead, while shielded, during
    /// post-hit protection, or when already in HITED or DIE. The checks run in that order.
    /// </summary>
    public virtual void UnderAttack(int dmg)
    {
        if (LevelControl._Instance.isPause)
        {
            return;
        }

        if (GameRunSetting.getBossDead())
        {
            return;
        }

        if (this.shieldTimer > 0f)
        {
            return;
        }

        if (this.dmgProtection > 0f)
        {
            return;
        }

        U_STATE currState = this.FSM.CurrentStateName;
        if (currState == U_STATE.HITED || currState == U_STATE.DIE)
        {
            return;
        }

        this.Props.HP -= dmg;
        Debug.Log("Pig is underattack " + dmg);
        // On death HP is clamped to 0, the FSM enters DIE, the UI marks this hero, and a death
        // counter is increased.
        if (this.Props.HP <= 0)
        {
            this.Props.HP = 0;
            this.IsAlive = false;
            this.FSM.ChangeState(U_STATE.DIE);
            gameUiScript.Instance.setZhenwang(this.HeroID, true);
            GameRunSetting.setNum_pigDie();
        }
        else
        {
            // A non-fatal hit grants PRT_TIME of protection and knocks the hero backward. Facing
            // right (dir 1) gives hurtVec (-3, 6); facing left gives (3, 6).
            this.dmgProtection = Bear0Controller.PRT_TIME;
            Vector2 hurtVec = new Vector2(3, 6);
            hurtVec.x *= -this.dir;
            this.FSM.ChangeState(U_STATE.HITED);
            // The cast assumes that entering HITED makes a StateHurt the current state.
            StateHurt stateHurt = (StateHurt) this.FSM.GetCurrentState();
            stateHurt.SetHurtMove(hurtVec);
            // Hero 1 plays its own hurt sound; every other hero plays the shared one.
            if (this.HeroID == 1)
            {
                Music.Instance().playSound("feifeiaida");
            }
            else
            {
                Music.Instance().playSound("bear_hurt");
            }
        }
    }

    /// <summary>
    /// Restores full HP and clears the UI death mark, but does not change the FSM state.
    /// </summary>
    public void Revive()
    {
        this.IsAlive = true;
        this.Props.HP = this.Props.MaxHP;
        gameUiScript.Instance.setZhenwang(this.HeroID, false);
    }

    public virtual void attack1()
    {
    }

    public void attack1End()
    {
    }

    public virtual void attack2()
    {
    }

    public void attack3()
    {
    }

    public void attack4()
    {
    }

    public void attack1Effect()
    {
    }

    protected void closeEffect1()
    {
    }

    public void attack1EffectEnd()
    {
    }

    public void attack2Effect()
    {
    }

    protected void CloseEffect2()
    {
    }

    public void attackReady1()
    {
    }

    public void attackReady2()
    {
    }

    public void attackReady3()
    {
    }

    public void att4EffStart()
    {
    }

    public void att4EffEnd()
    {
    }

    public void attackJump()
    {
    }

    /// <summary>
    /// Judged by FSM state alone, RUN or IDLE, not by physics; isControllerOnGround and
    /// IsNearGround check physics instead.
    /// </summary>
    public bool IsPigOnGround()
    {
        U_STATE currentState = this.FSM.CurrentStateName;
        if (currentState == U_STATE.RUN || currentState == U_STATE.IDLE)
        {
            return true;
        }

        return false;
    }

    public bool isControllerOnGround()
    {
        if (this.characterController.isGrounded)
        {
            return true;
        }

        return false;
    }

    public bool isPigOnDiaoHuan()
    {
        U_STATE currentState = this.FSM.CurrentStateName;
        if (currentState == U_STATE.DIAOHUAN)
        {
            return true;
        }

        return false;
    }

    public void SetWeaponVisibility(bool val)
    {
        if (this.Weapon != null)
        {
            this.Weapon.SetActive(val);
        }
    }

    /// <summary>
    /// A swing can only be caught from JUMP. The swing is stored in its state before the switch so
    /// the state has it on entry.
    /// </summary>
    public void OnEnterDiaohuan(DiaohuanController diaohuan)
    {
        if (this.FSM.CurrentStateName == U_STATE.JUMP)
        {
            StateDiaoHuan stateDiaoHuan = (StateDiaoHuan) this.FSM.GetState(U_STATE.DIAOHUAN);
            stateDiaoHuan.currentDiaohuan = diaohuan;
            this.FSM.ChangeState(U_STATE.DIAOHUAN);
        }
    }

    public void OnEnterTengWan(TengWanController tengwan)
    {
        if (this.FSM.CurrentStateName == U_STATE.JUMP)
        {
            StateTengwan stateTengwan = (StateTengwan) this.FSM.GetState(U_STATE.TENGWAN);
            stateTengwan.CurrentTengWan = tengwan;
            this.FSM.ChangeState(U_STATE.TENGWAN);
        }
    }

    public void OnExitTengWan(TengWanController tengwan)
    {
        if (this.FSM.CurrentStateName == U_STATE.TENGWAN)
        {
            this.FSM.ChangeState(U_STATE.JUMP);
        }
    }

    /// <summary>
    /// Always switches to JUMP. A fixed-path bed sets both velocity axes and locks turning.
    /// Otherwise a zero force component leaves that axis of moveDirection as it was.
    /// </summary>
    public void OnEnterJumpBed(JumpBed bed)
    {
        this.FSM.ChangeState(U_STATE.JUMP);
        if (bed.IsFixedPath)
        {
            this.moveDirection.y = bed.FixedJumpForce.y;
            this.moveDirection.x = bed.FixedJumpForce.x;
            StateJump stateJump = (StateJump) this.FSM.GetState(U_STATE.JUMP);
            stateJump.LockTurnning = true;
        }
        else
        {
            if (bed.JumpForce.y != 0f)
            {
                this.moveDirection.y = bed.JumpForce.y;
            }

            if (bed.JumpForce.x != 0f)
            {
                this.moveDirection.x = bed.JumpForce.x;
            }
        }
    }

    public void OnEnterPushBox(BoxController box)
    {
        // Pushing starts only while running toward the box; IsFaceTo returns false when the x
        // positions are equal.
        if (this.FSM.CurrentStateName == U_STATE.RUN && this.IsFaceTo(box.transform.position))
        {
            Debug.Log("Enter push");
            StatePushItem statePushItem = (StatePushItem) this.FSM.GetState(U_STATE.PUSH);
            statePushItem.boxController = box;
            this.FSM.ChangeState(U_STATE.PUSH);
        }
    }

    public void OnStayPushBox(BoxController box)
    {
        // Called on every trigger stay, so a hero who later starts running toward the box still
        // begins pushing.
        if (this.FSM.CurrentStateName != U_STATE.PUSH)
        {
            this.OnEnterPushBox(box);
        }
    }

    public void OnExitPushBox(BoxController box)
    {
        if (this.FSM.CurrentStateName == U_STATE.PUSH)
        {
            // Leaves pushing for IDLE only if the hero is still in PUSH, so other states are not
            // overwritten.
            this.FSM.ChangeState(U_STATE.IDLE);
        }
    }

    /// <summary>
    /// Returns -1 when the hero's x is smaller than pos.x, 1 when larger, and 0 when equal.
    /// </summary>
    public int IsAtLeftOf(Vector3 pos)
    {
        if (this.transform.position.x < pos.x)
        {
            return -1;
        }

        if (this.transform.position.x > pos.x)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// E.g. hero at x 2, box at x 5: IsAtLeftOf gives -1, so this is true only with dir 1.
    /// </summary>
    public bool IsFaceTo(Vector3 pos)
    {
        int left = this.IsAtLeftOf(pos);
        if (left == -1 && this.dir == 1)
        {
            return true;
        }

        if (left == 1 && this.dir == -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike swings and vines, the slope is entered from any state, with its controller stored
    /// before the switch.
    /// </summary>
    internal void OnEnterHuapo(HuapoController huapoControl)
    {
        StateHuapo stateHuapo = (StateHuapo) this.FSM.GetState(U_STATE.HUAPO);
        stateHuapo.CurrentHuapo = huapoControl;
        this.FSM.ChangeState(U_STATE.HUAPO);
    }

    /// <summary>
    /// Always switches to JUMP with turning locked, whatever the current state is.
    /// </summary>
    internal void OnExitHuapo(HuapoController huapoControl)
    {
        this.FSM.ChangeState(U_STATE.JUMP);
        StateJump stateJump = (StateJump) this.FSM.GetState(U_STATE.JUMP);
        stateJump.LockTurnning = true;
    }

    internal void OnStayHuapo(HuapoController huapoController)
    {
        if (this.FSM.CurrentStateName != U_STATE.HUAPO)
        {
            this.OnEnterHuapo(huapoController);
        }
    }

    /// <summary>
    /// Only entered from JUMP, as on the vine. The hero slides along the bar the way its right axis
    /// points, at run speed, as on a slope.
    /// </summary>
    internal void OnEnterHuagan(HuagansController huagan)
    {
        if (this.FSM.CurrentStateName == U_STATE.JUMP)
        {
            this.moveDirection = huagan.transform.right * this.speed;
            this.setDir(GetUnitDirection(this.moveDirection.x));
            this.FSM.ChangeState(U_STATE.HUAPO);
        }
    }

    /// <summary>
    /// Leaves the bar as a jump with turning locked, as off a slope.
    /// </summary>
    internal void OnExitHuagan(HuagansController huagan)
    {
        if (this.FSM.CurrentStateName == U_STATE.HUAPO)
        {
            this.FSM.ChangeState(U_STATE.JUMP);
            StateJump stateJump = (StateJump) this.FSM.GetState(U_STATE.JUMP);
            stateJump.LockTurnning = true;
        }
    }

    /// <summary>
    /// True only while the FSM is in RAISE.
    /// </summary>
    public bool isJuXiangZi()
    {
        if (this.FSM.CurrentStateName == U_STATE.RAISE)
        {
            return true;
        }

        return false;
    }
}
