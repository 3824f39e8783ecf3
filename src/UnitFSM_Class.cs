/*
 * Drives a unit's behaviour as a finite state machine: UnitFSM maps each U_STATE key to one IState
 * object, and each state reads input and moves the owner through the owner's Bear0Controller.
 * InitFSM must run once after construction to register the built-in states and enter RUCHANG.
 * After that, Update forwards each frame to the current state. States switch by calling
 * ChangeState on the machine they were built with, which runs the old state's ExitState before the
 * new one's EnterState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region 状态接口

public abstract class IState
{
    protected UnitFSM stateMachine;
    protected Bear0Controller ownerCtrl;

    public IState(UnitFSM fsm)
    {
        stateMachine = fsm;
        // Looked up once at construction, so the owner must already carry a Bear0Controller when a
        // state is created; a missing one is only logged, leaving ownerCtrl null.
        ownerCtrl = fsm.Owner.GetComponent<Bear0Controller>();
        if (ownerCtrl == null) Debug.LogError("FSM owner doesn't have a unit controller");

    }
    public abstract void EnterState(GameObject go);
    public abstract void UpdateState(GameObject go);
    public abstract void ExitState(GameObject go);
}
#endregion

#region FSM类
public class UnitFSM
{
    private Dictionary<U_STATE, IState> unit_StateDic;

    private IState currentState;
    private U_STATE currentStateName;
    public U_STATE CurrentStateName { get { return currentStateName; } }


    public IState GetCurrentState()
    {
        return unit_StateDic[currentStateName];
    }

    private GameObject owner;
    public UnitFSM(GameObject o)
    {
        owner = o;
        unit_StateDic = new Dictionary<U_STATE, IState>();
    }

    public GameObject Owner
    {
        get { return owner; }
    }

    /// <summary>
    /// Uses Dictionary.Add, so calling this a second time throws on the first duplicate key;
    /// individual states can be swapped with SubstituteState instead.
    /// </summary>
    public void InitFSM()
    {
        unit_StateDic.Add(U_STATE.IDLE, new StateIdle(this));
        unit_StateDic.Add(U_STATE.RUN, new StateRun(this));
        unit_StateDic.Add(U_STATE.JUMP, new StateJump(this));
        unit_StateDic.Add(U_STATE.ATTACK, new StateAttack(this));
        unit_StateDic.Add(U_STATE.JUMP_ATTACK, new StateJumpAttack(this));
        unit_StateDic.Add(U_STATE.DIAOHUAN, new StateDiaoHuan(this));
        unit_StateDic.Add(U_STATE.TENGWAN, new StateTengwan(this));
        unit_StateDic.Add(U_STATE.HUAPO, new StateHuapo(this));
        unit_StateDic.Add(U_STATE.PUSH, new StatePushItem(this));
        unit_StateDic.Add(U_STATE.HITED, new StateHurt(this));
        unit_StateDic.Add(U_STATE.DIE, new StateDie(this));
        unit_StateDic.Add(U_STATE.RUCHANG, new StateRuchang(this));
        unit_StateDic.Add(U_STATE.WIN, new StateWin(this));
        ChangeState(U_STATE.RUCHANG);
    }

    public void AddState(U_STATE ust, IState state)
    {
        // An existing registration is kept and the new state is dropped.
        if (unit_StateDic.ContainsKey(ust))
        {
            UnityEngine.Debug.LogError("The state already existed");
        }
        else
        {
            unit_StateDic.Add(ust, state);
        }
    }

    public void SubstituteState(U_STATE ust, IState state)
    {
        if (!unit_StateDic.ContainsKey(ust))
        {
            UnityEngine.Debug.LogError("You are subsituting a state that doesn't existed");
        }
        else
        {
            unit_StateDic.Remove(ust);
            unit_StateDic.Add(ust, state);
        }
    }

    public IState GetState(U_STATE ust)
    {
        if (unit_StateDic.ContainsKey(ust))
        {
            return unit_StateDic[ust];
        }

        return null;
    }

    /// <summary>
    /// Changing to the state that is already current still runs its ExitState and then its
    /// EnterState again.
    /// </summary>
    public void ChangeState(U_STATE u_state)
    {
        if (currentState != null)
        {
            currentState.ExitState(owner);
        }

        currentState = unit_StateDic[u_state];
        currentStateName = u_state;
        currentState.EnterState(owner);
    }

    public void Update()
    {
        // currentState is only assigned by ChangeState, so InitFSM must have run before the first
        // Update.
        if (owner == null)
            throw new System.ArgumentException("Unit FSM has no owner");
        currentState.UpdateState(owner);
    }
}
#endregion
