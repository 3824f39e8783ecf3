/*
 * Drives a unit while it hangs on a net, using the state field as a small inner state machine.
 * EnterState fixes a target point from the unit's own x and CurrentNet's y. UpdateState first
 * slides the unit to that point, then switches between idle and moving frames from horizontal
 * input, and leaves for JUMP when jump goes down. CurrentNet must be set before entry, because
 * EnterState reads its transform and ExitState clears it.
 */
using UnityEngine;

public class StateClimbNet : IState {

	enum climbState {
		aligning,
		idle,
		left,
		right,
		moving
	}


	private climbState state;

	/// <summary>
	/// Scales ownerCtrl.speed while on the net; with speed 5 the unit moves sideways at 5 * 0.4 = 2
	/// units per second.
	/// </summary>
	private float SpeedFactor = 0.4f;

	public ClimbControl CurrentNet {
		get;
		set;
	}
		
	Vector3 StartPos;

	
	private int CurrentAnimDir;

	public StateClimbNet(UnitFSM fsm) : base(fsm) {

	}

	public override void EnterState(GameObject go) {
		state = climbState.aligning;
		// Only x and y are written, so z stays 0 and aligning also pulls the unit onto the z = 0
		// plane.
		StartPos.x = ownerCtrl.transform.position.x;
		StartPos.y = CurrentNet.transform.position.y;
	}
	
	public override void ExitState(GameObject go) {
		CurrentNet = null;
		StartPos = Vector3.zero;
	}
	
	public override void UpdateState(GameObject go) {
		switch(state) {
			case climbState.aligning:
				AlignToPosition();
				break;
			case climbState.idle:
				UpdateClimbIdle();
				break;
			case climbState.moving:
				UpdateNetMove();
				break;
		}
	}
	
	/// <summary>
	/// Unless jump is pressed, every idle frame hands over to moving, even with zero input;
	/// UpdateNetMove returns to idle when the direction it reads is 0.
	/// </summary>
	void UpdateClimbIdle() {
		float xInput = InputManager.GetAxis("Horizontal");
		ownerCtrl.moveDirection = new Vector3(xInput, 0, 0);
		ownerCtrl.moveDirection *= ownerCtrl.speed;
		if(InputManager.IsJumpButtonDown()) {
			ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
			stateMachine.ChangeState(U_STATE.JUMP);
			return;
		}
		// Leaves the scaled input in moveDirection.x so the next UpdateNetMove takes its direction
		// from this frame's input.
		ownerCtrl.moveDirection *= SpeedFactor;
		ChangeToMoving();
	}
	
	bool AlignToPosition() {
		ownerCtrl.transform.position = Vector3.MoveTowards(ownerCtrl.transform.position, 
		                                                   StartPos, 
		                                                   Time.deltaTime * 20);
		// MoveTowards never overshoots, so the unit lands exactly on StartPos; at 60 fps a step is
		// about 0.33, so a gap of 1 unit closes in 3 frames.
		if(Vector3.Distance(ownerCtrl.transform.position, StartPos) < 0.1f)	{
			this.ChangeToIdle();
			return true;
		}
		return false;
	}
	
	void UpdateNetMove () {
	    float xInput = InputManager.GetAxis("Horizontal");
	    // Direction comes from moveDirection.x as left by the previous frame, not from xInput read
	    // just above.
	    int newDirection = Bear0Controller.GetUnitDirection(ownerCtrl.moveDirection.x);

	    switch (newDirection)
	    {
	        case 0:
	            this.ChangeToIdle();
	            return;
	        case -1:
	            ownerCtrl.setPlayerAnimation(ActionState.pawang0);
	            break;
	        case 1:
	            ownerCtrl.setPlayerAnimation(ActionState.pawang1);
	            break;
	    }

	    // Sets a fixed yaw of 90 degrees on every moving frame, whatever the direction.
	    ownerCtrl.transform.rotation = Quaternion.Euler(0, 90, 0);

	    ownerCtrl.moveDirection = new Vector3(xInput, 0, 0);
	    ownerCtrl.moveDirection.x *= ownerCtrl.speed;
	    ownerCtrl.moveDirection.x *= SpeedFactor;

	    // Move runs before the jump check, so the frame on which jump is pressed still takes its
	    // horizontal step.
	    ownerCtrl.characterController.Move(ownerCtrl.moveDirection*Time.deltaTime);

	    if (InputManager.IsJumpButtonDown())
	    {
	        ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
	        stateMachine.ChangeState(U_STATE.JUMP);
	        return;
	    }
	}

    void ChangeToIdle()
    {
        state = climbState.idle;
        ownerCtrl.setPlayerAnimation(ActionState.pawang_idle);
    }

    /// <summary>
    /// Only the animation depends on CurrentAnimDir; for any value other than -1 or 1 the current
    /// animation keeps playing.
    /// </summary>
    void ChangeToMoving()
    {
        state = climbState.moving;
        if (CurrentAnimDir == -1)
        {
            ownerCtrl.setPlayerAnimation(ActionState.pawang0);
        }
        else if (CurrentAnimDir == 1)
        {
            ownerCtrl.setPlayerAnimation(ActionState.pawang1);
        }
    }
}
