using UnityEngine;

/// <summary>
/// A hero's projectile (shock wave, shell, knife): flies along dir, or toward target when it
/// has one, and hurts the first enemy it touches by damage.
/// </summary>
public class PlayerBullet : MonoBehaviour {

	public float speed = 12f;
	public float lifeTime = 1.5f;
	private Transform target;
	private int dir = 1;
	private int damage;

	public void init(Transform target, int dir, int damage)
	{
		this.target = target;
		this.dir = dir;
		this.damage = damage;
		Destroy(gameObject, lifeTime);
	}

	void Update()
	{
		if (target != null) {
			transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		} else {
			transform.position += Vector3.right * dir * speed * Time.deltaTime;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		MyEnemy enemy = other.gameObject.GetComponent<MyEnemy>();
		Enemy_13 enemy13 = other.gameObject.GetComponent<Enemy_13>();
		if (enemy13) {
			enemy13.GoUnderAttacK();
		} else if (!enemy) {
			return;
		} else {
			// The enemy measures the reach from the hero: a shot reaches as far as it flies.
			enemy.UnderAttack(damage, speed * lifeTime, new Vector2(0, 0), false);
		}
		Destroy(gameObject);
	}
}
