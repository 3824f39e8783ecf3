/*
 * A fire trap that starts off and switches on after waitTime. Awake tags it "DropOrgan", adds a
 * fully frozen Rigidbody if none exists, reads the organ damage, and turns the flames and hitbox
 * off. An empty DOTween sequence then acts as a timer whose completion turns them on.
 * setActivation turns the fire off and setDeactivation turns it on; setPause and setPlay map onto
 * those.
 */
using UnityEngine;
using DG.Tweening;

public class FireBoxControl : OrganBase {

    public ParticleSystem  m_particle;
    public BoxCollider m_boxCollider;
    public float waitTime;
    public int m_attack = 10;

    public void Start()
    {
    }
    public void Awake()
    {
        InitBase();
        tag = "DropOrgan";
        if (GetComponent<Rigidbody>() == null)
        {
            // Unity sends trigger messages only if one of the colliders has a Rigidbody; freezing
            // it keeps physics from moving the trap.
            gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        // Any inspector value for m_attack is replaced here.
        m_attack = PigData.instance.GetOrganAtt();
        setActivation();
        Sequence sequence = DOTween.Sequence();
        sequence.SetDelay(waitTime).OnComplete(playAction);
        sequence.Play();
    }

    private void playAction()
    {
        setDeactivation();
    }

    private void Attack( Bear0Controller pigCtrl)
    {
        pigCtrl.UnderAttack(m_attack);
        GameRunSetting.setNum_XianJingHit();
    }
    /// <summary>
    /// OnTriggerStay fires every physics step, so a player standing in the fire is hit repeatedly,
    /// e.g. 50 times a second at a 50 Hz fixed step.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            var pigCtrl = other.gameObject.GetComponent<Bear0Controller>();
            if (!pigCtrl)
            {
                return;
            }
            Attack(pigCtrl);
        }
    }

    public override void setActivation()
    {
        m_particle.Stop();
        m_boxCollider.enabled = false;
    }

    public override void setDeactivation()
    {
        m_particle.Play();
        m_boxCollider.enabled = true;
    }

    public override void setPlay()
    {
        setDeactivation();
    }

    public override void setPause()
    {
        setActivation();
    }
}
