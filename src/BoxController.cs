/*
 * Throw or Drop gives this crate a launch velocity, and Update applies the current player's
 * gravity and moves it through its CharacterController until it lands. While moving, it breaks on
 * a solid wall in its sideways path; at any time it breaks on a player attack or an enemy, or on a
 * player while airborne. Breaking hides the mesh, plays a particle burst and a sound, and one
 * second later Reset drops the crate again from above its start point. Any other contact with a
 * Bear0Controller is passed on as push-box enter and stay events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxController : MonoBehaviour {
   
    public BoxCollider triggerBox;
    public CharacterController charController;
    private bool isThrowing;
    public Vector3 velocity;
    public Vector3 throwVelocity = new Vector3(8f,6f,0f);
    public Vector3 throwVelocityMax = new Vector3(8f,6f,0f);
    public GameObject SuiLieEffect;
    private ParticleSystem SuiLiePt;
    public GameObject BoxMesh;
    public int BoxAttack = 10;
    protected Vector3 InitPos;
    private bool isBreaking;

    void Start ()
    {
        if (!triggerBox)
        {
            // The first BoxCollider on the object is taken and must be a trigger; if it is not,
            // this only logs an error.
            triggerBox = GetComponents<BoxCollider>()[0];
            if (!triggerBox || !triggerBox.isTrigger)
            {
                Debug.LogError("crate box collider trigger not set properly");
            }
        }
        if (!charController)
        {
            charController = GetComponent<CharacterController>();
        }

        velocity = Vector3.zero;
        isThrowing = false;
        if (SuiLieEffect != null)
        {
            SuiLiePt = SuiLieEffect.GetComponent<ParticleSystem>();
            SuiLiePt.Stop();
            SuiLieEffect.SetActive(false);
        }
        // Reset moves the crate here, four units above its starting position, and gravity in
        // Update brings it down.
        InitPos = transform.position + Vector3.up * 4f;
    }

    public void Throw(int dir)
    {
        isThrowing = true;
        velocity = throwVelocity;
        // Only the horizontal component is flipped: dir -1 with the default (8,6,0) gives
        // (-8,6,0).
        velocity.x *= dir;        
    }
    /// <summary>
    /// powerMax chooses throwVelocityMax, but both vectors default to (8,6,0), so the two throws
    /// differ only if the inspector sets them apart.
    /// </summary>
    public void Throw(int dir,bool powerMax)
    {
        isThrowing = true;
        if (powerMax)
        {
            velocity = throwVelocityMax;
        }
        else
        {
            velocity = throwVelocity;
        }       
        velocity.x *= dir;        
    }

    /// <summary>
    /// dir is not used, so the crate goes straight up at 6 and falls back; with x at zero,
    /// getMapBroken reports no wall.
    /// </summary>
    public void Drop(int dir)
    {
        isThrowing = true;
        velocity = new Vector3(0f,6f,0f);       
    }

    public void Broken()
    {
        // isBreaking stays set until Reset, so repeated hits in that one-second window start the
        // effect and the coroutine only once.
        if (isBreaking)
        {
            return;
        }
        isBreaking = true;
        BoxMesh.SetActive(false);
        SuiLieEffect.SetActive(true);
        SuiLiePt.Play();
        Music.Instance().playSound("kill_barrel");
        StartCoroutine(setBoxReset());
    }

    private IEnumerator setBoxReset()
    {
        yield return new WaitForSeconds(1f);
        Reset();
    }

    public void Reset()
    {
        isBreaking = false;
        this.transform.position = InitPos;
        velocity = new Vector3(0f,0f,0f);
        // Zero velocity with isThrowing true makes Update drop the crate from InitPos until it is
        // grounded.
        isThrowing = true;
        SuiLieEffect.SetActive(false);
        SuiLiePt.Stop();
        BoxMesh.SetActive(true);
    }

    void Update () {        
        if (isThrowing)
        {            
            // Gravity is read from the current player each frame; with gravity 20 and a 0.02 s
            // frame, velocity.y loses 0.4.
            velocity.y -= GameManager.CurPigController.gravity*Time.deltaTime;


            this.charController.Move(velocity * Time.deltaTime);
            // isGrounded reflects the Move just made; landing stops motion, but velocity keeps its
            // value until the next Throw, Drop or Reset.
            if (this.charController.isGrounded)
            {
                isThrowing = false;
            }
            if (getMapBroken())
            {
                Broken();
            }
        }
    }

    private bool getMapBroken()
    {
        float dis = 1f;
        RaycastHit hit;
        Vector3 dir = Vector3.right;
        // A velocity.x of exactly zero, as on a drop or a respawn, probes no wall.
        if (velocity.x > 0f)
        {
             dir = Vector3.right;
        }
        else if (velocity.x < 0f)
        {
            dir = Vector3.left;
        }
        else
        {
            return false;
        }
        // Casts one unit from the crate's pivot in its direction of travel; trigger colliders are
        // ignored, and any solid hit counts as a wall.
        if ( Physics.Raycast(transform.position, dir, out hit, dis) )
        {
            if (hit.collider.isTrigger)
            {
                return false;
            }
            return true;
        }
        return false;
    }
   
    /// <summary>
    /// Reports true only for a solid, non-trigger collider within 0.2 units straight below the
    /// pivot.
    /// </summary>
    public bool IsNearGround()
    {
        float distToGround = 0.2f;
        RaycastHit hit;
        if ( Physics.Raycast(transform.position, Vector3.down, out hit, distToGround) )
        {
            if (hit.collider.isTrigger)
            {
                return false;
            }
            return true;
        }
        return false;        
    }

    void OnTriggerEnter(Collider other)
    {        
        // These checks run before the push-box forwarding, so a crate that breaks here is never
        // also reported to the player as pushed.
        if (other.tag == "PlayerAttack")
        {            
            Broken();
            return;
        }
        // A resting crate that touches the player does not break; it falls through to the push
        // handling below.
        if (other.tag == "Player" && isThrowing)
        {
            Broken();
            return;
        }
        if (other.tag == "Enemy")
        {
            MyEnemy me = other.GetComponent<MyEnemy>();
            // An Enemy-tagged collider without MyEnemy is neither hurt nor breaks the crate, and
            // continues to the Bear0Controller check.
            if (me != null)
            {
                me.UnderAttack(BoxAttack, 5f, new Vector2(0, 0), false);
                Broken();
                return;
            }
        }
        Bear0Controller controller = other.gameObject.GetComponent<Bear0Controller>();
        if (!controller)
        {
            return;
        }
        controller.OnEnterPushBox(this);
    }

    /// <summary>
    /// Called on every physics step while the overlap lasts, so the controller gets continuous push
    /// updates.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        Bear0Controller controller = other.gameObject.GetComponent<Bear0Controller>();
        if (!controller)
        {
            return;
        }
        controller.OnStayPushBox(this);
    }

}
