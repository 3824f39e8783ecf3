/*
 * Holds tuning numbers for three bosses: hit points, body contact damage, attack damage and wait
 * between attacks, each as a two-element array. Awake publishes the component through the static
 * instance.
 */
using UnityEngine;

public class BossDataAll : MonoBehaviour {
	public static BossDataAll instance;
	//Boss0血量攻击力等数据
	public int[] boss0_hp = new int[]{1000,1000};
	public int[] boss0_bodyHit = new int[]{10,10};
	public int[] boss0_attackHit = new int[]{10,10};
	public float[] boss0_attackWait = new float[]{3,3};
	//Boss1血量攻击力等数据
	public int[] boss1_hp = new int[]{1000,1000};
	public int[] boss1_bodyHit = new int[]{10,10};
	public int[] boss1_attackHit = new int[]{10,10};
	public float[] boss1_attackWait = new float[]{3,3};
	//Boss2血量攻击力等数据
	public int[] boss2_hp = new int[]{1000,1000};
	public int[] boss2_bodyHit = new int[]{10,10};
	public int[] boss2_attackHit = new int[]{10,10};
	public float[] boss2_attackWait = new float[]{3,3};

	// Use this for initialization
	public void Awake () {
		instance = this;
	}

}
