/*
 * An axe trap that swings through its Animator, damages a Player-tagged collider that enters its
 * trigger, and can fall away as a loose physics object. Awake stops the animator and starts a
 * DOTween sequence whose delay of waitTime ends in setPlay, which restores the saved speed. Start
 * resets the base drop flag and reads the damage from PigData. Drop first lets OrganBase hand the
 * object to physics. For the Axe type it then swaps the static mesh for the skinned drop model and
 * shows the death animation object.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
///  生物斧
/// </summary>
public class AxeControl : OrganBase
{

    public Animator m_animator;
    public float waitTime;
    public float tempSpeed;
    public MeshRenderer m_originMesh;
    public SkinnedMeshRenderer m_dropModelMesh;
    public Animator m_dropAnimator;
    public Animation m_anim;
    private int m_attack = 10;

    public void Start()
    {
        InitBase();
        m_attack = PigData.instance.GetOrganAtt();
    }

    public void Awake()
    {
        tag = "DropOrgan";
        // A tempSpeed left at 0 takes the animator's current speed, which has to be saved before
        // the next line sets it to 0.
        if (tempSpeed == 0f)
        {
            tempSpeed = m_animator.speed;
        }
        m_animator.speed = 0f;
        Sequence s = DOTween.Sequence();
        s.SetDelay(waitTime).OnComplete(setPlay);
        s.Play();
        // The drop clip plays at 0.4 speed, and its object stays hidden until Drop shows it.
        m_anim["m2_AxeDie"].speed = 0.4f;
        m_anim.gameObject.SetActive(false);
    }

    void Attack(Bear0Controller pigCtrl)
    {
        pigCtrl.UnderAttack(m_attack);
        GameRunSetting.setNum_XianJingHit();
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Bear0Controller pigCtrl = other.gameObject.GetComponent<Bear0Controller>();
            // A Player-tagged collider without a Bear0Controller is ignored.
            if (!pigCtrl)
            {
                return;
            }
            Attack(pigCtrl);
        }
    }

    public override void setActivation()
    {
        isActivation = true;
        m_animator.SetBool("open", true);
    }

    public override void setDeactivation()
    {
        isActivation = false;
        m_animator.SetBool("open", false);
    }

    public override void setPlay()
    {
        m_animator.speed = tempSpeed;
    }

    public override void setPause()
    {
        m_animator.speed = 0f;
    }

    public override void Drop()
    {
        base.Drop();
        switch (m_curType)
        {
            case OrganType.Dici:
                break;
            case OrganType.Axe:
                m_originMesh.enabled = false;
                m_dropModelMesh.enabled = true;
                m_anim.gameObject.SetActive(true);
                break;
            case OrganType.Fir:
                break;
            default:
                break;
        }

    }


}
