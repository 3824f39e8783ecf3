/*
 * Hurts a player on trigger contact, but only when the touching Bear0Controller is the one
 * GameManager holds as current, dealing the damage stored in att.
 */
using UnityEngine;

public class Boss1Ci : MonoBehaviour {

    [HideInInspector]
    public int att;


    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Bear0Controller controller = other.GetComponent<Bear0Controller>();
            if (controller != null
                && controller.Equals(GameManager.CurPigController))
            {
                controller.UnderAttack(att);
            }
        }
    }
}
