/*
 * Removes its GameObject destroyTime seconds after Start, optionally turning it to face the
 * current player first.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

	public float destroyTime;
	public bool isLook; 

	// Use this for initialization
	void Start () {
		if (isLook) {
			this.transform.LookAt(GameManager.CurPigController.transform);
		}

		Destroy (gameObject, destroyTime);
	}
	 
}
