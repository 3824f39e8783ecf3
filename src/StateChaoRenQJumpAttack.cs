/*
 * A downward jump attack in two phases. While landing, the owner falls under gravity from an
 * initial downward speed of 10 with the start effect on. Once it is near the ground, the state
 * switches to the second animation and the landing effect. When that animation finishes, it
 * returns to IDLE. Exit hides the weapon and stops both effects, whatever phase it ends in.
 */
using UnityEngine;

public class StateChaoRenQJumpAttack :StateJumpAttack
{
    public StateChaoRenQJumpAttack(UnitFSM fsm):base(fsm)
    {

    }

    enum attackPhase
    {
        landing =0,
        attack =1,
    }

    attackPhase phase ;

    public override void EnterState(GameObject go)
    {
        phase = attackPhase.landing;
        
        ownerCtrl.moveDirection = new Vector3(0, -10, 0);
        ownerCtrl.setPlayerAnimation(ActionState.jump_attack);
        ownerCtrl.SetWeaponVisibility(true);
        ownerCtrl.EffectPlayer.SetJumpAtkStartEffect(true);

        Music.Instance().playSound("bear2_attack3");
    }

    public override void ExitState(GameObject go)
    {
        ownerCtrl.SetWeaponVisibility(false);

        ownerCtrl.EffectPlayer.SetJumpAtkStartEffect(false);
        ownerCtrl.EffectPlayer.SetJumpAtkEndEffect(false);
    }

    public override void UpdateState(GameObject go)
    {
        switch (phase)
        {
            case attackPhase.landing:
                // The downward speed grows every frame. If gravity were 20 at a deltaTime of 0.02,
                // y would go from -10 to -10.4 in one frame, and Move would then shift the owner
                // by about -0.21.
                ownerCtrl.moveDirection.y -= ownerCtrl.gravity * Time.deltaTime;
                ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);

                if (ownerCtrl.IsNearGround())
                {
                    phase = attackPhase.attack;
                    ownerCtrl.setPlayerAnimation(ActionState.jump_attack2);
                    ownerCtrl.EffectPlayer.SetJumpAtkStartEffect(false);
                    ownerCtrl.EffectPlayer.SetJumpAtkEndEffect(true);
                }
                break;
            case attackPhase.attack:
                if (!ownerCtrl.m_animation.isPlaying)
                {
                    stateMachine.ChangeState(U_STATE.IDLE);
                }
                break;
            default:
                break;
        }
    }
}
