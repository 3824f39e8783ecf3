/*
 * A fire trap that starts off and switches on after waitTime. Awake tags it "DropOrgan", adds a
 * fully frozen Rigidbody if none exists, reads the organ damage, and turns the particles,
 * animation and hitbox off. An empty DOTween sequence then acts as a timer that turns them on.
 * setActivation turns the fire off and setDeactivation turns it on. A player inside the enabled
 * collider takes m_attack on every physics step. Drop switches the fire off after the base drop.
 */
using UnityEngine;
using DG.Tweening;

public class FireControl : OrganBase
{

    public Animation m_animation;

    public ParticleSystem m_particle;
    public BoxCollider m_boxCollider;
    public int m_attack;
    public float waitTime;
    public void Start()
    {
    }
    public void Awake()
    {
        InitBase();
        tag = "DropOrgan";
        if (GetComponent<Rigidbody>() == null)
        {
            // A Rigidbody is needed for trigger messages; all constraints keep it from being moved
            // by physics.
            gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        m_attack = PigData.instance.GetOrganAtt();
        setActivation();
        Sequence sequence = DOTween.Sequence();
        // The sequence has no tweens, so it only waits waitTime before playAction switches the
        // fire on.
        sequence.SetDelay(waitTime).OnComplete(playAction);
        sequence.Play();
    }

    private void playAction()
    {
        setDeactivation();
    }

    private void Attack(Bear0Controller pigCtrl)
    {
        pigCtrl.UnderAttack(m_attack);
        GameRunSetting.setNum_XianJingHit();
    }
    public void OnTriggerStay(Collider other)
    {
        // Damage repeats on every physics step while the player stays inside.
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
        m_animation.Stop();
        m_boxCollider.enabled = false;
    }

    public override void setDeactivation()
    {
        m_particle.Play();
        m_animation.Play();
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

    public override void Drop()
    {
        base.Drop();
        // setPause switches the flames, animation and hitbox off once the trap is dropped.
        setPause();
    }
}
