/*
 * A playable hero built on Bear0Controller that throws a PlayerBullet on attack1 and can climb
 * nets. InitPigController allows a third jump, replaces the jump attack with StateChongCi and adds
 * a CLIMB state. OnEnterNet and OnExitNet move the state machine into and out of that state.
 * Update runs the shared per-frame logic, then runs the state machine unless the hero is winning.
 */
using Dest.Math;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using VacuumShaders.CurvedWorld;

public class PigBobiController : Bear0Controller
{
    public GameObject FeiDaoInstance;
    public Transform FeiDaoPos;
    private int damage = 2;

	public override void attack1()
	{
		PlayerBullet ins = Instantiate(FeiDaoInstance).GetComponent<PlayerBullet>();
		// The bullet takes the hero's current dir and a damage of 2, then is moved to FeiDaoPos.
		ins.init(null, dir, damage);
		ins.transform.position = FeiDaoPos.position;
	}

    void Awake()
    {
        heroName = "bobi_";
    }

    // Use this for initialization
    void Start()
    {
		StartCoroutine (setRuChang ());
    }

    // Update is called once per frame
    private void Update()
    {
        
        BasePigUpdate();
        if (IsWinning)
        {
            return;
        }

        if (IsWinning)
        {
            return;
        }

        //状态机执行
        FSM.Update();
    }

    void FixedUpdate()
    {
        Vector3 temp = transform.position;
        // Setting z to zero on every physics step keeps the hero on the play plane.
        transform.position = new Vector3(temp.x, temp.y, 0);
    }

    public override void InitPigController(int index)
    {
        base.InitPigController(index);
        StateJump state_jump;
        state_jump = (StateJump)FSM.GetState(U_STATE.JUMP);
        state_jump.Set3rdJump(true);

		FSM.SubstituteState(U_STATE.JUMP_ATTACK, new StateChongCi(FSM));
        FSM.AddState(U_STATE.CLIMB, new StateClimbNet(FSM));

    }

    internal void OnEnterNet(ClimbControl ctrl)
    {
        // The net is stored on the climb state before switching to it. This needs the CLIMB state
        // that InitPigController adds.
        StateClimbNet climb = (StateClimbNet)FSM.GetState(U_STATE.CLIMB);
        climb.CurrentNet = ctrl;
        FSM.ChangeState(U_STATE.CLIMB);
    }

    internal void OnExitNet()
    {
        // Leaving a net puts the hero into the jump state.
        FSM.ChangeState(U_STATE.JUMP);
    }

	public override void SetAnimationWrapMode ()
	{
	}
}
