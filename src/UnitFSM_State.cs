/*
 * Implements three of the unit's states. The running state snaps stick input to full speed left or
 * right, applies gravity and hands off to attack, jump, idle or falling. The vine state first
 * slides the unit under the vine, then alternates two swing clips while the player moves along it
 * at reduced speed. The win state lets the unit drop to the ground before its victory clip. Each
 * state writes to the shared moveDirection on the controller, so the velocity one state leaves is
 * what the next state starts from.
 */
using UnityEngine;

using static U_STATE;
using static ActionState;

#region  运行状态基类
public class StateRun : IState
{
    public StateRun(UnitFSM fsm)
        : base(fsm)
    { }
    override public void EnterState(GameObject go)
    {
        ownerCtrl.SetShadowVisible(true);
        ownerCtrl.setPlayerAnimation(ActionState.run);
    }
    override public void UpdateState(GameObject go)
    {
        // Attack is checked before jump, so pressing both in one frame attacks; each transition
        // returns at once so nothing below runs for a state that has already exited.
        if (InputManager.IsAttackButtonDown())
        {
            stateMachine.ChangeState(ATTACK);
            return;
        }

        if (InputManager.IsJumpButtonDown())
        {
            ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
            stateMachine.ChangeState(JUMP);
            return;
        }

        float horizontal = InputManager.GetAxis("Horizontal");
        if (LevelControl._Instance.isPause)
        {
            horizontal = 0;
        }

		// Dead zone and snap: an axis of 0.05 becomes 0 and 0.3 becomes 1, so the unit runs at
		// exactly speed or not at all.
		if (horizontal > -0.1 && horizontal < 0.1) {
			horizontal = 0;
		} else {
			if (horizontal > 0.0f) {
				horizontal = 1;
			} else if (horizontal < 0.0f) {
				horizontal = -1;
			}
		}

        ownerCtrl.moveDirection.x = horizontal * ownerCtrl.speed;

        // Gravity keeps accumulating while running, with the fall speed capped at 8 units per
        // second.
        ownerCtrl.moveDirection.y -= ownerCtrl.gravity * Time.deltaTime;
		if (ownerCtrl.moveDirection.y < -8) {
			ownerCtrl.moveDirection.y = -8;
		}

        if (ownerCtrl.moveDirection.x == 0)
        {
            stateMachine.ChangeState(IDLE);
            return;
        }
        // Walking off an edge enters JUMP with zero vertical speed, so the unit falls rather than
        // hops.
        if (!ownerCtrl.IsNearGround() )
        {
            ownerCtrl.moveDirection.y = 0;
            stateMachine.ChangeState(JUMP);
            return;
        }

		// When the move-stop flag is set, the state changes above still happen but the unit
		// neither moves nor turns.
		if (!GameRunSetting.getPigMoveStop()) {
			ownerCtrl.characterController.Move( ownerCtrl.moveDirection * Time.deltaTime );
			int direction  = Bear0Controller.GetUnitDirection( ownerCtrl.moveDirection.x );
			ownerCtrl.setDir( direction );
		}
    }
    override public void ExitState(GameObject go)
    {
        ownerCtrl.SetShadowVisible(false);
    }
}
#endregion

#region 钓环状态基类
public class StateTengwan : IState
{
    /// <summary>
    /// Target point for the alignment slide; z is forced to 0.
    /// </summary>
    Vector3 StartPos;
    TengWanSubState state;

    enum TengWanSubState
    {
        Aligning,
        idle,
        moving,
    }

    /// <summary>
    /// Chooses which of the two swing clips plays next; it is kept across entries into this state,
    /// so a new grab resumes the alternation.
    /// </summary>
    int CurrentAnimDir;

    public StateTengwan(UnitFSM fsm)
        : base(fsm)
    {
    }

    /// <summary>
    /// Must be assigned before ChangeState(TENGWAN), since EnterState reads its position.
    /// </summary>
    public TengWanController CurrentTengWan { get; set; }

    float SpeedFactor = 0.4f;

    override public void EnterState(GameObject go)
    {
        state = TengWanSubState.Aligning;

        StartPos.x = ownerCtrl.transform.position.x;
        StartPos.y = CurrentTengWan.transform.position.y;
        StartPos.z = 0;

        // Hangs the unit below the vine: a fixed 1.5 units for this hero, otherwise half the
        // controller height.
        if (ownerCtrl.heroName == "chaorenqiang_")
        {
            StartPos.y -= 1.5f;
        }
        else
        {
            StartPos.y -= ownerCtrl.characterController.height / 2;
        }
    }

    override public void ExitState(GameObject go)
    {
    }

    override public void UpdateState(GameObject go)
    {
        switch (state)
        {
            case TengWanSubState.Aligning:
                AlignToPosition();
                break;
            case TengWanSubState.idle:
                UpdateTengWanIdle();
                break;
            case TengWanSubState.moving:
                UpdateTengWanMoving();
                break;
        }

    }

