/*
 * Pushes a box. The unit and boxController move together at a reduced speed. The state exits to
 * IDLE on no input or when the unit stops facing the box, and to JUMP on a jump press or when
 * leaving the ground. For the "chaorenqiang_" hero, attack hands the box to StateRaiseUp.
 * SetInteractBox must be called before entry, since UpdateState reads boxController.
 */
using UnityEngine;

public class StatePushItem : IState {
	
	public BoxController boxController;
	/// <summary>
	/// Push speed factor; with speed 5 pushing moves at 3.
	/// </summary>
	public float slowdown = .6f;
	public StatePushItem(UnitFSM fsm) : base(fsm) {
		
	}
	public void SetInteractBox (BoxController bc) {
        boxController = bc;

    }

	public override void EnterState (GameObject go)
	{

		ownerCtrl.setPlayerAnimation(ActionState.tuixiangzi);
	}

	public override void ExitState (GameObject go)
	{
		boxController = null;
	}

    public override void UpdateState(GameObject go)
	{
        if (InputManager.IsAttackButtonDown() && ownerCtrl.heroName == "chaorenqiang_") {
            if (boxController is PlayerBall) {
                //Player ball is not liftable
                return;
            }
            // The raise state's targets are filled in before ChangeState, because its EnterState
            // reparents targetObj at once.
            StateRaiseUp state = (StateRaiseUp)stateMachine.GetState(U_STATE.RAISE);
            state.targetObj = boxController.gameObject;
            state.objController = boxController;
            stateMachine.ChangeState(U_STATE.RAISE);
            return;
            
        }
	    if (InputManager.IsJumpButtonDown())
	    {
	        ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
	        stateMachine.ChangeState(U_STATE.JUMP);
	        return;
	    }

        float xInput = InputManager.GetAxis("Horizontal");

	    // A move stop zeroes input, which sends the unit to IDLE a few lines below.
	    if (GameRunSetting.getPigMoveStop())
	    {
	        xInput = 0;
	    }

        ownerCtrl.moveDirection.x = xInput*ownerCtrl.speed*slowdown;

        ownerCtrl.moveDirection.y -= ownerCtrl.gravity*Time.deltaTime;

		// Caps fall speed at 8 so y does not grow while pushing on flat ground.
		if (ownerCtrl.moveDirection.y < -8.0f)
		{
			ownerCtrl.moveDirection.y = -8.0f;
		}

        if (ownerCtrl.moveDirection.x == 0)
		{
            stateMachine.ChangeState(U_STATE.IDLE);
            return;
        }
		
        if (!ownerCtrl.IsNearGround())
        {
            // Vertical speed is cleared so the fall from an edge starts at rest.
            ownerCtrl.moveDirection.y = 0;
            stateMachine.ChangeState(U_STATE.JUMP);
            return;
        }
        
        ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);
        
		if(this.boxController.charController != null) {
			// The box gets the same displacement as the unit, vertical part included.
			this.boxController.charController.Move(ownerCtrl.moveDirection*Time.deltaTime);
		}

        int dir = Bear0Controller.GetUnitDirection(ownerCtrl.moveDirection.x);
        // Turning away from the box asks for IDLE, but setDir below still runs this frame.
        if (!ownerCtrl.IsFaceTo(boxController.transform.position))
        {
            stateMachine.ChangeState(U_STATE.IDLE);
        }
        ownerCtrl.setDir(dir);
    }
}
