/*
 * Knockback state. SetHurtMove sets the launch velocity, then each frame gravity bends it down and
 * the pig mesh blinks. When the hit animation stops, the machine goes to JUMP, which handles the
 * landing.
 */
using UnityEngine;

public class StateHurt : IState
{
    public StateHurt(UnitFSM fsm)
        : base(fsm)
    {

    }
    public void SetHurtMove(Vector2 speed)
    {
        // A Vector2 assigned to moveDirection sets z to 0.
        ownerCtrl.moveDirection = speed;
    }

    private int frameCount;
    private bool blinkflag;

    public override void EnterState(GameObject go)
    {
        ownerCtrl.setPlayerAnimation(ActionState.hit);
        frameCount = 0;
        blinkflag = false;
    }

    public override void UpdateState(GameObject go)
    {
        ownerCtrl.moveDirection.y -= ownerCtrl.gravity * Time.deltaTime;

        ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);

        this.frameCount++;
        // Toggles every 5 frames, hiding the mesh first at frame 5; at 60 fps that is 12 toggles a
        // second.
        if (this.frameCount % 5 == 0)
        {
            blinkflag = !blinkflag;
            ownerCtrl.pigMesh.SetActive(blinkflag);
        }

        if (!ownerCtrl.m_animation.isPlaying)
        {
            stateMachine.ChangeState(U_STATE.JUMP);
        }
    }
    public override void ExitState(GameObject go)
    {
        blinkflag = false;
        frameCount = 0;
        // Shows the mesh again, so leaving mid-blink never leaves the pig hidden.
        ownerCtrl.pigMesh.SetActive(true);
    }
}
