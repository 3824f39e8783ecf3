/*
 * Moves a platform back and forth between its start position A and B = A + Offset with eased
 * DOTween moves that chain into each other, and carries the player by parenting. Auto lifts start
 * moving in IniFunc, while organ lifts start paused and are driven through setActivation and
 * setDeactivation. Lifts with isSkillStop can also be paused and resumed through setPause and
 * setPlay. Each frame, both colliders are enabled only while the player is above the platform.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;
public class LiftController : MonoBehaviour {
   public enum LiftType {
        auto,    // auto 手柄
        organ   // 机关手柄
    };
    public LiftType liftType ;
    [HideInInspector]
    public GameObject player;
    public Vector2 Offset;
    Vector3 A_Position;
    Vector3 B_Position;
    BoxCollider liftBox;
    BoxCollider liftBox2;
    public Animator handL;
    public Animator handR;
    Bear0Controller myPlayer;
    public bool isSkillStop;
    bool isIn;
    [HideInInspector]
    public Transform preParent;
    //line 参数
    public float liftTime = 5.0f;
    public float liftDelayTime = 1.0f;
    //设置缓动类型
    public Ease actions = Ease.InOutQuad;
    bool isActivationLift;
    bool isA;
    // Use this for initialization
    void Start() {
        A_Position = transform.position;
        B_Position = transform.position;
        B_Position.x = B_Position.x + Offset.x;
        B_Position.y = B_Position.y + Offset.y;
        IniFunc();
    }

   
    public void IniFunc() {
        // Needs at least two BoxColliders on this object; index 0 is the one whose height Update
        // uses as the reference.
        liftBox = gameObject.GetComponents<BoxCollider>()[0];
        liftBox2 = gameObject.GetComponents<BoxCollider>()[1];
        switch (liftType) {
            case LiftType.auto:
                setActivation();
                break;
            case LiftType.organ:
                setDeactivation();
                break;
            default:
                break;
        }

        if (isSkillStop) {

        }
    }

    // Update is called once per frame
    void Update() {
        player = GameManager.CurPigController.gameObject;
        if (player == null) {
            return;
        }
        
        // Example: a lift at y = 2 with box height 1 enables the colliders only while the player
        // is above 2.5. Half the box height is added to the transform position, not to the
        // collider center.
        if (player.transform.position.y > gameObject.transform.position.y + liftBox.size.y / 2.0F) {
            liftBox.enabled = true;
            liftBox2.enabled = true;
            
        } else {
            
            liftBox.enabled = false;
            liftBox2.enabled = false;
            // Dropping below the top while inside the lift restores the player's saved parent.
            if (isIn) {
                isIn = false;
                player = GameManager.CurPigController.gameObject;
                player.transform.parent = preParent;
            }
        }
    }

    public void OnTriggerEnter(Collider other) {
        player = other.gameObject;
        if (other.CompareTag("Player")) {
            isIn = true;
            player.transform.parent = null;
        } 
    }

    public void OnTriggerExit(Collider other) {
        player = other.gameObject;
        if (other.CompareTag("Player")) {           
            player.transform.parent = preParent;
        }
    }

    public void OnTriggerStay(Collider other) {
        player = other.gameObject;
        if (other.CompareTag("Player")) {
            player.transform.parent = this.gameObject.transform;           
        }
    }

    private void moveToB() {
        isA = false;
        // moveToB and moveToA call each other on completion, so once started the lift cycles until
        // its tweens are paused or killed, waiting liftDelayTime at each end.
        transform.DOMove(B_Position, liftTime).SetEase(actions).OnComplete(moveToA).SetDelay(liftDelayTime);
    }

    private void moveToA() {
        isA = true;
        transform.DOMove(A_Position, liftTime).SetEase(actions).OnComplete(moveToB).SetDelay(liftDelayTime);
    }

    public void setActivation() {
        if (!isActivationLift) {
            isActivationLift = true;
            moveToB();
            if (handL != null) {
                handL.SetBool("unlock", true);
                handR.SetBool("unlock", true);
            }
        }

    }
    public void setDeactivation() {
        transform.DOPause();
        isActivationLift = false;
        if (handL != null) {
            handL.SetBool("unlock", false);
            handR.SetBool("unlock", false);
        }
    }

  

    public void setPlay() {

        // isA records the direction of the last move started. Because setPause kills the tweens,
        // the move is restarted toward that same end from the current position.
        if (isSkillStop&&!isActivationLift)
        {
            isActivationLift = true;
            if (isA)
            {
                moveToA();
            }
            else
            {
                moveToB();
            }
            if (handL != null)
            {
                handL.SetBool("unlock", true);
                handR.SetBool("unlock", true);
            }
        }
    }

    public void setPause() {

        if (isSkillStop)
        {
            setDeactivation();
            transform.DOKill();
        }
    }
}
