/*
 * A pooled coin that jumps out with a random sideways speed, falls under gravity and settles on
 * the Map layer. It uses four short raycasts: side hits set the direction, a ceiling hit cancels
 * upward speed, and a floor hit applies friction until the coin stops. After it stops, it only
 * spins, or is held unrotated. When the player touches it, OnTriggerEnter starts a FlyItem on the
 * HUD and moves AI_step from 0 to 1. The next Update then plays a sound, adds score and returns
 * the coin to the pool. init must be called to reuse it, because it resets AI_step and motion.
 */
using UnityEngine;

public class GoldAI2 : MonoBehaviour {



	public FlyItem.CoinType type;
	Vector3 velocity = Vector3.zero;
	private float maxSpeed = 20.0f;
	//方向
	private int dir;
	//x 轴速度
	private float moveXSpeed;
	//x轴速度范围
	public float moveXSpeedMin = 1;
	public float moveXSpeedMax = 4;

	private float moveYSpeed = 6;
	public int score=50;

	//减速度
	public float mocali = 10;
	//重力
	public float gravity = 20.0f;
	//旋转速度
	public float rotateSpeed = 100;
	private int groundLaskLayer;
	private bool isActivation =true;

	protected Bear0Controller m_playerController;
	private int AI_step=0;
	private Ray ray;
	public  FlyItem fly_coin;

	public bool isRotation=true;
	//显示射线
	public void OnDrawGizmos()
	{
		
		SampleHeight(this.transform.position,Vector3.up);
		SampleHeight(this.transform.position,Vector3.down);
		SampleHeight(this.transform.position,Vector3.left);
		SampleHeight(this.transform.position,Vector3.right);
	}

	public void init(int score)
	{
		this.score = score;
		AI_step = 0;
		reset();
	}
	
