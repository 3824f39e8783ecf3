/*
 * A hero that shoots a shockwave PlayerBullet through GenerateBullet. InitPigController limits its
 * attack chain to one hit and swaps in StateFeiFeiJump for jumping. Update runs the shared logic
 * and then the state machine unless the hero is winning. FixedUpdate holds z at zero.
 */
using Dest.Math;
using UnityEngine;

public class PigFeifeiController : Bear0Controller {
    public GameObject ChongjiBoInstance;
    public Transform ChongJiBoPos;
    private int damge = 2;
    public void GenerateBullet() {
        PlayerBullet ins = Instantiate(ChongjiBoInstance).GetComponent<PlayerBullet>();
        // The shockwave takes the hero's dir and a damage of 2.
        ins.init(null, dir, damge);
        ins.transform.position = ChongJiBoPos.position;
        // A dir of 1 keeps the default facing. Any other value turns the bullet 180 degrees around
        // Y.
        if (dir == 1) {
            ins.transform.rotation = Quaternion.Euler(0, 0, 0);
        } else {
            ins.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }
    void Awake() {
        heroName = "feifei_";
    }

    // Use this for initialization
    void Start() {
        StartCoroutine(setRuChang());
    }

    // Update is called once per frame
    private void Update() {
        BasePigUpdate();
        if (IsWinning) {
            return;
        }

        //状态机执行
        FSM.Update();
    }

    void FixedUpdate() {
        Vector3 temp = transform.position;
        transform.position = new Vector3(temp.x, temp.y, 0);
    }

    // 初始化角色
    public override void InitPigController(int index) {
        base.InitPigController(index);
        StateAttack stateAttack;
        stateAttack = (StateAttack) FSM.GetState(U_STATE.ATTACK);
        // The attack chain stops after a single attack.
        stateAttack.MaxAttackChain = 1;
        FSM.SubstituteState(U_STATE.JUMP, new StateFeiFeiJump(FSM));
    }

    public override void SetAnimationWrapMode() {
    }

}
