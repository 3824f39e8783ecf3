/*
 * A pushable ball driven by a Rigidbody. FixedUpdate clamps its velocity to speedLimit and clears
 * z each step. While the player overlaps it, the player is notified through OnStayPushBox, the
 * limit switches to speedMax2, and force pushes the ball away from the player each step. Leaving
 * restores speedMax and calls OnExitPushBox. Any collider with a MyEnemy that enters the trigger
 * takes damage scaled from the player's ATK.
 */
using UnityEngine;

/// <summary>
/// player球
/// </summary>
public class PlayerBall : BoxController
{
    [HideInInspector]
    public int m_attack = 10;
    public float force = 10f;
    public Vector3 speedMax = new Vector3(15, 20, 0);
    public Vector3 speedMax2 = new Vector3(5, 25, 0);

    private Vector3 speedLimit;
    private Vector3 clampedVelocity = Vector3.zero;

    public void Awake()
    {
        // Normal limits apply until the player touches the ball.
        speedLimit = speedMax;
    }
    void Start()
    {
    }

    public void FixedUpdate()
    {
        // Each axis of the velocity is clamped on its own to plus or minus speedLimit. With
        // speedMax an x of -18 becomes -15.
        clampedVelocity = Vector3.zero;
        if (GetComponent<Rigidbody>().velocity.x < -speedLimit.x)
        {
            clampedVelocity.x = -speedLimit.x;
        }
        else if (GetComponent<Rigidbody>().velocity.x > speedLimit.x)
        {
            clampedVelocity.x = speedLimit.x;
        }
        else
        {
            clampedVelocity.x = GetComponent<Rigidbody>().velocity.x;
        }

        if (GetComponent<Rigidbody>().velocity.y < -speedLimit.y)
        {
            clampedVelocity.y = -speedLimit.y;
        }
        else if (GetComponent<Rigidbody>().velocity.y > speedLimit.y)
        {
            clampedVelocity.y = speedLimit.y;
        }
        else
        {
            clampedVelocity.y = GetComponent<Rigidbody>().velocity.y;
        }

        // clampedVelocity starts at zero each step, so the z velocity is always written back as 0.
        GetComponent<Rigidbody>().velocity = clampedVelocity;
    }

    void Attack()
    {

    }
    public void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            var pig = other.gameObject.GetComponent<Bear0Controller>();
            pig.OnStayPushBox(this);
            // speedMax2 (5, 25) allows less horizontal but more vertical speed while being pushed.
            speedLimit = speedMax2;

            // dir is +1 when the player is left of the ball, so the force points away from the
            // player, e.g. 10 units along +x each step.
            int dir = other.transform.position.x < transform.position.x ? 1 : -1;
            GetComponent<Rigidbody>().AddForce(Vector3.right * force * dir);

            logicPlayerState();
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            var pig = other.gameObject.GetComponent<Bear0Controller>();
            pig.OnStayPushBox(this);
            speedLimit = speedMax2;
        }
        // Checked for every entering collider, including the player after the branch above.
        var enemy = other.gameObject.GetComponent<MyEnemy>();
        if (!enemy)
        {
            return;
        }

        // e.g. ATK 3 gives 29997; an ATK of 214,770 or more exceeds int range and wraps.
        int hurt = 9999 * GameManager.CurPigController.Props.ATK;
        enemy.UnderAttack(hurt, 5, new Vector2(0, 0), false);
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            speedLimit = speedMax;
            var pig = other.gameObject.GetComponent<Bear0Controller>();
            pig.OnExitPushBox(this);
        }
    }

    private void logicPlayerState()
    {
    }
}
