/*
 * A spike trap. It damages a Player-tagged collider on entry, using the trap damage read from
 * PigData in Start, and records the hit with GameRunSetting. When isContinue is set, the same
 * damage and count repeat on every physics step the player stays inside.
 */
using UnityEngine;

public class ThornControl : MonoBehaviour
{
    private int m_attack;
    public bool isContinue;

    private void Start()
    {
        m_attack = PigData.instance.GetOrganAtt();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && other.CompareTag("Player"))
        {
            Bear0Controller pigCtrl = other.gameObject.GetComponent<Bear0Controller>();
            pigCtrl.UnderAttack(m_attack);
            GameRunSetting.setNum_XianJingHit();
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (isContinue)
        {
            if (other.CompareTag("Player"))
            {
				Bear0Controller pigCtrl = other.gameObject.GetComponent<Bear0Controller>();
                // Each stay call applies the full damage, so total damage grows with the time
                // spent inside the trigger.
                pigCtrl.UnderAttack(m_attack);
				GameRunSetting.setNum_XianJingHit();
            }
        }
    }
}
