/*
 * A dash state: the owner moves horizontally at dashSpeed in its facing direction while the dash
 * animation plays, then the motion is cleared and the state switches to JUMP. On exit it marks the
 * jump state as a jump attack and hides the dash effect.
 */
using UnityEngine;

public class StateChongCi : IState
{
	public StateChongCi(UnitFSM fsm):base(fsm)
	{		
	}
    float dashSpeed = 20;
	public override void EnterState (GameObject go)
	{
		ownerCtrl.setPlayerAnimation(ActionState.chongci);
        // If getDir returns -1, the velocity is (-20, 0, 0), and Move scaled by deltaTime covers
        // 20 units per second.
        ownerCtrl.moveDirection = new Vector3(dashSpeed * ownerCtrl.getDir(), 0, 0);
        ownerCtrl.EffectPlayer.SetBobiChongciEffect(true);
        Music.Instance().playSound("bear4_attack2");
    }

	public override void ExitState (GameObject go)
	{
        // This requires the machine to hold a StateJump under U_STATE.JUMP.
        StateJump jumpState = (StateJump)stateMachine.GetState(U_STATE.JUMP);
        if (jumpState == null)
        {
            Debug.LogError("can find jump state wehen jump attack state exit");
        }

        jumpState.IsJumpAttack = true;
        ownerCtrl.EffectPlayer.SetBobiChongciEffect(false);
    }

	public override void UpdateState (GameObject go)
	{
		if(ownerCtrl.m_animation.isPlaying)
		{
            ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);
        }
		else
		{            
            ownerCtrl.moveDirection = new Vector3(0, 0, 0);
            stateMachine.ChangeState(U_STATE.JUMP);
		}
	}

}
