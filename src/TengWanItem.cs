/*
 * Caches its BoxCollider in Start, then re-enables it and logs its name whenever a Player-tagged
 * collider leaves the trigger.
 */
using UnityEngine;

public class TengWanItem : MonoBehaviour
{

    private BoxCollider m_boxCollider = null;

    public int ID = 0;

    public TengWanItem()
    {

    }

    void Start()
    {
        m_boxCollider = this.GetComponent<BoxCollider>();
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("bear is Exit" + this.name);
            m_boxCollider.enabled = true;
        }
    }

}
