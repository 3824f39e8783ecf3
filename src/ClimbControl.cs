/*
 * Tells a Player-tagged PigBobiController when it enters or leaves this trigger, passing this
 * component on entry. Other colliders, and players without that controller, are ignored.
 */
using UnityEngine;

public class ClimbControl : MonoBehaviour {
    PigBobiController player;

	void Awake () {
       
	}



    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player = other.gameObject.GetComponent<PigBobiController>();
            if (!player)
            {
                return;
            }
            player.OnEnterNet(this);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // player is looked up again on exit, so the call goes to whichever controller is
            // leaving.
            player = other.gameObject.GetComponent<PigBobiController>();
            if (!player)
            {
                return;
            }
            player.OnExitNet();
        }
    }
}
