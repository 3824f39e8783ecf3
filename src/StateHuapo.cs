/*
 * Slides the unit with the moveDirection it had on entry while the huaxue animation plays. Nothing
 * here changes moveDirection, so the slide keeps that velocity unless other code changes it.
 */
using UnityEngine;

public class StateHuapo : IState {

	enum HuapoSubState {
		Aligning,
		sliding
	}
	
	private HuapoSubState state;

	public HuapoController CurrentHuapo {
		get;
		set;
	}
		
	Vector3 StartPos;
	
	public StateHuapo(UnitFSM fsm)
		: base(fsm) {
	}
	
	public override void EnterState(GameObject go)
	{
		// Entry goes straight to sliding.
		state = HuapoSubState.sliding;
		ownerCtrl.setPlayerAnimation(ActionState.huaxue);
	}
	public override void ExitState(GameObject go)
	{
		CurrentHuapo = null;
	}
	public override void UpdateState(GameObject go)
	{
		UpdateSliding();
	}
	
	void UpdateSliding() {
		ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);
	}
}
