/*
 * Spreads one damage value to every listed Boss1Ci through reset, and hides the whole group
 * through destory.
 */
using UnityEngine;

public class Boss1CiGroup : MonoBehaviour {

    public Boss1Ci[] ci;

	// Use this for initialization
	public void Awake ()
    {
        // Unity calls Start only once the object is active, so deactivating here keeps the group
        // hidden until something else enables it; Start then leaves it visible.
        this.gameObject.SetActive(false);
	}

    // Use this for initialization
    public void Start()
    {
        this.gameObject.SetActive(true);
    }

    public void reset(int att)
    {
        for (int i = 0; i < ci.Length; i++)
        {
            ci[i].att = att;
        }
    }

    public void destory()
    {
        this.gameObject.SetActive(false);
    }
}
