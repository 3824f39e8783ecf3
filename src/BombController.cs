/*
 * A trap that arms when a Player-tagged collider enters its trigger and then plays "m4_boom1".
 * Update waits until that animation stops, then boom hurts the player if they are within attRadius
 * of centerPosition, spawns a short-lived effect and destroys the trap. The state field is 0 while
 * waiting, 1 while the fuse animation plays and 2 after the explosion.
 */
using UnityEngine;

public class BombController : MonoBehaviour {

	public Animation animation;
	public Transform centerPosition;
	public GameObject effectBoom;
	public float attRadius=2;
	public int att=20;

	/// <summary>
	/// 0 idle, 1 fuse playing, 2 exploded; only state 1 is acted on in Update.
	/// </summary>
	private int state=0;
	private Bear0Controller player;
	private bool isPause;

	public void OnDrawGizmos() {
		if (centerPosition == null) {
			return;
		}

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (centerPosition.position, attRadius);

	}
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		switch (state) {
		case 1:
			if(!animation.isPlaying){
				// Set to 2 before boom so the explosion cannot run a second time.
				state=2;
				boom();
			}
			break;
		}
	}

	public void OnTriggerEnter(Collider other){
		if (isPause) {
			return;
		}
		if (other.CompareTag("Player")) {
			player = other.GetComponent<Bear0Controller>();
			// A tagged object without Bear0Controller still arms the trap; boom then skips the
			// damage because player is null.
			if(!player){
				Debug.LogError("game object with player-tag is not a player object");
			}
			PlayerEnter();
		}
	}
	internal void PlayerEnter(){
		state = 1;
		animation.CrossFade ("m4_boom1",0.1f);
	}

	void boom(){
		// Distance is measured when the explosion happens, not when the trap was triggered, so a
		// player who has moved away takes no damage.
		if (player != null&&Vector3.Distance (player.transform.position, centerPosition.position) <= attRadius) {
			attPlayer();
		}

		GameObject tempBoomEffect = Instantiate (effectBoom);

		tempBoomEffect.transform.position = transform.position + Vector3.up * 0.5f;

		Destroy (tempBoomEffect, 1.5f);

		Destroy (gameObject);
	}

	void attPlayer(){
		player.UnderAttack(att);
		// Also increments a trap-hit counter, even if the player's guards blocked the damage.
		GameRunSetting.setNum_XianJingHit();
	}

	public void setPause(){
		isPause = true;
	}

	public void setPlay(){
		isPause = false;
	}
}
