/*
 * Base class for traps: subclasses override the empty activation, play, pause, attack and act
 * hooks. Drop is shared and turns the trap into a falling rigidbody. InitBase clears the drop
 * flag. After that Drop works once: it disables every BoxCollider on the object, pushes the body
 * toward the current player's facing side, and freezes it ten seconds later.
 */
using UnityEngine;

public class OrganBase : MonoBehaviour
{
    public enum OrganType
    {
        Dici,
        Axe,
        Fir,
        xianrenzhang,
        guanzi
    }

    [HideInInspector] public bool isActivation;
    public OrganType m_curType;
    public Transform ShoutDownTran;
    public Vector3 OrganDropForce;
    private Rigidbody dropBody;
    private bool isDropDown;
    private BoxCollider[] organBaseBoxColliders;

    public virtual void InitBase()
    {
        isDropDown = false;

    }

    /// <summary>
    /// Returns true only for a PlayerAttack-tagged collider while the current player controller is
    /// a PigDaidaiController.
    /// </summary>
    public bool IsDaiDaiBullet(Collider other)
    {
        if (other.tag == "PlayerAttack")
        {
            if (GameManager.CurPigController is PigDaidaiController)
            {
                return true;
            }
        }
        return false;
    }

    public virtual void setActivation()
    {
    }

    public virtual void setDeactivation()
    {
    }

    public virtual void activation()
    {
    }

    public virtual void deactivation()
    {
    }

    public virtual void setPlay()
    {
    }

    public virtual void setPause()
    {
    }
    public virtual void UnderAttack(int att, float dis, Vector2 attPower, bool isDir) 
	{
	}
	public virtual void act()
	{
	}
    public virtual void Drop()
    {
        // Once the flag is set, any later call returns at once, so colliders, force and the freeze
        // timer are applied only once.
        if (isDropDown)
        {
            return;
        }
		organBaseBoxColliders = GetComponents<BoxCollider> ();
		for (int i = 0, n = organBaseBoxColliders.Length; i < n; i++) {
			organBaseBoxColliders [i].enabled = false;
		}
        isDropDown = true;
        // The x force is scaled in place by the player's direction. For example, (5, 3, 0) with
        // getDir -1 becomes (-5, 3, 0).
        OrganDropForce.Set(OrganDropForce.x * GameManager.CurPigController.getDir(), OrganDropForce.y, OrganDropForce.z);
        dropBody = GetComponent<Rigidbody>();
        dropBody.AddForce(OrganDropForce, ForceMode.Force);
        dropBody.useGravity = true;
        dropBody.isKinematic = false;
        dropBody.constraints = RigidbodyConstraints.None;
        // After 10 seconds the body's position and rotation are both locked, so the fallen trap
        // stops where it lies.
        Invoke("FreezeRigibody", 10f);
        if (!ShoutDownTran)
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  " + name + " oranBase.shoutDown is null!");
        }

    }

    void FreezeRigibody()
    {
        dropBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
    }


}
