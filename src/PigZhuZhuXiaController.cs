/*
 * A hero that keeps the base states and only raises its attack chain to four. Update runs the
 * shared logic, then the state machine unless winning. FixedUpdate holds z at zero.
 */
using UnityEngine;

public class PigZhuZhuXiaController : Bear0Controller
{

    void Awake()
    {
        heroName = "zhuzhuxia_";
    }

    // Use this for initialization
    void Start()
    {
		StartCoroutine (setRuChang ());
    }

    // 初始化角色
    public override void InitPigController(int index)
    {
        base.InitPigController(index);
        StateAttack stateAttack;
        stateAttack = (StateAttack)FSM.GetState(U_STATE.ATTACK);
        // Up to four attacks can be chained.
        stateAttack.MaxAttackChain = 4;
    }

	public override void SetAnimationWrapMode ()
	{
	}

    // Update is called once per frame
    private void Update()
    {
        BasePigUpdate();
        if (IsWinning)
        {
            return;
        }

        //状态机执行
        FSM.Update();
    }

    void FixedUpdate()
    {
        Vector3 temp = transform.position;
        transform.position = new Vector3(temp.x, temp.y, 0);
    }
}
