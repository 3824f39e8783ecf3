/*
 * A base component for pickup items whose motion comes from a Rigidbody given the inspector
 * velocity in Awake. Each Update first handles the level pause: it saves and zeroes the velocity
 * on entry and restores it on exit. It then optionally pulls the item toward the player once the
 * player is within absorbRadius. For Bounce items, it arms destruction after disapperTime of
 * unpaused play. Touching a Player collider runs the subclass Trigger once, spawns the optional
 * effects and destroys the item. canDestroyByBound decides whether hitting a Bound trigger or any
 * collision also removes it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 道具基类
/// </summary>
public abstract class BaseItem : MonoBehaviour {

	public Vector3 spawnPosition; 				// 物品出生位置
	public int itemId; 							// 道具ID
	public Vector3 velocity; 					// 初速度
	public ItemMovementType movementType; 		// 运动轨迹
	public float disapperTime; 					// 道具消失时间, 超过这个时间道具自动被销毁(边界内)
	public GameObject effPrefab; 				// 道具触发特效
	public GameObject destroyPrefab;			// 道具销毁特效

	public bool useAbsorb; 						// 使用吸收效果
	public float absorbRadius; 					// 吸收半径
	public float absorbSpeed; 					// 吸收速度

	Transform myTransform;						// 缓存组件
	Rigidbody myRigidbody;						// 缓存组件
	
	float timer; 								// times
	bool canDestroyByBound; 					// 能否通过边界销毁
	bool inAbsorb; 								// 是否开启吸收
	[HideInInspector]
	public Transform absorbTransform; 			// 吸收对象

	Vector3 storedVelocity;
	bool pauseFlag;								// 控制暂停(恢复)流程演示次数
	bool isTrue;

	// Use this for initialization
	void Awake () {		
		myTransform = transform;
		myRigidbody = transform.GetComponent<Rigidbody> ();
		// Set in Awake so the item already moves on its first physics step; the value is whatever
		// the inspector or prefab held.
		myRigidbody.velocity = velocity;

		if(movementType == ItemMovementType.VerticalGrow)
		{
			// VerticalGrow items are removable by bounds from the start, and the early return in
			// Update means they never run the Bounce timer.
			canDestroyByBound = true;
		}
	}

	// 注意 道具销毁产生特效并不是在初始化的地方产生的，碰撞才产生的
	void Start()
	{
		if(useAbsorb)
		{
			// Start runs after every Awake, so the player controller is looked up only once; a
			// later OpenAbsorb sets the flag but leaves absorbTransform as it was.
			absorbTransform = GameManager.CurPigController.transform;
		}
	}

	//游戏暂停处理
	protected void Update () {
		// pauseFlag makes the velocity get stored only on the first paused frame; storing it every
		// paused frame would overwrite it with the zero set just below.
		if(!pauseFlag && LevelControl._Instance != null && LevelControl._Instance.isPause)
		{
			storedVelocity = myRigidbody.velocity;
			myRigidbody.velocity = Vector3.zero;
			pauseFlag = true;
		}

		if(LevelControl._Instance != null && LevelControl._Instance.isPause)
			return;
		
		// The first unpaused frame after a pause gives back the velocity saved when the pause
		// began.
		if(pauseFlag)
		{
			myRigidbody.velocity = storedVelocity;
			pauseFlag = false;
		}

		if(useAbsorb && absorbTransform != null)
		{
			if(inAbsorb)
			{
				// Once absorbing, physics motion is cancelled and the position moves a fraction of
				// the remaining gap each frame, e.g. absorbSpeed 10 at 0.016 s per frame moves it
				// 16% closer; the return skips the bound and bounce checks.
				myRigidbody.velocity= Vector3.zero;

				 // 线性插值,运算变化函数,  最后一个参数是运算的速度
				myTransform.position = Vector3.Lerp(myTransform.position , absorbTransform.position, absorbSpeed * Time.deltaTime);
				return;
			}

			if(Vector3.Distance(myTransform.position , absorbTransform.position) <= absorbRadius)
			{
				// inAbsorb is never cleared, so the item keeps homing even if the player moves
				// back out of range.
				inAbsorb = true;
			}
		}
		
		if(canDestroyByBound)
		{
			return;
		}
		
		if(movementType == ItemMovementType.Bounce)
		{
			// 表示具有反弹作用的道具 在一定时间(次数)后自动销毁
			timer += Time.deltaTime;
			// The timer counts only unpaused frames; with disapperTime 3, the flag is set after 3
			// s, and the next Bound trigger or collision destroys the item.
			if(timer >= disapperTime)
			{
				canDestroyByBound = true;
			}
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		// isTrue stops a second Player contact in the same frame from running Trigger again,
		// because Destroy only takes effect at the end of the frame.
		if(col.tag == "Player" && !isTrue)
		{
			// 执行接触到道具的逻辑
			isTrue = true;
			Trigger(col);
			
			if(effPrefab != null)
			{
				// The trigger effect appears at the player's position, while the destroy effect
				// below appears where the item was.
				Instantiate(effPrefab, GameManager.CurPigController.transform.position, Quaternion.identity);
			}
			
			if(destroyPrefab != null)
			{
				Instantiate(destroyPrefab, myTransform.position , Quaternion.identity);
			}

			Destroy(gameObject);
		}
		
		if(col.tag == "Bound" && canDestroyByBound)
		{
			// 道具移出边界后销毁(具有反弹作用的道具)
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		// Once armed, any physical collision, not only one with a bound, removes the item.
		if(canDestroyByBound)
		{
			Destroy(gameObject);
		}
	}

	public void OpenAbsorb()
	{
		useAbsorb = true;
	}

	protected abstract void Trigger(Collider col);
}
