/*
 * Relays trigger enter and exit to the Bear0Controller on the touching object, passing this
 * instance along. Colliders without that component are ignored, and OnTriggerStay does nothing.
 */
using UnityEngine;

public class HuagansController : MonoBehaviour
{

    public HuagansController() { }

    void OnTriggerEnter(Collider other)
    {
        Bear0Controller playerController = other.gameObject.GetComponent<Bear0Controller>();
        if (!playerController)
        {
            return;
        }

        playerController.OnEnterHuagan(this);
    }
    void OnTriggerStay(Collider other)
    {

    }
    void OnTriggerExit(Collider other)
    {
        Bear0Controller playerController = other.gameObject.GetComponent<Bear0Controller>();
        if (!playerController)
        {
            return;
        }

        playerController.OnExitHuagan(this);
    }
}
