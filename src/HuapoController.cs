/*
 * Makes a trigger volume act as a slide. When the player enters, it turns the volume's z rotation
 * and speed into a velocity vector, sets the player's facing and writes that vector into the
 * player's moveDirection. It then reports enter, stay and exit to the player controller so the
 * controller can apply the slide.
 */
using UnityEngine;
public class HuapoController : MonoBehaviour {
    static int state = 0;
    Bear0Controller player;
    public float speed = 20;
    public bool isStop;
    public bool isMoveLeft;
    Transform slope;
    Vector2 slideVelocity;
    // Use this for initialization
    public void Start() {
        state = 0;
        player = GameManager.CurPigController;
        slope = transform;
    }

    public void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            player = other.gameObject.GetComponent<Bear0Controller>();
            setSlideVelocity(this.player);
            player.OnEnterHuapo(this);
        }
    }
    public void OnTriggerStay(Collider other) {
        if (other.CompareTag("Player")) {
            player = other.gameObject.GetComponent<Bear0Controller>();
            player.OnStayHuapo(this);
        }
    }
    public void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
            player = other.gameObject.GetComponent<Bear0Controller>();
            player.OnExitHuapo(this);
        }
    }

    /// <summary>
    /// Worked example with speed 20: z = 330 gives eu = -30, so x = 20·cos30 ≈ 17.32 and y =
    /// 20·sin30 = 10. The 270–360 branch then negates y, giving (17.32, -10). isMoveLeft flips both
    /// signs and the facing.
    /// </summary>
    void setSlideVelocity(Bear0Controller mybear) {
        float eu = 0;
        // Angles of 180 or more are mapped into (-180, 0) so that only the size of the tilt feeds
        // the cos and sin below; the quadrant checks then restore the signs.
        if (slope.rotation.eulerAngles.z < 180)
            eu = slope.rotation.eulerAngles.z;
        else
            eu = slope.rotation.eulerAngles.z - 360;


        slideVelocity.x = Mathf.Abs(speed * Mathf.Cos(Mathf.Abs(eu) * Mathf.PI / 180));
        slideVelocity.y = Mathf.Abs(speed * Mathf.Sin(Mathf.Abs(eu) * Mathf.PI/ 180));
        //logic of direction
        if (slope.rotation.eulerAngles.z >= 0 &&slope.rotation.eulerAngles.z <= 90){
        }
        else if (slope.rotation.eulerAngles.z > 90 && slope.rotation.eulerAngles.z <= 180){
            slideVelocity.x = -slideVelocity.x;
        }
        else if (slope.rotation.eulerAngles.z >= 270 && slope.rotation.eulerAngles.z < 360){
            slideVelocity.y = -slideVelocity.y;
        }
        else if (slope.rotation.eulerAngles.z >= 180 && slope.rotation.eulerAngles.z < 270){
            slideVelocity.x = -slideVelocity.x;
            slideVelocity.y = -slideVelocity.y;
        }

        if (isMoveLeft){
            slideVelocity.x = slideVelocity.x * -1;
            slideVelocity.y = slideVelocity.y * -1;
            player.setDir(-1);
        }else{
            player.setDir(1);
        }

        mybear.moveDirection = slideVelocity;
    }
}
