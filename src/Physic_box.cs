using UnityEngine;

/// <summary>
/// Pushes the box 14 units of force away from a hero that is inside the trigger and has a
/// raycast hit within 10 units in the push direction.
/// </summary>
public class Physic_box : MonoBehaviour
{
	private Rigidbody rigidbody;
	private BoxCollider boxCollider;
	private Transform transform;
	// Use this for initialization
	void Start () {
		rigidbody = gameObject.GetComponent<Rigidbody> ();
		boxCollider = gameObject.GetComponent<BoxCollider> ();
		transform = gameObject.transform;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnTriggerStay(Collider collider)
	{
		if (rigidbody != null && collider.gameObject.GetComponent<Bear0Controller>() != null)
		{
			// When the collider is exactly level on X, nothing is pushed.
			if (collider.transform.position.x < transform.position.x)
			{
				if (IsTransformFaceToThis(collider.transform,Vector3.right,10))
				{
					collider.gameObject.GetComponent<Bear0Controller>().IsPushing = true;
					rigidbody.AddForce(new Vector3(14,0,0));
				}
			}
			else if (collider.transform.position.x > transform.position.x)
			{
				if (IsTransformFaceToThis(collider.transform,Vector3.left,10))
				{
					
					rigidbody.AddForce(new Vector3(-14, 0, 0));
					collider.gameObject.GetComponent<Bear0Controller>().IsPushing = true;
				}
			}
			else
			{
				return;
			}
		}
	}

	private void OnTriggerExit(Collider collider)
	{
		
		// Clears IsPushing on a hero that leaves the trigger.
		Bear0Controller bear = collider.gameObject.GetComponent<Bear0Controller>();
		if (bear != null)
		{
			bear.IsPushing = false;
		}
	}

	/// <summary>
	/// The raycast starts at the collider's position, so it only tests for anything ahead within
	/// maxDistance, not for this box in particular.
	/// </summary>
	private bool IsTransformFaceToThis(Transform tr,Vector3 direction,float maxDistance)
	{
		RaycastHit hit;
		if (Physics.Raycast(tr.position, direction, out hit, maxDistance))
		{
			return true;
		}
		return false;
	}
}
