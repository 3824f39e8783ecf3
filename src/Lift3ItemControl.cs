/*
 * A platform on the rotating lift that carries the player. Each frame it resets its world rotation
 * to zero, so it stays level while its parent turns. The player is parented to it while inside its
 * trigger and unparented on exit.
 */
using UnityEngine;

public class Lift3ItemControl : MonoBehaviour
{

    public void Awake()
    {
    }

    private void Update()
    {
        // Setting world rotation cancels the parent's spin, so the platform keeps its position on
        // the lift but not its tilt.
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Bear0Controller pigCtrl = other.GetComponent<Bear0Controller>();
            if (!pigCtrl)
            {
                Debug.LogError("wrong player enter Lift3 turnplate");
                return;
            }
            // While parented, the player moves with the platform.
            pigCtrl.transform.parent = gameObject.transform;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Bear0Controller pigCtrl = other.GetComponent<Bear0Controller>();
            if (!pigCtrl)
            {
                Debug.LogError("wrong player enter Lift3 turnplate");
                return;
            }
            pigCtrl.transform.parent = null;
        }


    }
}
