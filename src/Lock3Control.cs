/*
 * Lever organ that opens its linked targets when the player touches it, or hits it from within
 * range while facing it. Either way the handle rotates and then lookTarget runs: the first time
 * with isLook and showTarget set it hands off to the camera, and without isLook it activates every
 * target directly. In Countdown mode, once active, it counts down while the camera is not showing
 * an organ, then rotates the handle back and closes the targets.
 */
using UnityEngine;
using DG.Tweening;

public class Lock3Control : OrganBase {
    float countdownTime = 4.0f;
    public Type myType = Type.Normal;
    public float countdownTimeMax = 4.0f;


    public enum Type {
        Normal,
        Countdown       
    };

    public Transform item;
    public GameObject[] target;
    int showCount = 0;
    BearCameraController cam;
    public Transform showTarget;
    public bool isLook;
    bool isActivation = false;
    float actionTime = 0.2f;
    public bool isCloseOrgan=false;
    // Use this for initialization
    public void Awake() {
        // The tag is set at runtime, so any tag given in scene setup is replaced.
        tag = "Organ";
        if (isLook) {           
        }
    }
    void Start() {
        
    }

    // Update is called once per frame
    public void Update() {
        switch (myType) {
            case Type.Normal:

                break;
            case Type.Countdown:
                if (isActivation &&  !BearCameraController.isCamLookOrgan) {
                    countdownTime -= Time.deltaTime;
                    if (countdownTime <= 0) {
                        // The timer is set back to countdownTimeMax before closing so the next
                        // activation starts a full countdown.
                        countdownTime = countdownTimeMax;
                        isActivation = false;
                        item.DOLocalRotate(new Vector3(0, 0, 23), actionTime).OnComplete(lookTargetClose);
                    }
                }
                break;          
            default:
                break;
        }
    }

    /***
att 攻击者的攻击力
dis 机关能识别的距离
attPower 攻击者的能量属性
isDir 玩家的默认朝向 true 为右 false 为左
     ***/
    public void UnderAttack( int att, float dis, Vector2 attPower, bool isDir) {
       
        Bear0Controller player = GameManager.CurPigController;
        // Attacks count only within dis of the lever and only when the player faces it; the other
        // arguments are not read here.
        if (Vector3.Distance(transform.position, player.transform.position) > dis)
        {
            return;
        }
        if (!player.IsFaceTo(transform.position))
        {
            return;
        }
        item.DOLocalRotate(new Vector3(0, 0, -40), actionTime).OnComplete(lookTarget);
    }
    private void lookTarget() {
        
        // With isLook set, calls after the first camera hand-off do nothing here, whereas the
        // closing path falls back to deactivation.
        if (isLook) {
            if (showCount == 0 && showTarget != null) {
                showCount++;
                BearCameraController.Instance.isOpenOrgan = true;
                BearCameraController.Instance.lookOrganTargetAction(showTarget,this);
            }
        } else {
            activation();
        }

    }
    private void lookTargetClose () {
        if (isLook) {
            if (showCount == 1 && showTarget != null) {
                showCount++;
                BearCameraController.Instance.isOpenOrgan = false;
                BearCameraController.Instance.lookOrganTargetAction(showTarget, this);
            } else {
                deactivation();
            }
        } else {
            deactivation();
        }
    }
    public override void activation() {
        for (int i = 0; i < target.Length; i++) {
            target[i].GetComponent<OrganBase>().setActivation();
        }
        isActivation = true;
    }

    public override void deactivation() {
        for(int i = 0; i < target.Length; i++) {
            target[i].GetComponent<OrganBase>().setDeactivation();
        }
    }

    void activateTargets() {
        for (int i = 0; i < target.Length; i++) {
            target[i].GetComponent<OrganBase>().setActivation();
        }
        isActivation = true;
    }

    void deactivateTargets() {
        for (int i = 0; i < target.Length; i++) {
            target[i].GetComponent<OrganBase>().setDeactivation();
        }
    }


    /// <summary>
    /// Touching the lever turns it further (-60) than an attack does (-40), but both end in
    /// lookTarget.
    /// </summary>
    public void OnTriggerEnter(Collider other) {
        Debug.Log("in tag=" + other.tag);
        if (other.tag == "Player") {
            item.DOLocalRotate(new Vector3(0, 0, -60), actionTime).OnComplete(lookTarget);
        }
    }

    void OnDestroy() {

    }

}
