/*
 * A hero that can raise and throw boxes. InitPigController allows four chained attacks, replaces
 * the jump attack, turns off the second jump and adds a RAISE state. The throw animation event
 * passes the throw on to that state and plays the attack sound. Update and FixedUpdate follow the
 * shared hero pattern, holding z at zero.
 */
using UnityEngine;

public class PigChaoRenController : Bear0Controller
{

    public Transform raiseBox1;
    public Transform raiseBox2;
    public Transform raiseBox3;

    public float raiseBox1Time;

    public bool isRaiseBox;


    void Awake()
    {
        heroName = "chaorenqiang_";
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

        //状态机执行
        FSM.Update();
    }

    void FixedUpdate()
    {
        Vector3 temp = transform.position;
        transform.position = new Vector3(temp.x, temp.y, 0);

    }

    public override void InitPigController(int index)
    {
        base.InitPigController(index);
        StateAttack stateAttack;
        stateAttack = (StateAttack)FSM.GetState(U_STATE.ATTACK);
        // Up to four attacks can be chained in a row.
        stateAttack.MaxAttackChain = 4;

        FSM.SubstituteState(U_STATE.JUMP_ATTACK, new StateChaoRenQJumpAttack(FSM));

        StateJump stateJump;
        stateJump = (StateJump)FSM.GetState(U_STATE.JUMP);
        // A second jump in the air is turned off for this hero.
        stateJump.Set2ndJump(false);
        FSM.AddState(U_STATE.RAISE, new StateRaiseUp(FSM));

    }

	public override void SetAnimationWrapMode ()
	{
	}

    /// <summary>
    /// Called by an animation event. It relies on the RAISE state added in InitPigController.
    /// </summary>
    public void OnThrowAnimEvent()
    {
        StateRaiseUp raiseUp = (StateRaiseUp) FSM.GetState(U_STATE.RAISE);
        raiseUp.OnThrowAnimEvent();
		Music.Instance ().playSound ("bear2_attack4");
    }
}
