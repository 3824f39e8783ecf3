/*
 * A camera that, in Follow state, eases each LateUpdate toward a point 2.5 above and 10.5 behind
 * the current player; any other state leaves it still. The target is refreshed every Update from
 * GameManager, so a change of current player retargets the camera.
 */
using UnityEngine;

public class TestCamera : MonoBehaviour {

    public static TestCamera Instance;
    private CAMERA_STATE camState;
    public Transform target;
    public Vector3 tarPoint = new Vector3(0,-999,0);
    public float smoothing = 5f;
   
    public CAMERA_STATE CamState
    {
        get { return camState; }
        set { camState = value; }
    }
    	
    // Use this for initialization
	void Start () {
        // Instance is set only in Start, so it is null for code that reads it earlier.
        Instance = this;
        target = GameManager.CurPigController.transform;
	}

    void Update () {
        if (GameManager.CurPigController.transform != null)
        {
            target = GameManager.CurPigController.transform;
        }
	}

    void LateUpdate()
    {       
        switch (camState)
        {
            case CAMERA_STATE.Follow:
                this.followTarget();
                break;
            case CAMERA_STATE.Stay:
                this.stay();
                break;
           default:
           this.stay();
                break;
        }       
    }

    void stay()
    {
    }

    void followTarget()
    {
        tarPoint = new Vector3(target.transform.position.x, target.transform.position.y+2.5f, target.transform.position.z-10.5f);
        // The Lerp factor is smoothing times frame time: 5 × 0.02 = 0.1 closes a tenth of the
        // remaining gap each frame, so the camera lags and settles smoothly.
        transform.position = Vector3.Lerp(transform.position, tarPoint, smoothing * Time.deltaTime);        
    }
}
