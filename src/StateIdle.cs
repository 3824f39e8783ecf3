/*
 * Standing state. It shows the shadow, alternates two idle poses after a stretch of standing, and
 * sends input on to ATTACK, RUN or JUMP. If SetInertia gave it a leftover speed, which both jump
 * states do on a locked landing, it first bleeds that speed off and ignores input until it reaches
 * zero.
 */
using UnityEngine;

public class StateIdle : IState
{
    /// <summary>
    /// Leftover slide velocity; while it is nonzero, UpdateState runs only the inertia branch.
    /// </summary>
    protected Vector3 InertiaSpeed = Vector3.zero;
    /// <summary>
    /// Taken off per frame, not per second.
    /// </summary>
    protected float InertiaXAttenuation = 0.5f;

	public StateIdle(UnitFSM fsm) : base(fsm) {

    }
	

    private ActionState idleType;
    private float idleTime = 0;

    private float maxIdleTime = 3.0f;

    private int postureCount = 0;
    private bool isInPosture = false;


    public override void EnterState(GameObject go)
    {
		ownerCtrl.SetShadowVisible(true);
		ownerCtrl.setPlayerAnimation(ActionState.idle);
    }

	public override void UpdateState(GameObject go) {

        if (InertiaSpeed != Vector3.zero)
        {
            UpdateInertia();
            return;
        }


        
        UpdateIdleAnimationPlay(); 

       float xInput = InputManager.GetAxis("Horizontal");

        if (InputManager.IsAttackButtonDown())
        {
            stateMachine.ChangeState(U_STATE.ATTACK);
            return;
        }

		ownerCtrl.moveDirection = new Vector3(xInput, 0, 0);
		// Gravity is applied before scaling by speed, so y becomes -gravity * deltaTime * speed.
		ownerCtrl.moveDirection.y -= ownerCtrl.gravity*Time.deltaTime;
		ownerCtrl.moveDirection *= ownerCtrl.speed;
		if(ownerCtrl.moveDirection.x != 0) {
            stateMachine.ChangeState(U_STATE.RUN);
            return;
		}
		
        if (InputManager.IsJumpButtonDown())
        {
            ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
            stateMachine.ChangeState(U_STATE.JUMP);
            return;
        }
        else if (!ownerCtrl.IsNearGround())
        {
            stateMachine.ChangeState(U_STATE.JUMP);

        }
        else
        {
            // x is 0 here, so this Move only applies the small downward y from above, without a
            // further deltaTime factor.
            ownerCtrl.characterController.Move(ownerCtrl.moveDirection);
        }
	}

    private void UpdateIdleAnimationPlay()
    {
        idleTime += Time.deltaTime;

        // After 3 seconds, poses alternate on postureCount: 0 gives idle1, 1 gives idle2, 2 gives
        // idle1 again.
        if (idleTime > maxIdleTime)
        {
            int loop = Mathf.RoundToInt(postureCount) % 2;
            switch (loop)
            {
                case 0:
                    idleType = ActionState.idle1;
                    break;
                case 1:
                    idleType = ActionState.idle2;
                    break;
            }

            ownerCtrl.setPlayerAnimation(idleType);
            isInPosture = true;
            idleTime = 0;
            this.postureCount++;
        }

        // Goes back to the base idle animation once the pose has finished playing.
        if (isInPosture && (!ownerCtrl.m_animation.isPlaying))
        {
            ownerCtrl.setPlayerAnimation(ActionState.idle);
            this.isInPosture = false;

        }
    }

    public override void ExitState(GameObject go)
	{
		ownerCtrl.SetShadowVisible(false);
        // Only idleTime is reset; postureCount is kept, so the alternation carries over between
        // visits.
        idleTime = 0;
    }

    #region Inertia 

    public void SetInertia(float val){
        InertiaSpeed.x = val;
    }

    /// <summary>
    /// Each frame takes InertiaXAttenuation off along the facing direction. Facing right from 6, x
    /// goes 5.5, 5, ... down to 0.5, is then cleared, and the slide ends about 11 frames later. The
    /// y gravity that built up is cleared with it.
    /// </summary>
    protected void UpdateInertia() {
        if (InertiaSpeed == Vector3.zero)
            return;

        int dir = ownerCtrl.getDir();
        InertiaSpeed.x -= dir * InertiaXAttenuation;
        InertiaSpeed.y -= ownerCtrl.gravity * Time.deltaTime;
        if (Mathf.Abs(InertiaSpeed.x) <= InertiaXAttenuation) {
            InertiaSpeed = Vector3.zero;
        }
        ownerCtrl.characterController.Move(InertiaSpeed * Time.deltaTime);
    }
    #endregion
}
