/*
 * Flies a projectile in a straight line toward a target point and removes it when its lifetime
 * runs out, or when it touches a trigger tagged Map, where it leaves a pooled explosion effect.
 * Touching the Player only deals damage, and the projectile keeps flying. While the level is
 * paused, both movement and the countdown stop.
 */
using UnityEngine;

public class Bullet_ShiXiangGui : MonoBehaviour {

	Transform bullet;
	int att;
    float offx, offy;
	float speed = 10;
	float desTime = 5;
    Vector3 v3_move;

	public void init(Vector3 tagV3, int att, float speed,float removeTime = 8){
		this.att = att;
        this.desTime = removeTime;
        this.speed = speed;
        var angle = MyFUNC.getAngle(transform.position.x, transform.position.y, tagV3.x,tagV3.y);
        // The velocity is computed only here, so later movement keeps this heading even if the
        // target moves.
        v3_move.Set(MyFUNC.getX_(angle, speed), MyFUNC.getY_(angle, speed), 0);
	}

	void Update () {
		if (LevelControl._Instance.isPause)
			return;
		// Multiplying by Time.deltaTime makes v3_move a per-second velocity that does not depend
		// on frame rate.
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
        Eff_poolManager.instance.addEff(transform.position, EffType.eff_PaoDanBaoZha,1.5f);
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
