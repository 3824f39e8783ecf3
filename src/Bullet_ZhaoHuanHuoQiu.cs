/*
 * Flies a projectile in a straight line toward a target point and damages the Player on contact
 * without stopping. On a trigger tagged Map it spawns a copy of the assigned obj_zhaohuan prefab
 * at its own position and removes itself. Otherwise it expires after removeTime seconds of
 * unpaused time.
 */
using UnityEngine;

public class Bullet_ZhaoHuanHuoQiu : MonoBehaviour {

	Transform bullet;
	int att;

	public GameObject obj_zhaohuan;
    Vector3 v3_move;

    float speed = 10;
    float desTime = 5;

	public void init(Vector3 tagV3, int att, float speed,float removeTime = 5){
		this.att = att;
        this.desTime = removeTime;
        this.speed = speed;
        var angle = MyFUNC.getAngle(transform.position.x, transform.position.y, tagV3.x, tagV3.y);
        // The velocity is computed once from the current position, tagV3 and speed, so the flight
        // path never bends afterwards.
        v3_move.Set(MyFUNC.getX_(angle, speed), MyFUNC.getY_(angle, speed), 0);
	}

	void Update () {
		if (LevelControl._Instance.isPause)
			return;
		transform.position += v3_move * Time.deltaTime;
		
		desTime -= Time.deltaTime;
		if (desTime <= 0) {
			OnDestroy ();
		}
	}

	public void OnTriggerEnter(Collider other) {
		if (other.tag == "Map") {
			showDestoryEffect ();
		} else if (other.tag == "Player") {
			attPlayer (other.GetComponent<Bear0Controller> ());
		}
	}

	/// <summary>
	/// 显示销毁的特效
	/// </summary>
	private void showDestoryEffect(){
		var eff = GameObject.Instantiate (obj_zhaohuan);
		eff.transform.position = this.transform.position;
		// The copy is activated explicitly, so the prefab works even if it is stored inactive.
		eff.gameObject.SetActive (true);
		OnDestroy ();
	}

	void attPlayer(Bear0Controller m_p){
		if (m_p != null){
			m_p.UnderAttack(att);
		}
	}

	public void OnDestroy() {
		Destroy (gameObject);
	}
}
