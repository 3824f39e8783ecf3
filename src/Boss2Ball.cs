/*
 * A projectile that, once aimed by toTarget, flies in a straight line in the XY plane while
 * spinning. On touching the player or the map it deals area damage, leaves a dust effect and
 * destroys itself. The boss sets att, sets isStart and then calls toTarget; until isStart is true,
 * trigger contacts are ignored.
 */
using UnityEngine;
using DG.Tweening;

public class Boss2Ball : MonoBehaviour {
    protected Bear0Controller m_playerController;
    public GameObject dustEffect;
    [HideInInspector]
    public int att;
    private Vector3 velocity;
    [HideInInspector]
    public bool isStart;
    public Transform centerPosition;
    public float speedTime = 1;
    public float destroyTime = 5;
    public float speed = 10;
    public float boomRange = 3;
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(centerPosition.position, boomRange);
    }
    // Use this for initialization
    public void Start () {
        m_playerController = GameManager.CurPigController;
	}
	
    public void toTarget(Vector3 target)
    {
        // Spins about Z at a constant rate for 20 seconds; the large negative angle with
        // FastBeyond360 keeps it turning through many full circles.
        this.transform.DORotate(new Vector3(0, 0, -9999), 20, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        // Aims one unit above the given point.
        float angle = MyFUNC.getAngle(transform.position.x, transform.position.y, target.x, target.y+1);
        // The velocity per second; Update scales it by each frame's deltaTime.
        velocity.x = MyFUNC.getX_(angle, speed);
        velocity.y = MyFUNC.getY_(angle, speed);


        // The ball destroys itself after destroyTime seconds even if it hits nothing.
        Destroy(gameObject, destroyTime);
    }
	// Update is called once per frame
	public void Update () {
        // z is forced to 0 every frame, keeping the ball on the gameplay plane.
        transform.position = new Vector3((transform.position.x + velocity.x * Time.deltaTime), (transform.position.y + velocity.y * Time.deltaTime), 0);
    }
    private void finish()
    {
        // Damage depends on the player's distance from centerPosition, not on which collider was
        // touched, so hitting the map close to the player still hurts it.
        if (Vector3.Distance(m_playerController.transform.position, centerPosition.position) <= boomRange)
            m_playerController.UnderAttack(att);
        showEffect();
        Destroy(gameObject);
    }
    private void showEffect()
    {
        GameObject go = Instantiate(dustEffect);
        go.transform.position = transform.position;
        Destroy(go, 1.5f);
    }
    public void OnTriggerEnter(Collider other) {
        if (isStart == false)
            return;
       if (other.CompareTag("Player")) {
              finish();
        } else if (other.CompareTag("Map")) {
            finish();
        }
        
    }
}
