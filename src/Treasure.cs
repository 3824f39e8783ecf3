/*
 * Removes this pickup at Start when kaiguan_6 is 0 or level GameData.guanID has more than one
 * star, and removes it when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class Treasure : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (GameData.kaiguan_6 == 0)
        {
            Destroy(this.gameObject);
            return;
        }
        if (GameBean.levelBean[GameData.guanID].star > 1)
        {
            Destroy(this.gameObject);
        }
	}
	
	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
