/*
 * Drives a tutorial character: its facing, its constant-velocity motion applied in Update, a timed
 * self-destroy and named animation clips. setKaLun runs a fixed sequence. It shows the effect
 * object, plays the attack clip until the animation stops, hides the effect, then flies upward at
 * 3 units per second for 0.5 s, about 1.5 units, and stops. Callers such as GameManager then set
 * direction, speed and a removal delay.
 */
using UnityEngine;
using System.Collections;

public class StudyObj : MonoBehaviour {
	public enum StateName { 
		kalunguai_Idle,
		kalunguai_Fly,
		kalunguai_Attack2
	}
	/// <summary>
	/// Update uses speed only as a nonzero check, and v3_speed holds the actual velocity.
	/// </summary>
	private float speed;
	private Vector3 v3_speed;
	public Animation m_animation;
	public GameObject eff;
	private int dir = -1;
	public StudyObj.StateName state;

	void Start () {
	}

	public void setDir(int dir){
		this.dir = dir;
		// Values other than 1 and -1 are stored but leave the rotation unchanged.
		if(dir == -1){
			transform.rotation = Quaternion.Euler (new Vector3(0,180,0));
		}else if (dir == 1) {
			transform.rotation = Quaternion.Euler (new Vector3(0,0,0));
		}
	}
		
	public void move(float speed){
		this.speed = speed;
		v3_speed.Set(speed,0,0);
	}
		
	public void remove(float waitTime){
		StartCoroutine (do_remove(waitTime));
	}

	private IEnumerator do_remove(float waitTime){
		yield return new WaitForSeconds (waitTime);
		Destroy (this.gameObject);
	}

	public void setPlayerAnimation(StudyObj.StateName state){
		// The clip name is the enum value's name. A missing clip is logged and skipped.
		if (m_animation [state.ToString ()]== null) {
			Debug.Log (state+"animation not exist");
			return;
		}
		m_animation.CrossFade(state.ToString(), 0.1f);
	}

	public void setKaLun(){
		StartCoroutine (do_kaLunAction ());
	}

	private IEnumerator do_kaLunAction(){
		eff.SetActive (true);
		setState (StateName.kalunguai_Attack2);
		// Waits frame by frame until no clip is playing.
		while (m_animation.isPlaying) {
			yield return null;
		}
		eff.SetActive (false);
		setState (StateName.kalunguai_Fly);
		speed = 3;
		v3_speed.Set (0, speed, 0);
		yield return new WaitForSeconds (0.5f);
		speed = 0;
		v3_speed.Set (0, speed, 0);
		yield return null;

	}

	public void setState(StudyObj.StateName name){
		state = name ;
		setPlayerAnimation (name);
	}

	void Update ()
	{
		// Moves by v3_speed per second, scaled by the frame time.
		if (speed != 0) {
			transform.position += v3_speed * Time.deltaTime;
		}
	}
}
