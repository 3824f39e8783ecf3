/*
 * Hangs a unit from a hook object. EnterState computes a hang point below currentDiaohuan, and
 * UpdateState slides the unit there. It then waits in the hooking sub-state until a jump press
 * switches the machine to JUMP. currentDiaohuan must be set before entry.
 */
using UnityEngine;

public class StateDiaoHuan : IState {

	enum DiaoHuanSubState {
		Aligning,
		hooking
	}
	
	
	public DiaohuanController currentDiaohuan {
		get;
		set;
	}
	
	Vector3 CurrentDiaohuanPos;
	
	private DiaoHuanSubState state;

	public StateDiaoHuan(UnitFSM fsm) : base(fsm)	{

	}
	
	public override void EnterState (GameObject go)
	{
		state = DiaoHuanSubState.Aligning;
		CurrentDiaohuanPos = currentDiaohuan.transform.position;
		// Forcing z to 0 keeps the unit on the play plane whatever depth the hook sits at.
		CurrentDiaohuanPos.z = 0;

		// The "chaorenqiang_" hero hangs a full controller height below the hook and the others
		// half a height; with height 2 that is 2 versus 1.
		if (ownerCtrl.heroName == "chaorenqiang_") {
			CurrentDiaohuanPos.y -= ownerCtrl.characterController.height;
		} else {
			CurrentDiaohuanPos.y -= ownerCtrl.characterController.height / 2;
		}

	}

	public override void UpdateState (GameObject go)
	{
		switch(state) {
			case DiaoHuanSubState.Aligning:
				AlignToPosition();
				break;
			case DiaoHuanSubState.hooking:
				this.HandleInput();
				break;
		}
	}

	
	public override void ExitState (GameObject go)
	{
		
	}
	
	public void SetDiaoHuanTarget(Vector3 pos) {

	}
	
	bool AlignToPosition() {
		ownerCtrl.transform.position = Vector3.MoveTowards(ownerCtrl.transform.position, 
		                                                   CurrentDiaohuanPos, 
		                                                   Time.deltaTime * 20);
		if(Vector3.Distance(ownerCtrl.transform.position, CurrentDiaohuanPos) < 0.1f) {
			ChangeToHooking();
		}
		return false;
	}
	
	void ChangeToHooking() {
		state = DiaoHuanSubState.hooking;
		// Integer Random.Range(0, 2) returns 0 or 1, so each idle animation is picked about half
		// the time.
		if(Random.Range(0, 2) == 1) {
			ownerCtrl.setPlayerAnimation(ActionState.diaohuan_idle0);
		} else {
			ownerCtrl.setPlayerAnimation(ActionState.diaohuan_idle1);
		}
	}

	void HandleInput() {

		if (InputManager.IsJumpButtonDown()) {
			// Horizontal speed is cleared so the jump out of the hook goes straight up.
			ownerCtrl.moveDirection = new Vector3(0, 0, 0);
			ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
			stateMachine.ChangeState(U_STATE.JUMP);
			return;
		}
		
	}

}
