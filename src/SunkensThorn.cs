/*
 * Moves one spike of a Sunkens trap with DOTween and reports player hits to that owner.
 * Initlization stores the owner and starts the cycle. up waits waitResetTimeMax, then rises over 1
 * s to just above the owner. Unless IsStatic is set, down then sinks the spike over 1 s to 1.5
 * units below the owner and calls up again. setActivation and setPause pause the tweens and let
 * Update ease the spike back under the owner, and setPlay restarts the cycle from down.
 */
using UnityEngine;
using DG.Tweening;

public class SunkensThorn : OrganBase
{
    public bool IsStatic = false;
    internal Sunkens m_sunkens = null;
    private bool unActivation = false;

    public float waitResetTimeMax = 0.5f;

    public SunkensThorn()
    {

    }

    public void Start()
    {
        this.InitBase();
    }

    public void Initlization(Sunkens sunkens)
    {
        this.m_sunkens = sunkens;
        up();
    }

    void up()
    {
        Vector3 vec = m_sunkens.transform.position + new Vector3(0,0.039f,0);
        Sequence s = DOTween.Sequence();
        s.SetDelay(waitResetTimeMax);

        if (!IsStatic)
        {
            s.Append(this.transform.DOMove(vec,1).SetEase(Ease.InExpo).OnComplete(down));
        }
        else
        {
            s.Append(this.transform.DOMove(vec, 1).SetEase(Ease.InExpo));
        }

        s.Play();
    }

    void down()
    {
        Vector3 vec = m_sunkens.transform.position + new Vector3(0, -1.5f, 0);
        this.transform.DOMove(vec, 1).SetEase(Ease.InExpo).OnComplete(up);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag == "Player")
        {
            Attack();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag == "Player")
        {
        }
    }

    void Attack()
    {
        m_sunkens.Attack();
    }

    // Update is called once per frame
    public void Update()
    {
        if (unActivation)
        {
            // Lerp with 4 * deltaTime closes about 6.7% of the remaining gap per 60 fps frame.
            // Vector3 == compares approximately, so the flag clears once the spike is within a
            // tiny distance of the target.
            Vector3 target = m_sunkens.transform.position + Vector3.down;
            this.transform.position = Vector3.Lerp(this.transform.position, target, 4 * Time.deltaTime);

            if (this.transform.position == target)
            {
                unActivation = false;
            }
        }

    }

    public override void setActivation()
    {
        this.transform.DOPause();
        unActivation = true;
    }

    public override void setPlay()
    {
        unActivation = false;
        down();
    }

    public override void setPause()
    {
        setActivation();
    }
}