    private bool AlignToPosition()
    {
        // Moves at 20 units per second, so a 2-unit gap closes in about 0.1 s; no input is read
        // until the slide ends.
        ownerCtrl.transform.position = Vector3.MoveTowards(ownerCtrl.transform.position, StartPos, Time.deltaTime * 20);

        if (Vector3.Distance(ownerCtrl.transform.position, StartPos) < 0.1f)
        {
            ChangeToIdle();
            return true;
        }
        return false;
    }
    private void UpdateTengWanIdle()
    {
        float horizontal = InputManager.GetAxis("Horizontal");
        if (horizontal != 0)
        {
            // The speed set here is kept unscaled if jump is pressed in the same frame, so the
            // jump carries horizontal momentum; otherwise it is scaled by SpeedFactor below, e.g.
            // speed 5 with full input gives 2.
            ownerCtrl.moveDirection = new Vector3(horizontal, 0, 0);
            ownerCtrl.moveDirection *= ownerCtrl.speed;
        }

        if (InputManager.IsJumpButtonDown())
        {
            ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
            stateMachine.ChangeState(JUMP);
            return;
        }
        if (horizontal != 0)
        {
            ownerCtrl.moveDirection *= SpeedFactor;
            ChangeToMoving();
        }
    }
    private void UpdateTengWanMoving()
    {
        float horizontal = InputManager.GetAxis("Horizontal");
        // Movement only happens while a swing clip is playing; each time a clip ends with input
        // still held the other clip starts, and releasing input drops back to idle.
        if (ownerCtrl.m_animation.isPlaying)
        {
            //如果按下左右
            if (horizontal != 0)
            {
                // Facing comes from the previous frame's moveDirection, before it is replaced
                // below.
                int dir = Bear0Controller.GetUnitDirection(ownerCtrl.moveDirection.x);
                ownerCtrl.setDir(dir);

                // Rebuilding the vector zeroes vertical speed, so the unit does not fall while
                // hanging.
                ownerCtrl.moveDirection = new Vector3(horizontal, 0, 0);
                ownerCtrl.moveDirection.x *= ownerCtrl.speed;

                ownerCtrl.moveDirection *= SpeedFactor;
                ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);
            }
        }
        else
        {
            if (horizontal != 0)
            {
                if (CurrentAnimDir == 0)
                {
                    ownerCtrl.setPlayerAnimation(ActionState.diaohuan0);
                    CurrentAnimDir = 1;
                }
                else if (CurrentAnimDir == 1)
                {
                    ownerCtrl.setPlayerAnimation(ActionState.diaohuan1);
                    CurrentAnimDir = 0;
                }
            }
            else
            {
                ChangeToIdle();
                return;
            }
        }


        if (InputManager.IsJumpButtonDown())
        {
            ownerCtrl.moveDirection.y = ownerCtrl.jumpSpeed;
            stateMachine.ChangeState(JUMP);
            return;
        }


    }

    private void ChangeToIdle()
    {
        state = TengWanSubState.idle;

        // Leaves CurrentAnimDir unchanged and picks the idle pose that matches it.
        if (CurrentAnimDir == 0)
        {
            ownerCtrl.setPlayerAnimation(ActionState.diaohuan_idle0);
            CurrentAnimDir = 0;
        }
        else
        {
            ownerCtrl.setPlayerAnimation(ActionState.diaohuan_idle1);
            CurrentAnimDir = 1;
        }
    }
    private void ChangeToMoving()
    {
        state = TengWanSubState.moving;

        // Plays the clip the flag points to and flips the flag: with 1, diaohuan1 plays and the
        // next clip is diaohuan0.
        if (CurrentAnimDir == 1)
        {
            ownerCtrl.setPlayerAnimation(ActionState.diaohuan1);
            CurrentAnimDir = 0;
        }
        else if (CurrentAnimDir == 0)
        {
            ownerCtrl.setPlayerAnimation(ActionState.diaohuan0);
            CurrentAnimDir = 1;
        }
    }
}
#endregion

#region 胜利状态
public class StateWin : IState
{
    bool isPlayingAnim = false;

    public StateWin(UnitFSM fsm)
        : base(fsm)
    {
        isPlayingAnim = false;
    }
    override public void EnterState(GameObject go)
    {
        // On the ground the victory clip starts at once; in the air the unit first falls in
        // UpdateState.
        if (ownerCtrl.IsNearGround())
        {
            ownerCtrl.setPlayerAnimation(ActionState.zhaopai);
            isPlayingAnim = true;
        }
        else
        {
            isPlayingAnim = false;
        }
    }

    override public void ExitState(GameObject go)
    {
        isPlayingAnim = false;
    }
    override public void UpdateState(GameObject go)
    {
        if (!isPlayingAnim)
        {
            if (ownerCtrl.IsNearGround())
            {
                ownerCtrl.setPlayerAnimation(ActionState.zhaopai);
                isPlayingAnim = true;
            }
            else
            {
                // Falls straight down until grounded.
                ownerCtrl.moveDirection.x = 0;
                // Vertical speed carries over from the previous state and grows by gravity each
                // frame, with no cap here.
                ownerCtrl.moveDirection.y -= ownerCtrl.gravity * Time.deltaTime;
                ownerCtrl.characterController.Move(ownerCtrl.moveDirection * Time.deltaTime);
            }
        }

        // Animation.Play with no argument starts the component's default clip whenever nothing is
        // playing, so some animation keeps running during and after the fall.
        if (!ownerCtrl.m_animation.isPlaying)
        {
            ownerCtrl.m_animation.Play();
        }
    }
}
#endregion
