/*
 * Caches the ParticleSystem on each assigned effect object once in Awake and stops it, then stops
 * every cached system again whenever the component is enabled. Player states call the public
 * methods to restart or stop a particular effect. Every effect except the attack effects is
 * skipped when its object is unassigned, because it is guarded by a null check on the object or on
 * its cached particle system. The Bobi dash, Feifei fly and shield start effects also have their
 * GameObject switched on and off along with playback.
 */
using UnityEngine;

public class PigEffectPlayer : MonoBehaviour
{
    /// <summary>
    /// StateAttack plays these by combo step: attack1 to attack4 use indices 0 to 3.
    /// </summary>
    public GameObject[] attackEffects;
    protected ParticleSystem[] attackParticles;
    /// <summary>
    /// Index 0 is the start effect and index 1 the landing effect, read by SetJumpAtkStartEffect
    /// and SetJumpAtkEndEffect. The array therefore needs two entries whenever those methods are
    /// used.
    /// </summary>
    public GameObject[] ChaorenJumpAtkEffects;
    protected ParticleSystem[] ChaoRenJumpAtkParticles;
    public GameObject BobiChongciEffect;
    protected ParticleSystem BobiChongciParticle;
    public GameObject FeifeiFly;
    protected ParticleSystem FeifeiFlyParticle;
    public GameObject huanren;
    protected ParticleSystem huanrenPt;
    //daoju special effect
    public GameObject Jiaxue;
    protected ParticleSystem JiaxuePt;
    public GameObject HudunStart;
    protected ParticleSystem HudunStartPt;
    public GameObject HudunEnd;
    protected ParticleSystem HudunEndPt;

    /// <summary>
    /// Every cache is filled here, so the Set and Play methods do nothing useful if they are called
    /// before Awake.
    /// </summary>
    void Awake()
    {
        InitDaojuEffect();
        InitAttackEffect();
        InitChaoRenQiangJumpAtkEffect();
        InitBobiEffect();
        InitFeifeiEffect();
        InitHuanrenEffect();
    }

    /// <summary>
    /// Each of the three item effects is cached and stopped independently, only if its object is
    /// assigned.
    /// </summary>
    void InitDaojuEffect()
    {
        if (Jiaxue != null)
        {
            JiaxuePt = Jiaxue.GetComponent<ParticleSystem>();
            JiaxuePt.Stop();
        }

        if(HudunStart !=null)
        {
            HudunStartPt = HudunStart.GetComponent<ParticleSystem>();
            HudunStartPt.Stop();
        }

        if(HudunEnd !=null)
        {
            HudunEndPt = HudunEnd.GetComponent<ParticleSystem>();
            HudunEndPt.Stop();
        }
    }
    void InitHuanrenEffect()
    {
        if (huanren != null)
        {
            huanrenPt = huanren.GetComponent<ParticleSystem>();
            huanrenPt.Stop();
        }

    }
    /// <summary>
    /// The Feifei fly effect is also hidden, because SetFeifeiFlyEffect turns the object on
    /// together with Play and off together with Stop.
    /// </summary>
    void InitFeifeiEffect()
    {
        if (FeifeiFly != null)
        {
            FeifeiFlyParticle = FeifeiFly.GetComponent<ParticleSystem>();
            FeifeiFlyParticle.Stop();
            FeifeiFly.SetActive(false);
        }
    }

    /// <summary>
    /// The Bobi dash effect is hidden here for the same reason, to match SetBobiChongciEffect.
    /// </summary>
    void InitBobiEffect()
    {
        if (BobiChongciEffect != null)
        {
            BobiChongciParticle = BobiChongciEffect.GetComponent<ParticleSystem>();
            BobiChongciParticle.Stop();
            BobiChongciEffect.SetActive(false);
        }
    }

    /// <summary>
    /// On first enable this runs after Awake, so the caches exist. On every later re-enable it
    /// keeps any effect from resuming where it left off.
    /// </summary>
    void OnEnable()
    {
        if (attackParticles != null
            && attackParticles.Length > 0)
        {
            for (int i = 0; i < attackParticles.Length; ++i)
            {
                attackParticles[i].Stop();
            }
        }

        if (ChaoRenJumpAtkParticles != null
            && ChaoRenJumpAtkParticles.Length > 0)
        {
            for (int i = 0; i < ChaoRenJumpAtkParticles.Length; ++i)
            {
                ChaoRenJumpAtkParticles[i].Stop();
            }
        }

        if (BobiChongciParticle != null)
        {
            BobiChongciParticle.Stop();
        }

        if (FeifeiFlyParticle != null)
        {
            FeifeiFlyParticle.Stop();
        }
        if (huanrenPt != null)
        {
            huanrenPt.Stop();
        }
        if (JiaxuePt != null)
        {
            JiaxuePt.Stop();
        }
        if(HudunStartPt != null)
        {
            HudunStartPt.Stop();
        }
        if(HudunEndPt != null)
        {
            HudunEndPt.Stop();
        }
    }


