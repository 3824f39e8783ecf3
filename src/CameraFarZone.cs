/*
 * While a "Player"-tagged collider is inside this trigger, the camera's follow depth is shifted by
 * dis; leaving resets it to 0.
 */
using UnityEngine;

public class CameraFarZone : MonoBehaviour
{
    public float dis = -10f;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            BearCameraController.Instance.cameraZ = dis;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            BearCameraController.Instance.cameraZ = 0;
        }
    }
}
