/*
 * A hero that fires a shell as a PlayerBullet from both attack2 and jumpAttack, turned to face the
 * hero's direction. InitPigController keeps the base states as they are. OrganBase.IsDaiDaiBullet
 * checks for this controller type when it judges PlayerAttack hits.
 */
using UnityEngine;

public class PigDaidaiController : Bear0Controller
{
	public GameObject PaoDanInstance;
	public Transform PaoDanPos;
    private int damage = 2;
	public override void attack2()
	{
		PlayerBullet ins = Instantiate(PaoDanInstance).GetComponent<PlayerBullet>();
		// The shell takes the hero's dir and a damage of 2, then is placed at PaoDanPos.
		ins.init(null, dir, damage);
		ins.transform.position = PaoDanPos.position;
		// A dir of 1 keeps the default facing. Any other value turns the shell 180 degrees around
		// Y, so dir -1 gives Euler (0, 180, 0).
		if (dir == 1)
		{
			ins.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		else
		{
			ins.transform.rotation = Quaternion.Euler(0, 180, 0);
		}
	}
	/// <summary>
	/// Makes the same shell as attack2, with the same damage, position and facing rules.
	/// </summary>
	public void jumpAttack()
	{
		PlayerBullet ins = Instantiate(PaoDanInstance).GetComponent<PlayerBullet>();
		ins.init(null, dir, damage);
		ins.transform.position = PaoDanPos.position;
		if (dir == 1)
		{
			ins.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		else
		{
			ins.transform.rotation = Quaternion.Euler(0, 180, 0);
		}
	}
    void Awake()
    {
        heroName = "daidai_";
    }

    // Use this for initialization
    void Start()
    {
		StartCoroutine (setRuChang ());
    }

    // Update is called once per frame
    private void Update()
    {
        BasePigUpdate();
        if (IsWinning)
        {
            return;
        }

        if (IsWinning)
        {
            return;
        }

        //状态机执行
        FSM.Update();
    }

    void FixedUpdate()
    {
        // Holding z at zero keeps the hero on the play plane.
        Vector3 temp = transform.position;
        transform.position = new Vector3(temp.x, temp.y, 0);
    }

    // 初始化角色
    public override void InitPigController(int index)
    {
        base.InitPigController(index);
    }


	public override void SetAnimationWrapMode ()
	{
	}
}
