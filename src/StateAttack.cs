/*
 * A player attack state that chains combo steps. Entering starts attack1 with effect 0, and
 * pressing attack while an animation plays queues the next step, up to MaxAttackChain. When the
 * animation ends with a step queued, the next animation, effect and sound start. With nothing
 * queued, the state returns to IDLE. Sounds are chosen by the current hero id and combo step, and
 * some are delayed by a coroutine.
 */
using UnityEngine;
using System.Collections;

public class StateAttack : IState
{
	public StateAttack(UnitFSM fsm):base(fsm)
	{
	}

	/// <summary>
	/// A queued step exists only while next is greater than current. Both are reset in EnterState.
	/// </summary>
	private int currentAttackSequence=0;
	private int nextAttackSequence=0;	
	/// <summary>
	/// With the default of 1, no combo happens: a press gives next = 2, which is capped to 1 and is
	/// not greater than the current 1. Steps above 4 advance the counter but start no animation or
	/// effect.
	/// </summary>
	private int maxAttackChain=1;
	public int MaxAttackChain{
		get{
			return maxAttackChain;
		}
		set{
			maxAttackChain=value;
		}
	}

	public override void EnterState (GameObject go)
	{
		ownerCtrl.setPlayerAnimation (ActionState.attack1);
		ownerCtrl.EffectPlayer.PlayAttackEffect (0);
		currentAttackSequence=1;
		nextAttackSequence=0;
		ownerCtrl.SetWeaponVisibility (true);

        playSound();
		
	}

    void playSound()
    {
        int heroId = GameManager.CurPigController.HeroID;
        switch (heroId)
        {
            case 0:
                switch (currentAttackSequence)
                {
                    case 1:
                        Music.Instance().playSound("bear1_attack1");
                        break;
                    case 2:
                        Music.Instance().playSound("bear1_attack1");
                        break;
                    case 3:
                        Music.Instance().playSound("bear1_attack1");
                        break;
                    case 4:
                        Music.Instance().playSound("bear1_attack2");
                        break;
                }
                break;
            case 1:
                switch (currentAttackSequence)
                {
                    case 1:
                        Music.Instance().playSound("bear3_attack1");
                        break;
                }
                break;
            case 2:
                switch (currentAttackSequence)
                {
                    case 1:
                        Music.Instance().playSound("bear4_attack1");
                        break;
                }
                break;
            case 3:
                switch (currentAttackSequence)
                {
                    case 1:
                        Music.Instance().playSound("bear5_attack1");
                        break;
                }
                break;
            case 4:
                switch (currentAttackSequence)
                {
                    case 1:
                        Music.Instance().playSound("bear2_attack1");
                        break;
                    case 2:
                        Music.Instance().playSound("bear2_attack1");
                        break;
                    case 3:
                        // StartCoroutine is a MonoBehaviour method, so the delayed sound is hosted
                        // on the Music instance.
                        Music.Instance().StartCoroutine(playSound(0.1f, "bear2_attack1"));
                        break;
                    case 4:
                        Music.Instance().StartCoroutine(playSound(0.5f, "bear2_attack2"));
                        break;
                }
                break;
        }
    }

    IEnumerator playSound(float wait, string soundName)
    {
        yield return new WaitForSeconds(wait);
        Music.Instance().playSound(soundName);
    }

	public override void UpdateState (GameObject go)
	{
		// With max 3 during attack1, a press sets next to 2. Further presses keep it at current +
		// 1, so one attack queues at most one step.
		if(ownerCtrl.m_animation.isPlaying && InputManager.IsAttackButtonDown ())
		{
			nextAttackSequence = currentAttackSequence + 1;
			if(nextAttackSequence > maxAttackChain)
				nextAttackSequence = maxAttackChain;
		
		}
		else if(!ownerCtrl.m_animation.isPlaying && nextAttackSequence > currentAttackSequence)
		{
			switch(nextAttackSequence)
			{
			case 2:				
				ownerCtrl.setPlayerAnimation (ActionState.attack2);
				ownerCtrl.EffectPlayer.PlayAttackEffect (1);
				break;
			case 3:				
				ownerCtrl.setPlayerAnimation (ActionState.attack3);
				ownerCtrl.EffectPlayer.PlayAttackEffect (2);
				break;
			case 4:				
				ownerCtrl.setPlayerAnimation (ActionState.attack4);
				ownerCtrl.EffectPlayer.PlayAttackEffect (3);
				break;
			default:
				break;
			}
			
			currentAttackSequence=nextAttackSequence;

            playSound();
        }

		// isPlaying is read again here, after any chain step above. If it is still false, the
		// state drops to IDLE.
		if(!ownerCtrl.m_animation.isPlaying)
		{			
			stateMachine.ChangeState(U_STATE.IDLE);
		}
	}

	/// <summary>
	/// The weapon is hidden on every exit, matching the show in EnterState.
	/// </summary>
	public override void ExitState (GameObject go)
	{
		ownerCtrl.SetWeaponVisibility (false);
	}
}
