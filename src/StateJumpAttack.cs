/*
 * Air attack. It stops all motion, shows the weapon, plays the attack animation and a
 * hero-specific sound, and returns to JUMP when the animation stops. On exit it marks the jump
 * state's IsJumpAttack, so only one air attack is made per jump; StateJump clears that flag when
 * it exits.
 */
using UnityEngine;

public class StateJumpAttack : IState
{
	public StateJumpAttack(UnitFSM fsm) : base(fsm)
	{
	}
	
	public override void EnterState (GameObject go)
	{
        // Zeroing velocity makes the unit hang in place while attacking, so JUMP resumes from
        // rest.
        ownerCtrl.moveDirection = Vector3.zero;
        ownerCtrl.setPlayerAnimation(ActionState.jump_attack);

        ownerCtrl.SetWeaponVisibility(true);
        playSound();
	}

    private void playSound()
    {
        // The sound is picked from GameManager.CurPigController's HeroID, not from ownerCtrl.
        // HeroIDs 2 and 4, and any other unlisted ID, play nothing.
        int HeroID = GameManager.CurPigController.HeroID;
        switch (HeroID)
        {
            case 0:
                Music.Instance().playSound("bear1_attack3");
                break;
            case 1:
                Music.Instance().playSound("bear3_attack1");
                break;
            case 2:
                break;
            case 3:
                Music.Instance().playSound("bear5_attack1");
                break;
            case 4:
                break;
        }
    }

	public override void UpdateState (GameObject go)
	{
		if(!ownerCtrl.m_animation.isPlaying) {
			stateMachine.ChangeState(U_STATE.JUMP);
		}
	}

	public override void ExitState (GameObject go)
	{
        StateJump jumpState = (StateJump)stateMachine.GetState(U_STATE.JUMP);
        if (jumpState == null)
        {
            Debug.LogError("can find jump state wehen jump attack state exit");
        }
        jumpState.IsJumpAttack = true;

        // Hides the weapon again whether the attack ended normally or the machine was switched
        // away.
        ownerCtrl.SetWeaponVisibility(false);
	}
}
