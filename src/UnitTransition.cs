/*
 * Serializable record of a unit's facing, transform, FSM state and the Diaohuan, TengWan and box
 * controllers it holds.
 */
using System;
using UnityEngine;
#region 状态切换数据类

[Serializable()]
public class UnitTransition
{
    public int dir;
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
    public U_STATE unitState;
    public DiaohuanController diaohuanCtrl;
    public TengWanController tengwanCtrl;
    internal BoxController boxCtrl;


    public UnitTransition() { }
}
#endregion
