/*
 * A two-leaf hinged door used as an OrganBase: each state either turns on both hinge motors and
 * both leaf BoxColliders, or turns all four off. initOpen inverts the mapping. Awake sets the idle
 * state, setActivation switches to the opposite, and setDeactivation returns to the idle state.
 */
using UnityEngine;

public class Door2Control : OrganBase {

    public bool initOpen;
    public HingeJoint leftItem;
    public HingeJoint rightItem;

    public void Awake ()
    {
        // Example: with initOpen false, Awake turns motors and colliders on, setActivation turns
        // them off, and setDeactivation turns them back on. With initOpen true, every step is
        // reversed.
        if (initOpen)
        {
            leftItem.useMotor = false;
            rightItem.useMotor = false;
            // Each leaf's BoxCollider is fetched from the same object as its HingeJoint, so both
            // components must sit on that object.
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = false;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
             leftItem.useMotor = true;
             rightItem.useMotor = true;
             leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
             rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
    public override void setActivation (){
        if (initOpen)
        {
            leftItem.useMotor = true;
            rightItem.useMotor = true;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            leftItem.useMotor = false;
            rightItem.useMotor = false;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = false;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = false;
        }

	}

    /// <summary>
    /// Repeats Awake's branch exactly, so deactivating restores the starting door.
    /// </summary>
    public override void setDeactivation()
    {
        if (initOpen)
        {
            leftItem.useMotor = false;
            rightItem.useMotor = false;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = false;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            leftItem.useMotor = true;
            rightItem.useMotor = true;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
        }

    }
}
