/*
 * Lifts, carries and throws a box for the PigChaoRenController hero. The box given by
 * StatePushItem is parented to raiseBox1 while the lift animation plays, then to the unit itself.
 * The idle, run and jump sub-states move the carrier with the box attached. Throwing reparents it
 * to raiseBox1, and OnThrowAnimEvent detaches it and calls Throw. ExitState drops the box if it is
 * still parented to the unit, and detaches it in any case. targetObj and objController must be set
 * before entry.
 */
using UnityEngine;

public class StateRaiseUp : IState {

	enum RaiseState{
		lifting,
		idle,
		throwing,
		run,
		jump
	}

	public GameObject targetObj;
	public BoxController objController;
    /// <summary>
    /// Taken from ownerCtrl in the constructor; it is null when the owner is another controller
    /// type.
    /// </summary>
    public PigChaoRenController chaorenqiang;

	/// <summary>
	/// Local position of raiseBox1 captured once in the constructor; EnterState restores it so
	/// every lift starts from the same place.
	/// </summary>
	private Vector3 raiseStartPos;
	
	private RaiseState state;
	
	public StateRaiseUp(UnitFSM fsm) : base(fsm) {
        chaorenqiang = ownerCtrl as PigChaoRenController;
        if(!chaorenqiang) {
            Debug.LogError("no chaorenqiang avaliable");
            return;
        }
        raiseStartPos = chaorenqiang.raiseBox1.localPosition;
		
	}
	
	public override void EnterState (GameObject go)
	{
		state = RaiseState.lifting;
		chaorenqiang.raiseBox1.localPosition = raiseStartPos;
        targetObj.transform.parent = chaorenqiang.raiseBox1;
		ownerCtrl.setPlayerAnimation(ActionState.juxiangzi);
	}

	public override void ExitState (GameObject go)
	{
        // The box is still parented to the unit only if the lift finished and no throw started,
        // because ChangeThrow moves it back under raiseBox1; in that case it is dropped along the
        // facing direction.
        if(this.targetObj.transform.parent == ownerCtrl.transform) {
            objController.Drop(ownerCtrl.getDir());
            targetObj.transform.parent = null;
        }
        if (this.targetObj != null)
        {
            this.targetObj.transform.parent = null;
        }
        targetObj = null;
        objController = null;
	}

    public override void UpdateState(GameObject go)
	{
		// The sub-states move as follows: lifting goes to idle; idle, run and jump pass among
		// themselves and into throwing; throwing then leaves for IDLE of the outer machine.
		switch(this.state) {
			case RaiseState.lifting:
				UpdateLifting();
				break;
            case RaiseState.idle:
                this.UpdateIdle();
				break;
            case RaiseState.run:
                this.UpdateRun();
                break;
			case RaiseState.throwing:
				UpdateThrowing();
                break;
			case RaiseState.jump:
				UpdateJump();
                break;
		}
	}
	
	private void UpdateLifting() {
		if(!ownerCtrl.m_animation.isPlaying) {
			// Once the lift animation ends, the box follows the unit's transform instead of
			// raiseBox1.
			this.targetObj.transform.parent = this.ownerCtrl.transform;
			this.ChangeIdle();
		}
	}

	private void UpdateIdle() {
		float xInput = InputManager.GetAxis("Horizontal");
		ownerCtrl.moveDirection = new Vector3(xInput, 0, 0);
		// Same pattern as StateIdle: gravity before scaling by speed, and the Move below applies
		// it without deltaTime.
		ownerCtrl.moveDirection.y -= ownerCtrl.gravity*Time.deltaTime;
		ownerCtrl.moveDirection *= ownerCtrl.speed;
		if(ownerCtrl.moveDirection.x != 0) {
			this.ChangeRun();
			return;
		}
		if(InputManager.IsAttackButtonDown()){
			this.ChangeThrow();
			return;
		}
		if(InputManager.IsJumpButtonDown()) {
			ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
			this.ChangeJump();
			return;
		}
		if(!ownerCtrl.IsNearGround()) {
			this.ChangeJump();
			return;
		}
		
		ownerCtrl.characterController.Move(ownerCtrl.moveDirection);
	}
	
