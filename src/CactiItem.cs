/*
 * Breakable scene prop. When a collider tagged PlayerAttack enters its trigger, it hides itself
 * and plays the m_suile particle effect. It also drops coins worth score, plays a sound, and
 * destroys its GameObject 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CactiItem : MonoBehaviour
{

    public ParticleSystem m_suile;
    public int attackDamage = 0;
    private float m_bearAtkDis = 0f;
    public int score = 50;
    public MeshRenderer m_meshRenderer = null;
    public BoxCollider[] m_boxCollider = null;

    // Use this for initialization
    void Start()
    {
        m_suile.loop = false;

        // Replaces any array assigned in the Inspector with every BoxCollider on this object.
        m_boxCollider = this.GetComponents<BoxCollider>();
        m_suile.gameObject.SetActive(false);

    }

    void Die()
    {
        // Disabling the colliders first stops further triggers, so Die does not run again while
        // the object waits to be destroyed.
        for (int i = 0; i < m_boxCollider.Length; i++)
        {
            m_boxCollider[i].enabled = false;
        }
        m_meshRenderer.enabled = false;
        m_suile.gameObject.SetActive(true);
        m_suile.Play();
        StartCoroutine(deleteItem());
    }

    /// <summary>
    /// 道具销毁倒计时
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator deleteItem()
    {
        dropItem();
        yield return new WaitForSeconds(0.5f);
        GameObject.Destroy(this.gameObject);

    }

    private void dropItem()
    {
        Obj_poolManager.instance.addJinBi(this.transform.position, score);
        Music.Instance().playSound("kill_barrel");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerAttack")
        {
            Die();
        }

    }
}
