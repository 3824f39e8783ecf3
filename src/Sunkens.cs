using UnityEngine;

public class Sunkens : OrganBase
{
    /// <summary>
    /// Set by IniFun from m_thorn and readable or replaceable through SunkensTornMemory.
    /// </summary>
    protected SunkensThorn m_sunkensTorn;
    public GameObject m_thorn;
    protected int m_attack;

    internal SunkensThorn SunkensTornMemory
    {
        get
        {
            return m_sunkensTorn;
        }

        set
        {
            m_sunkensTorn = value;
        }
    }

    /// <summary>
    /// Runs the same setup as Start, so calling it as well repeats the setup; the Rigidbody check
    /// prevents a second one.
    /// </summary>
    public void Initlization()
    {
        IniFun();
    }

    void Start()
    {
        IniFun();
    }

    public void IniFun()
    {
        tag = "DropOrgan";
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        m_attack = PigData.instance.GetOrganAtt();
        m_sunkensTorn = m_thorn.GetComponent<SunkensThorn>();
        // The thorn receives this trap during setup.
        m_sunkensTorn.Initlization(this);
    }
    public void Attack()
    {
       // Damages whichever controller GameManager currently holds, not a collider passed in.
       GameManager.CurPigController.UnderAttack(m_attack);
       GameRunSetting.setNum_XianJingHit();
    }
}
