/*
 * Airborne state that other states switch to. It applies gravity, steers with horizontal input
 * unless LockTurnning is set, and allows one JUMP_ATTACK per stay plus a second and an optional
 * third jump. It lands into IDLE or RUN. ExitState clears the per-jump flags, so each new entry
 * starts with the extra jumps unused.
 */
using UnityEngine;

public class StateJump : IState {

	protected bool _is2ndJump =false;
    protected bool _is3rdJump = false;

    /// <summary>
    /// Set only through Set2ndJump and Set3rdJump and not reset on exit, so they carry over from
    /// jump to jump; by default only the second jump is allowed.
    /// </summary>
    private bool can3rdJump;
    private bool can2ndJump;

	/// <summary>
	/// StateJumpAttack sets this on its exit, so coming back from an air attack does not allow
	/// another one before this state exits.
	/// </summary>
	public bool IsJumpAttack { get; set;}
	/// <summary>
	/// When true, horizontal speed is frozen, extra jumps are blocked and landing passes the speed
	/// to StateIdle as inertia; ExitState clears it.
	/// </summary>
	public bool LockTurnning { get; set;}

    public StateJump(UnitFSM fsm) : base(fsm)
	{
        LockTurnning = false;
        can3rdJump = false;
        can2ndJump = true;

	}

    public void Set2ndJump(bool val) {
        can2ndJump = val;
    }

    public void Set3rdJump(bool val) {
        can3rdJump = val;
    }

	public override void EnterState (GameObject go)
	{
		ownerCtrl.setPlayerAnimation(ActionState.jump);
	}
	
	public override void UpdateState (GameObject go)
	{
		ownerCtrl.moveDirection.y -= ownerCtrl.gravity*Time.deltaTime;

        if(!LockTurnning){
		    ownerCtrl.moveDirection.x = InputManager.GetAxis("Horizontal")*ownerCtrl.speed;
        }
		
		int dir = Bear0Controller.GetUnitDirection(ownerCtrl.moveDirection.x);
        if (dir != 0)
        {
            ownerCtrl.setDir(dir);
        }

        if (InputManager.IsAttackButtonDown() && !IsJumpAttack)
        {
            IsJumpAttack = true;
            stateMachine.ChangeState(U_STATE.JUMP_ATTACK);
            return;
        }
		// Landing is only checked when not rising, so take-off frames near the ground do not end
		// the jump at once.
		if(ownerCtrl.moveDirection.y <= 0 && ownerCtrl.IsNearGround())
		{
            if(LockTurnning) {
                StateIdle state = (StateIdle)stateMachine.GetState(U_STATE.IDLE);
                state.SetInertia(ownerCtrl.moveDirection.x);
                
                stateMachine.ChangeState(U_STATE.IDLE);
                return;
            } else if (ownerCtrl.IsNearGround() && ownerCtrl.moveDirection.x != 0)
			{
				stateMachine.ChangeState(U_STATE.RUN);
                return;
			}
			else if (ownerCtrl.IsNearGround() && ownerCtrl.moveDirection.x == 0)
			{
				stateMachine.ChangeState(U_STATE.IDLE);
                return;
			}
		}
		if(InputManager.IsJumpButtonDown() && !LockTurnning) {
            // The second jump is used before the third: with both allowed, the first press sets
            // the second, the next press the third, and further presses do nothing.
            if(!_is2ndJump && can2ndJump) {
                _is2ndJump = true;
                ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
            } else if(!_is3rdJump && can3rdJump) {
                _is3rdJump = true;
                ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
            }
			
		}
		if (ownerCtrl.moveDirection.y > 0)
        {
			if (_is2ndJump || this._is3rdJump) {
				ownerCtrl.setPlayerAnimation(ActionState.jump2);
			} else {
				ownerCtrl.setPlayerAnimation(ActionState.jump);
			}
        }
        else
        {
            ownerCtrl.setPlayerAnimation(ActionState.jumpdown);
        }
		
		// Landing frames return early, so this Move runs only on frames that stay in the air.
		ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);
	}
	
	public override void ExitState (GameObject go)
	{
		_is2ndJump = false;
        _is3rdJump = false;
        IsJumpAttack = false;
        LockTurnning = false;;
	}



}
