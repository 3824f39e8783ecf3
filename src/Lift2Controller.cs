/*
 * Drops a platform once the player lands on it, then rebuilds it in place. Entering the trigger
 * parents the player to the platform and flags activation, and the next Update runs actionDown,
 * which tweens the platform 20 units down after a delay. actionReset then hides it by scaling to
 * zero, snaps it back to its start position and grows it back, and resetFinish re-enables both
 * colliders.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;
public class Lift2Controller : MonoBehaviour {
    public enum LiftType {
        auto,    // auto 手柄
        organ   // 机关手柄
    };

    Transform prePlayerParent;        
    bool isActivation;          
    Bear0Controller player;
    bool isBack;
    public BoxCollider liftBox;
    public BoxCollider liftBox2;
    bool isNew;
    public GameObject eff;
    //line 参数
    public Ease actions = Ease.InOutQuad;
    private Vector3 _scale = Vector3.one;
    public float waitDownTimeMax=0.5f;
    public float waitResetTimeMax = 0.5f;
    public float downTime=3.0f;
    void OnEnable() {
       
    }
    void Disable() {
        liftBox = null;
    }

    void OnDestroy() {
        liftBox = null;
    }


    // Use this for initialization
    void Start() {
        _scale = transform.localScale;
        IniFunc();
    }
    

    public void IniFunc() {
        player = GameManager.CurPigController;
        // Overwrites the inspector value of liftBox with the first BoxCollider on this object;
        // liftBox2 stays as assigned in the inspector.
        liftBox = gameObject.GetComponent<BoxCollider>();
        initOpoint = this.transform.position;
    }
    // Update is called once per frame
    Vector3 initOpoint = Vector3.zero;
    void Update() {
        if (player == null) {
            return;
        }
        if (isActivation) {
            isActivation = false;
            actionDown();
        }
    }
    public void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            player = other.GetComponent<Bear0Controller>();
            if (!player) {
                Debug.LogError("an object Player has none Player controller");
            }
            this.isActivation = true;
            prePlayerParent = player.transform.parent;
            player.transform.parent = this.gameObject.transform;
        }
    }

    public void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
            liftBox2.enabled = false;
            player.transform.parent = prePlayerParent;
            prePlayerParent = null;
        }
    }
    private void actionDown() {
        // The player is unparented before the fall starts, so the platform drops away without
        // carrying the player down.
        player.transform.parent = prePlayerParent;
        Sequence seq = DOTween.Sequence();
        seq.SetDelay(waitDownTimeMax);
        seq.Append(transform.DOMoveY(transform.position.y - 20f, downTime).OnComplete(actionReset).SetEase(actions));
        seq.Play();
        if (eff != null)
            eff.SetActive(true);
    }
    void actionReset() {
        // liftBox stays disabled through the reset and regrowth, so the platform cannot be
        // triggered again until resetFinish runs.
        liftBox.enabled = false;
        transform.localScale = Vector3.zero;
        transform.position = initOpoint;
        Sequence seq = DOTween.Sequence();
        seq.SetDelay(waitResetTimeMax);
        seq.Append(transform.DOScale(_scale,0.5f).OnComplete(resetFinish).SetEase(Ease.Linear));
        seq.Play();
        if (eff != null)
            eff.SetActive(false);
    }
    void resetFinish() {
        liftBox2.enabled = true;
        liftBox.enabled = true;
    }
}
