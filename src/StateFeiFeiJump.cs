/*
 * Jump variant that swaps the third-jump logic of StateJump for a fuel-limited hover. Holding jump
 * lifts the unit at a third of jumpSpeed while fuel lasts, and a fresh press gives one second
 * jump. It reuses the base flags _is2ndJump, IsJumpAttack and LockTurnning and the base ExitState.
 * It switches the fly effect on ownerCtrl.EffectPlayer on or off every frame.
 */
using UnityEngine;

public class StateFeiFeiJump : StateJump {

    /// <summary>
    /// Seconds of hover left. It is drained by deltaTime on hover frames and refilled to 5 on exit,
    /// so each airborne stay allows about 5 seconds of hover.
    /// </summary>
    public float fuel = 5.0f;

    public StateFeiFeiJump(UnitFSM fsm)
        : base(fsm)
    {
    }

    public override void UpdateState(GameObject go)
    {
        ownerCtrl.moveDirection.y -= ownerCtrl.gravity * Time.deltaTime;

        if (!LockTurnning) {
            ownerCtrl.moveDirection.x = InputManager.GetAxis("Horizontal") * ownerCtrl.speed;
        }
        
        int dir = Bear0Controller.GetUnitDirection(ownerCtrl.moveDirection.x);
        if (dir != 0)
        {
            ownerCtrl.setDir(dir);
        }

        if (InputManager.IsAttackButtonDown() && !IsJumpAttack)
        {
            IsJumpAttack = true;
            stateMachine.ChangeState(U_STATE.JUMP_ATTACK);
            return;
        }
        // Landing is only checked while not rising, so a jump that starts near the ground is not
        // ended on its first frame.
        if (ownerCtrl.moveDirection.y <= 0 && ownerCtrl.IsNearGround())
        {
            if (LockTurnning) {
                // A locked jump hands its horizontal speed to StateIdle as inertia, so the unit
                // slides on after landing.
                StateIdle state = (StateIdle)stateMachine.GetState(U_STATE.IDLE);
                state.SetInertia(ownerCtrl.moveDirection.x);

                stateMachine.ChangeState(U_STATE.IDLE);
                return;

            } else if (ownerCtrl.IsNearGround() && ownerCtrl.moveDirection.x != 0)
            {
                stateMachine.ChangeState(U_STATE.RUN);
                return;
            }
            else if (ownerCtrl.IsNearGround() && ownerCtrl.moveDirection.x == 0)
            {
                stateMachine.ChangeState(U_STATE.IDLE);
                return;
            }
        }
        // A fresh press takes priority, so the hover branch only runs on frames where jump is held
        // but was not just pressed.
        if (InputManager.IsJumpButtonDown() && !_is2ndJump && !LockTurnning)
        {
            _is2ndJump = true;
            ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
            ownerCtrl.EffectPlayer.SetFeifeiFlyEffect(false);
        }
        else if (InputManager.IsJumpButtonPressed() && fuel >= 0 && !LockTurnning)
        {
            // Overwrites the gravity applied above, giving a steady climb; with jumpSpeed 9 the
            // unit rises at 3 per second.
            ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed / 3.0f;
            this.fuel -= Time.deltaTime;
            ownerCtrl.EffectPlayer.SetFeifeiFlyEffect(true);
        } else {
            ownerCtrl.EffectPlayer.SetFeifeiFlyEffect(false);
        }
        if (ownerCtrl.moveDirection.y > 0)
            {
                if (_is2ndJump)
                {
                    ownerCtrl.setPlayerAnimation(ActionState.jump);
                }
                else
                {
                    ownerCtrl.setPlayerAnimation(ActionState.jump);
                }
            }
        else
        {
            ownerCtrl.setPlayerAnimation(ActionState.jumpdown);
        }

       
        ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);
    }
    public override void ExitState(GameObject go)
    {
        base.ExitState(go);
        // The base call clears the jump flags, and fuel is refilled here for the next jump.
        fuel = 5;
    }
}
