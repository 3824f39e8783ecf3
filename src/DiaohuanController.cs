/*
 * Reports itself to any Bear0Controller whose collider enters this trigger, with no tag check;
 * stay, exit and Initlization do nothing.
 */
using UnityEngine;

public class DiaohuanController : MonoBehaviour {
  
	void Awake () {
	}

    private void OnTriggerEnter(Collider other)
    {
        Bear0Controller controller = other.gameObject.GetComponent<Bear0Controller>();
        if (!controller)
        {
            return;
        }
        controller.OnEnterDiaohuan(this);
    }

    private void OnTriggerStay(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }

    internal void Initlization(ItemSceneController itemSceneController)
    {
    }
}
