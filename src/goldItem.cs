/*
 * Spins the object about its local z axis at 100 degrees per second.
 */
using UnityEngine;

public class goldItem : MonoBehaviour {

	void Update () {
        transform.Rotate(0, 0, Time.deltaTime * 100);
	}
}
