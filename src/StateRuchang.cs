/*
 * Plays the zhaopai animation on entry. When it stops, the state switches to IDLE and turns the
 * current pig to face the front.
 */
using UnityEngine;

public class StateRuchang : IState {

	public StateRuchang(UnitFSM fsm): base(fsm)
	{
	}
	
	public override void EnterState (GameObject go)
	{
		ownerCtrl.setPlayerAnimation(ActionState.zhaopai);
	}

	public override void ExitState (GameObject go)
	{
		
	}
	
	public override void UpdateState (GameObject go)
	{
		if(!ownerCtrl.m_animation.isPlaying)
		{
			stateMachine.ChangeState(U_STATE.IDLE);
            GameManager.CurPigController.faceToFront();
		}
	}
	void Start () 	
	{

	}
	
	void Update () 
	{
	}
}
