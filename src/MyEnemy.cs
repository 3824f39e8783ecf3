/*
 * Base enemy logic: it tracks the hero currently in play and moves through a CharacterController.
 * The player reference comes from GameManager.CurPigController in Start and is replaced by
 * setPlayerController when heroes switch. Horizontal motion is the sum of the enemy's own velocity
 * and a knockback velocity2 set by setAttDir, and gravity drives velocity.y. Landing clears the
 * knockback. Kill helpers feed task, achievement and run counters. MyEnemyData exposes per-type
 * data objects through a static instance.
 */
using UnityEngine;
using LitJson;

// 控制怪物逻辑
public class MyEnemy : MyActor
{	
	/// <summary>
	/// Set in Start and later overwritten by GameManager.setEnemySwitchHero.
	/// </summary>
	protected Bear0Controller m_playerController;

	[HideInInspector]
	public bool isFightBoss = false;
	[HideInInspector]
	public bool isScript = false;
	public float     m_timer;
	public Vector3   m_attackBackWithBox;
	public float 	 m_attackBackWithExitTime;
	/// <summary>
	/// Never assigned in this class, so it must be set before move or dieMove run.
	/// </summary>
	protected CharacterController controller;
	public int score;
	public int score_JiLv;
	[HideInInspector]
    public int att = 1;
	[HideInInspector]
	public int bodyAtt = 1;
	[HideInInspector]
    public Vector2 velocity = Vector2.zero;
	[HideInInspector]
	public Vector2 velocity2 = Vector2.zero;
	[HideInInspector]
	public bool isDieFly = false;
	public Vector3 dieSpeed = new Vector3(5.0f, 20.0f,-10f);
	[HideInInspector]
	public bool isUseGravity = true;
    public float gravity = 65.0f;
    public float enmeyUnAttSpeed = 2.0f;
	protected Vector3 tempMove = Vector3.zero;

    void Start()
    {
        m_playerController = GameManager.CurPigController;
        if (!m_playerController)
        {
            Debug.LogError("bear0 can not be found!");
        }
    }

	/// <summary>
	/// Direction 1 copies attPower, -1 mirrors its x, and any other value leaves both velocities
	/// unchanged. For example, (4, 6) with direction -1 gives velocity.y 6 and velocity2 (-4, 6).
	/// Only velocity2.x affects movement.
	/// </summary>
	public void setAttDir(int playerDir,Vector2 attPower){
		if(playerDir == 1){
			velocity.y = attPower.y;
			velocity2 = attPower;
		}else if(playerDir == -1){
			velocity.y = attPower.y;
			velocity2 = attPower;
			velocity2.x = -velocity2.x;
		}

	}
    public void move()
    {
        if (isUseGravity)
        {
            velocity.y -= gravity * Time.deltaTime;
        }

		// While buffTime is positive, the enemy's own x velocity is zeroed, but the knockback
		// velocity2.x still moves it.
		if (buffTime > 0 ) {
			buffTime-=Time.deltaTime;
			velocity.x=0;
		}
		tempMove.Set(velocity.x+velocity2.x, velocity.y,0);

		// An enemy at hp 0 or below is not moved here, though its velocities still update.
		if (hp > 0) {
			controller.Move (tempMove * Time.deltaTime);
		}

        if (controller.isGrounded)
        {
            // Keeps a small downward speed so the controller stays grounded. With gravity 65 and a
            // 0.02 s frame, that speed is -1.3.
            velocity.y = -gravity * Time.deltaTime;
			velocity2 = Vector3.zero;
        }
    }

	/// <summary>
	/// Points the player toward direction 1 when the player is left of this enemy and -1 otherwise,
	/// then applies bodyAtt damage.
	/// </summary>
	protected void attPlayerb(){
		if(m_playerController.transform.position.x < gameObject.transform.position.x ){
			m_playerController.setDir(1);
		}else{
			m_playerController.setDir(-1);
		}
		m_playerController.UnderAttack(bodyAtt);
	}

	public void dieMove(){
		if (isDieFly) {
			dieSpeed.y -= gravity * Time.deltaTime;
			// Horizontal death speed is signed by the actor's dir.
			tempMove.Set(dieSpeed.x * dir, dieSpeed.y, dieSpeed.z);
			controller.Move (tempMove * Time.deltaTime);
			// On the ground, the horizontal death speed decays by 10 per second until it is no
			// longer positive, then stays at 0.
			if(controller.isGrounded ){
				if(dieSpeed.x > 0){
					dieSpeed.x -= 10.0f * Time.deltaTime;
				}else{
					dieSpeed.x = 0;
				}
			}
		}
	}
		
    public void setPlayerController(Bear0Controller playerCon)
    {
        m_playerController = playerCon;
    }


	/// <summary>
	/// Does nothing by default, so subclasses override it to react.
	/// </summary>
	public virtual void fireAtt (int att)
	{
	}

	/// <summary>The task, achievement and level counts of a kill, on every path that kills.</summary>
	protected void countKill ()
	{
		GameData.Instance.setRenwu (2, 1);
		GameData.Instance.setChengjiu (0, 1);
		GameRunSetting.setAddNum_killEnemy ();
	}

	/// <summary>The task, achievement and boss-dead flag of a boss's death, on every path that kills it.</summary>
	protected void countBossKill ()
	{
		GameData.Instance.setRenwu (4, 1);
		GameData.Instance.setChengjiu (4, 1);
		GameRunSetting.setBossDead (true);
	}
}

/// <summary>
/// Each Awake overwrites instance, so the last MyEnemyData to wake is the one exposed.
/// </summary>
public class MyEnemyData : MonoBehaviour
{
	
	public static MyEnemyData instance;
	public enemyData_0_tushu eData_0;
	public enemyData_1_jieke eData_1;
	public enemyData_2_huoxiyi eData_2;
	public enemyData_3_tielongguai eData_3;
	public enemyData_4_mogu eData_4;
	public enemyData_5_bianfu eData_5;
	public enemyData_6_she eData_6;

	public void Awake()
	{
		instance = this;
	}

	void Start ()
	{
	}
}