	private void UpdateRun() {
        if (InputManager.IsAttackButtonDown())
		{
			this.ChangeThrow();
			return;
		}
		if (InputManager.IsJumpButtonDown())
        {
            ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
            this.ChangeJump();
			return;
		}

        float xInput = InputManager.GetAxis("Horizontal");
		
        ownerCtrl.moveDirection.x = xInput * ownerCtrl.speed;

        ownerCtrl.moveDirection.y -= ownerCtrl.gravity * Time.deltaTime;

        // Caps fall speed at 8, as in StatePushItem.
        if (ownerCtrl.moveDirection.y < -8.0f)
        {
            ownerCtrl.moveDirection.y = -8.0f;
        }

        if (ownerCtrl.moveDirection.x == 0)
        {
			this.ChangeIdle();
			return;
        }
        if (!ownerCtrl.IsNearGround())
        {
            ownerCtrl.moveDirection.y = 0;
			ChangeJump();
			return;
        }
        // A move stop keeps the run sub-state but skips the movement and the turn.
        if (!GameRunSetting.getPigMoveStop())
        {
            ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);

            int dir = Bear0Controller.GetUnitDirection(ownerCtrl.moveDirection.x);
            ownerCtrl.setDir(dir);
        }
	}
	
	private void UpdateThrowing() {
		if(!ownerCtrl.m_animation.isPlaying) {
			stateMachine.ChangeState(U_STATE.IDLE);
		}
	}

	/// <summary>
	/// Called from the throw animation event. The second Throw argument is true when the rounded
	/// horizontal speed is nonzero: 0.4 rounds to 0 and gives false, and -2.6 rounds to -3 and
	/// gives true.
	/// </summary>
	public void OnThrowAnimEvent(){
        this.targetObj.transform.parent = null;

		objController.Throw(this.ownerCtrl.getDir(), Mathf.RoundToInt(this.ownerCtrl.moveDirection.x) == 0 ? false : true);
	}
	
	/// <summary>
	/// Carrying jump: no extra jumps and no inertia, and attack throws in mid-air. Landing is
	/// checked only while not rising; otherwise the unit keeps falling through the Move at the end.
	/// </summary>
	private void UpdateJump() {
		ownerCtrl.moveDirection.y -= ownerCtrl.gravity*Time.deltaTime;
        ownerCtrl.moveDirection.x = InputManager.GetAxis("Horizontal") * ownerCtrl.speed;
        int dir = Bear0Controller.GetUnitDirection(ownerCtrl.moveDirection.x);
        if (dir != 0)
        {
            ownerCtrl.setDir(dir);
        }

        if (InputManager.IsAttackButtonDown())
        {
            this.ChangeThrow();
            return;
        }
        if (ownerCtrl.moveDirection.y <= 0)
        {
            if (ownerCtrl.IsNearGround() && ownerCtrl.moveDirection.x != 0)
            {
                this.ChangeRun();
				return;
            }
            else if (ownerCtrl.IsNearGround() && ownerCtrl.moveDirection.x == 0)
            {
                this.ChangeIdle();
				return;
            }


        }
        ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);
	}

	void ChangeIdle() {
		state = RaiseState.idle;
		ownerCtrl.setPlayerAnimation(ActionState.juxiangzi_idle);
	}

	void ChangeRun() {
		state = RaiseState.run;
		ownerCtrl.setPlayerAnimation(ActionState.juxiangzi_run);
	}

	void ChangeJump() {
		state = RaiseState.jump;
		ownerCtrl.setPlayerAnimation(ActionState.juxiangzi_jump);
	}
	
	void ChangeThrow() {
		state = RaiseState.throwing;
        // Moves the box back under raiseBox1 so it follows the throw animation until
        // OnThrowAnimEvent releases it.
        this.targetObj.transform.parent = this.chaorenqiang.raiseBox1;
		ownerCtrl.setPlayerAnimation(ActionState.rengxiangzi);
	}
	
}
