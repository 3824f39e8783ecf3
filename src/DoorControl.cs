/*
 * Drives a door as an OrganBase through the Animator bool isOpen: activation sets it true and
 * deactivation sets it false. Both record isActivation and replay the optional effect object, and
 * a door marked open in the inspector starts with isOpen set.
 */
using UnityEngine;

public class DoorControl : OrganBase {

    public enum State
    {
        open, close,
    }

    public Animator anim;
    public GameObject eff;
    public State state = State.close;

    public void Awake()
    {
        this.tag = "Map";
        // The close case changes nothing, leaving the Animator's own default, and Awake does not
        // set isActivation.
        switch (state) {
            case State.open:
                anim.SetBool("isOpen", true);
                break;
            case State.close:
                break;
            default:
            break;
        }
    }

    public override void setActivation() 
    {
        isActivation = true;
        anim.SetBool("isOpen", true);
        if (eff != null)
        {
            // Turning the effect off and on again restarts whatever it runs on enable, even when
            // it is already active.
            eff.SetActive(false);
            eff.SetActive(true);
        }
    }

    public override void setDeactivation() 
    {
        isActivation = false;
        anim.SetBool("isOpen", false);
        if (eff != null)
        {
            eff.SetActive(false);
            eff.SetActive(true);
        }
    }
}
