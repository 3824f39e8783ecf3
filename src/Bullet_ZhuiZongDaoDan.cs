/*
 * Steers a homing projectile toward a fixed point. init sets damage, speed and lifetime, and
 * setTagPos must follow to give the target, the launch heading and a pooled aim marker. Each
 * unpaused frame after a 0.5 s straight launch, MyFUNC.getStartAngelToEndAngleType chooses whether
 * to turn 5 degrees or lock onto the target angle. removeStep moves from 0 to 1 to 2 so that the
 * explosion, the marker removal and the destroy run once, whether set off by arriving, expiring or
 * hitting the Player.
 */
using UnityEngine;

public class Bullet_ZhuiZongDaoDan : MonoBehaviour {

	public Transform bullet;
	int att;
	Vector3 v3_speed = Vector3.zero, v3_tag = Vector3.zero;
	int dir = -1;
	float angle = 90;
	float speed = 10;
	float desTime = 5;
	float waitChangeAngle;

    GameObject obj_miaozhun;

	int removeStep;
    float rotation;

	public void init(int dirs, int att, float speed,float removeTime = 5){
		this.dir = dirs;
		this.att = att;
        this.desTime = removeTime;
        this.speed = speed;
		// The launch heading is kept for half a second before steering begins; removeStep 0 means
		// no removal has been requested.
		this.waitChangeAngle = 0.5f;
        this.removeStep = 0;
	}

	public void setTagPos(Vector3 v3_tag, float startAngle){
		this.v3_tag = v3_tag;
		this.angle = startAngle;
		v3_speed.Set (MyFUNC.getX_ (angle, speed), MyFUNC.getY_ (angle, speed), 0);
		
        // The marker lives for desTime, so init must run first for the marker to match this
        // projectile's lifetime.
        obj_miaozhun = Eff_poolManager.instance.addEff (v3_tag,EffType.eff_ZhuiZongMiaoZhun,desTime);
	}

	// Update is called once per frame
	void Update () {
		if (LevelControl._Instance.isPause)
			return;
		if (waitChangeAngle > 0) {
			waitChangeAngle -= FrameworkInit.dTime;
		} else {
			var tagAngle = MyFUNC.getAngle (transform.position.x, transform.position.y, v3_tag.x, v3_tag.y);
			// A result of -1 or 1 turns 5 degrees that way; any other value snaps angle onto
			// tagAngle. The rate is per frame, not per second.
			var turn = MyFUNC.getStartAngelToEndAngleType (angle, tagAngle,15);
			if (turn == -1) {
				angle -= 5;
			} else if (turn == 1) {
				angle += 5;
			} else {
				angle = tagAngle;
			}
			v3_speed.Set (MyFUNC.getX_ (angle, speed), MyFUNC.getY_ (angle, speed), 0);
		}
		transform.position += v3_speed * Time.deltaTime;

		// Within 0.2 units the frame ends here after requesting removal, so rotation, the lifetime
		// countdown and the explosion step are skipped for that frame.
		if (Vector3.Distance (v3_tag, transform.position) < 0.2f) {
            if (removeStep == 0) {
                removeStep = 1;
            }
			return;
		}
		if (bullet != null) {
			bullet.rotation = Quaternion.Euler (0, 0, angle);
		}
		desTime -= Time.deltaTime;
		if (desTime <= 0) {
            if (removeStep == 0) {
                removeStep = 1;
            }
		}

        // Moving to step 2 before showDestoryEffect means later frames or triggers that request
        // removal cannot run the effect twice.
        if (removeStep == 1)
        {
            removeStep = 2;
            showDestoryEffect();
        }
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Every Player entry deals damage, but removal is only requested once and is carried
            // out by Update.
            if (removeStep == 0)
            {
                removeStep = 1;
            }
            attPlayer(other.GetComponent<Bear0Controller>());
        }
    }

    /// <summary>
    /// 显示销毁的特效
    /// </summary>
    private void showDestoryEffect()
    {
		Eff_poolManager.instance.addEff (transform.position, EffType.eff_PaoDanBaoZha,1.5f);
		// The marker is hidden and returned to the pool so it does not remain on screen after the
		// projectile is gone.
		if (obj_miaozhun != null) {
			obj_miaozhun.SetActive (false);
			Eff_poolManager.instance.remove(obj_miaozhun.transform);
		}
        OnDestroy();
    }

    void attPlayer(Bear0Controller m_p)
    {
        if (m_p != null)
        {
            m_p.UnderAttack(att);
        }
    }

    public void OnDestroy()
    {
        Destroy(this.gameObject);
    }
}
