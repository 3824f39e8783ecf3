using UnityEngine;

/// <summary>
/// drop organ animation control, the class's life span is the drop animation
/// </summary>
public class LookOrganControl : MonoBehaviour
{
	public float waitPlayerTimeMax = 1f;
	public float waitOrganTimeMax = 1f;
	public float moveToOrganTimeMax = 1f;
	public float moveBackPlayerTimeMax = 1f;

	void Awake(){
		transform.GetChild (0).gameObject.SetActive (false);
	}
}
