/*
 * Turns this object around Z by addRotation degrees per second, adding to the stored angle each
 * frame.
 */
using UnityEngine;

public class Lift3Control : MonoBehaviour
{
    private float rotations;
    public float addRotation = 10f;

    private void Update()
    {
        rotations += addRotation * Time.deltaTime;
        transform.rotation = Quaternion.Euler(0f, 0f, rotations);
    }
}
