/*
 * Shows a floating climbing hint above the player while they are inside this trigger. On every
 * frame inside, one of three tips is shown. The hero named "bobi_" gets tips2 while its state
 * machine is in CLIMB and tips1 otherwise, and any other hero gets tips3. The group follows the
 * player, and the tips are reset to identity rotation so they stay upright. Leaving the trigger
 * hides all three.
 */
using UnityEngine;

public class ClimbTips : MonoBehaviour
{

    public GameObject grounp;

    public GameObject tips1;
    public GameObject tips2;
    public GameObject tips3;

    bool isIn;
    public float yy = 2;
    // Use this for initialization
    void Start()
    {
        tips1.SetActive(false);
        tips2.SetActive(false);
        tips3.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (isIn)
        {
            // GameManager.CurPigController is read again on each frame, so switching heroes inside
            // the zone changes the tip.
            Bear0Controller playerController = GameManager.CurPigController;

            if (playerController.heroName == "bobi_")
            {
                if (playerController.FSM.CurrentStateName == U_STATE.CLIMB)
                {
                    tips1.SetActive(false);
                    tips2.SetActive(true);
                    tips3.SetActive(false);
                }
                else {
                    tips1.SetActive(true);
                    tips2.SetActive(false);
                    tips3.SetActive(false);
                }
            }
            else {
                tips1.SetActive(false);
                tips2.SetActive(false);
                tips3.SetActive(true);
            }

            // yy is the height above the player's pivot in world units, default 2.
            grounp.transform.position = playerController.transform.position + Vector3.up * yy;

            tips1.transform.rotation = Quaternion.Euler(Vector3.zero);
            tips2.transform.rotation = Quaternion.Euler(Vector3.zero);
            tips3.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isIn = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isIn = false;
            tips1.SetActive(false);
            tips2.SetActive(false);
            tips3.SetActive(false);
        }
    }
}