	// Use this for initialization
	public void reset () {


		dir = Random.Range(0, 100) < 50? -1:1;
		moveXSpeed = Random.Range(moveXSpeedMin, moveXSpeedMax);
		velocity.x= moveXSpeed;
		velocity.y = moveYSpeed; 
		
		// Until reset runs the mask is 0, so Physics.Raycast matches nothing and every
		// SampleHeight returns -1.
		groundLaskLayer = LayerMask.GetMask("Map");


		isActivation = true;
		dir = Random.Range(0, 100) < 50? -1:1;
		moveXSpeed =  Random.Range(moveXSpeedMin, moveXSpeedMax);
		velocity.x= moveXSpeed;
		velocity.y = moveYSpeed; 
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		if (!isActivation)
		{
			// After settling, the coin only rotates about Y at rotateSpeed, or is snapped to
			// identity rotation when isRotation is off.
			if(isRotation)
			{
				transform.Rotate (0,Time.deltaTime*rotateSpeed,0);
			}
			else
			{
				transform.rotation = Quaternion.Euler(0,0,0);
			}
			return;
		}
		// While still moving, the coin spins three times faster than after settling.
		transform.Rotate (0,Time.deltaTime*rotateSpeed*3,0);
		velocity.y  -= gravity* Time.deltaTime;

		//检测地图
	   if (SampleHeight(this.gameObject.transform.position,Vector3.left)==2)
		{
			dir = 1;
		}
	
		else if (SampleHeight(this.gameObject.transform.position,Vector3.right)==3)
		{
			dir = -1;
		}
		// A ceiling within 0.8 above removes any upward speed, so gravity pulls the coin down from
		// there.
		if (SampleHeight(this.gameObject.transform.position,Vector3.up)==0)
		{
			velocity.y = 0;
		}
		bool down = false;
		if (velocity.y<=0)
		{
			int detailCount = 10;
			while(detailCount-->0)
		{
			// The probe point is moved down by a tenth of this step's fall, e.g. velocity.y -5 at
			// dt 0.02 gives 0.01, and ground counts if it is within 0.4 below that point.
			if (SampleHeight(this.gameObject.transform.position+Vector3.up*velocity.y/10*Time.deltaTime, Vector3.down)==1)
			{
			down = true;
			break;
			}
		}
		}
		
		if (down)
		{
		
			
			// On the ground, friction takes mocali*dt off the sideways speed each step, e.g. 3 at
			// mocali 10 and dt 0.02 loses 0.2 per step; the coin settles on the first step where
			// the speed is not above zero.
			if (velocity.x>0)
			{
				velocity.x = velocity.x - (mocali*Time.deltaTime);
			}
			else
			{
				isActivation = false;
				velocity.x = 0;
			}
			
		// Resting on ground, the vertical speed is reset to a single step of gravity, so downward
		// speed does not build up while grounded.
		velocity.y = -gravity*Time.deltaTime;
		}
		
		// Vertical speed is clamped to plus or minus maxSpeed (20) in both directions.
		if (Mathf.Abs(velocity.y) >= maxSpeed){
			if  (velocity.y > 0){
				velocity.y = maxSpeed;
			}else{
				velocity.y = -maxSpeed;
			}
		}
		
		this.move(velocity*Time.deltaTime);
	}
	//移动方法
	private void move(Vector3 vector)
	{
		if (dir == -1)
		{
			vector.x = -vector.x;
		}
		else if(dir == 1)
		{
			vector.x = Mathf.Abs(vector.x);
		}
		transform.position += vector;
	}
	//检测方法
	public int SampleHeight(Vector3 point, Vector3 dir)
	{
		
		// The ray starts 0.3 units from the point in the cast direction and is 3 long; it returns
		// 0 for up, 2 for left and 3 for right within 0.8, 1 for down within 0.4, and -1
		// otherwise.
		Vector3 center = point;
		
		if (dir == Vector3.down)
		{
			center.y -= 0.3f;
		}
		else if (dir == Vector3.left)
		{
			
			center.x -= 0.3f;
			
		}
		else if (dir == Vector3.right)
		{
		 
			center.x += 0.3f;
		}
		else if (dir == Vector3.up)
		{
			
			center.y += 0.3f;
		}
		
		this.ray.origin = center;
		this.ray.direction = dir;
		RaycastHit rayHit;
		if (Physics.Raycast(this.ray,out rayHit,3,groundLaskLayer))
		{ 
			
			if (dir == Vector3.up)
			{
				if (rayHit.distance<=0.8f)
				{
					return 0;
				}
			}
			else if (dir == Vector3.down)
			{
				if (rayHit.distance<=0.4f)
				{
					return 1;
				}
			}
			else if (dir == Vector3.left)
			{
				if (rayHit.distance<=0.8f)
				{
					return 2;
				}
			}
			
			else if (dir == Vector3.right)
			{
				if (rayHit.distance<=0.8f)
				{
					return 3;
				}
			}
			
			
			// Reached only for a hit beyond the threshold, so close hits draw no debug line.
			Debug.DrawLine(center,rayHit.point);
			
			
			
		}
		return -1;
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			m_playerController = GameManager.CurPigController;

			GameObject go_fly = GameObject.Instantiate (fly_coin.gameObject);
			
			Vector2 localCanvasPos;

			// The coin's world position is projected through the game camera, then mapped into the
			// HUD canvas rect; only when that succeeds is the fly icon parented, started and the
			// coin marked collected.
			if(RectTransformUtility.ScreenPointToLocalPointInRectangle(GameHUDControl.Instance.GetComponent<Canvas> ().transform as RectTransform,BearCameraController.Instance.gameCam.WorldToScreenPoint (this.transform.position),GameHUDControl.Instance.GetComponent<Canvas> ().worldCamera, out localCanvasPos)) 
			{
				go_fly.transform.SetParent(GameHUDControl.Instance.transform);
				go_fly.GetComponent<FlyItem> ().setData (GameHUDControl.Instance.coinFlyPoint.position, localCanvasPos, type);

				// Moving only from 0 means Update collects at most once until init sets AI_step
				// back to 0.
				if(AI_step==0)
				AI_step = 1;
			}
		}
	}

	//吃到金币 进行数据存储 和 动画
	public void Update()
	{
		// Collection is done here, one frame after the trigger; step 2 stops a repeat while the
		// coin is still active.
		if(AI_step==1)
		{
			AI_step=2;
			Music.Instance().playSound("get_gold");
			GameRunSetting.setNum_Score(score);
			Obj_poolManager.instance.remove(this.transform);
		}

	}
}
