/*
 * While the player stays in this zone, it asks the linked stone to start its shake and drop.
 */
using UnityEngine;

public class StoneDeathZoneController : MonoBehaviour {
    public StoneController m_stone;

    private void OnTriggerStay(Collider other)
    {
        if(other.tag=="Player")
        {
            m_stone.setActivation();
        }
    }
}
