/*
 * Plays the dead animation and lets the body fall under gravity until grounded. Once the animation
 * has stopped, it asks GameManager to switch to another pig, and requests fuhuo only if that
 * switch returns false.
 */
using UnityEngine;

public class StateDie : IState {

    /// <summary>
    /// Keeps RequestFuhuo to one call per stay in this state; ExitState resets it.
    /// </summary>
    private bool isFuhuoRequested = false;

	public StateDie(UnitFSM fsm) : base(fsm) {
		
	}

    public override void EnterState(GameObject go)
    {
        ownerCtrl.setPlayerAnimation(ActionState.dead);
    }

    public override void ExitState(GameObject go)
    {
        isFuhuoRequested = false;
    }

    public override void UpdateState(GameObject go)
    {
		ownerCtrl.moveDirection.y -= ownerCtrl.gravity*Time.deltaTime;
		if(ownerCtrl.characterController.isGrounded) {
			ownerCtrl.moveDirection = new Vector2(0, 0);
		}
		ownerCtrl.characterController.Move(ownerCtrl.moveDirection*Time.deltaTime);

        // With short-circuit order, switchNextAvaliablePig is only tried once the animation has
        // stopped and no request is pending.
        if (!ownerCtrl.m_animation.isPlaying && !isFuhuoRequested && !GameManager.Instance.switchNextAvaliablePig())
        {
            isFuhuoRequested = true;
            GameManager.Instance.RequestFuhuo();
        }
    }
}