    /// <summary>
    /// This builds a particle array parallel to attackEffects, so index i of one matches index i of
    /// the other. An element without a ParticleSystem is reported through Debug.LogError.
    /// </summary>
    public void InitAttackEffect()
    {
        if (attackEffects == null
            || attackEffects.Length <= 0)
        {
            return;
        }

        attackParticles = new ParticleSystem[attackEffects.Length];
        for (int i = 0; i < attackEffects.Length; ++i)
        {
            attackParticles[i] = attackEffects[i].GetComponent<ParticleSystem>();
            if (attackParticles[i] == null)
            {
                Debug.LogError("attack effect particle system not set!");
            }

            attackParticles[i].Stop();
        }

    }

    /// <summary>
    /// Stop before Play restarts the effect from its beginning even if it is still running. An
    /// index past the end is ignored: with three effects, index 3 plays nothing.
    /// </summary>
    public void PlayAttackEffect(int index)
    {
        if (attackParticles == null
            || index >= attackParticles.Length)
        {
            return;
        }

        attackParticles[index].Stop();
        attackParticles[index].Play();
    }


    void InitChaoRenQiangJumpAtkEffect()
    {
        if (ChaorenJumpAtkEffects == null
            || ChaorenJumpAtkEffects.Length <= 0)
        {
            return;
        }

        ChaoRenJumpAtkParticles = new ParticleSystem[ChaorenJumpAtkEffects.Length];
        for (int i = 0; i < ChaorenJumpAtkEffects.Length; ++i)
        {
            ChaoRenJumpAtkParticles[i] = ChaorenJumpAtkEffects[i].GetComponent<ParticleSystem>();
            if (ChaoRenJumpAtkParticles[i] == null)
            {
                Debug.LogError("attack effect particle system not set!");
            }

            ChaoRenJumpAtkParticles[i].Stop();
        }
    }

    /// <summary>
    /// This drives element 0 of the jump-attack array. It always stops first, so passing false
    /// simply turns the effect off.
    /// </summary>
    public void SetJumpAtkStartEffect(bool isplay)
    {
        if (ChaoRenJumpAtkParticles == null
            || ChaoRenJumpAtkParticles[0] == null)
        {
            return;
        }

        ChaoRenJumpAtkParticles[0].Stop();
        if (isplay)
        {
            ChaoRenJumpAtkParticles[0].Play();
        }
    }

    /// <summary>
    /// This drives element 1 of the jump-attack array, the effect shown on landing.
    /// </summary>
    public void SetJumpAtkEndEffect(bool isplay)
    {
        if (ChaoRenJumpAtkParticles == null
            || ChaoRenJumpAtkParticles[1] == null)
        {
            return;
        }

        ChaoRenJumpAtkParticles[1].Stop();
        if (isplay)
        {
            ChaoRenJumpAtkParticles[1].Play();
        }
    }

    /// <summary>
    /// The object is activated before Play and deactivated together with Stop, matching how
    /// InitBobiEffect leaves it hidden.
    /// </summary>
    public void SetBobiChongciEffect(bool isplay)
    {
        if (BobiChongciParticle != null)
        {
            if (isplay)
            {
                BobiChongciEffect.SetActive(true);
                BobiChongciParticle.Play();
            }
            else
            {
                BobiChongciEffect.SetActive(false);
                BobiChongciParticle.Stop();
            }
        }
    }

    public void SetFeifeiFlyEffect(bool isplay)
    {
        if (FeifeiFlyParticle != null)
        {
            if (isplay)
            {
                FeifeiFly.SetActive(true);
                FeifeiFlyParticle.Play();
            }
            else
            {
                FeifeiFly.SetActive(false);
                FeifeiFlyParticle.Stop();
            }
        }
    }

    /// <summary>
    /// Passing true restarts the transform effect from the start; passing false only stops it.
    /// </summary>
    public void SetHuanrenEffect(bool isplay)
    {
        if (huanrenPt != null)
        {
            if (isplay)
            {
                huanrenPt.Stop();
                huanrenPt.Play();
            }
            else
            {
                huanrenPt.Stop();
            }
        }
    }

    /// <summary>
    /// This follows the same pattern as the transform effect: true restarts the heal effect, false
    /// stops it.
    /// </summary>
    public void SetJiaxueEffect(bool isplay)
    {
        if (JiaxuePt != null)
        {
            if (isplay)
            {
                JiaxuePt.Stop();
                JiaxuePt.Play();
            }
            else
            {
                JiaxuePt.Stop();
            }
        }
    }

    /// <summary>
    /// This acts only when both shield effects are cached. Turning the shield on shows the start
    /// effect and restarts it. Turning it off hides the start effect and plays the end effect once.
    /// </summary>
    public void SetHudunEffect(bool isPlay)
    {
        if(HudunStartPt != null && HudunEndPt != null)
        {
            if (isPlay)
            {
                HudunEndPt.Stop();
                HudunStart.SetActive(true);
                HudunStartPt.Stop();
                HudunStartPt.Play();
            }
            else
            {
                HudunStartPt.Stop();
                HudunStart.SetActive(false);
                HudunEndPt.Stop();
                HudunEndPt.Play();
            }
        }
    }
}
